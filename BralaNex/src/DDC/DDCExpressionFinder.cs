using ICSharpCode.SharpDevelop.Dom;

namespace BralaNex.DDC
{
	/// <summary>
	/// Finds the word under the mouse for the tooltips: an operand (C, R, B, P, UuRr, UuCr), a
	/// system value or a function name, made of letters, digits and '_'.
	/// </summary>
	public class DDCExpressionFinder : IExpressionFinder
	{
		/// <summary>
		/// The word that holds the character at offset; Expression is null when that character is
		/// not part of a word.
		/// </summary>
		public ExpressionResult FindFullExpression(string text, int offset)
		{
			if (text == null || offset < 0 || offset >= text.Length || !isWordChar(text[offset]))
			{
				return new ExpressionResult(null);
			}
			int start = offset;
			while (start > 0 && isWordChar(text[start - 1])) start--;
			int end = offset;
			while (end < text.Length && isWordChar(text[end])) end++;
			return new ExpressionResult(text.Substring(start, end - start));
		}

		private static bool isWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}
	}
}

// Stand-in for ICSharpCode.TextEditor.Document.TextUtilities: text helpers on a document.
namespace ICSharpCode.TextEditor.Document
{
	public static class TextUtilities
	{
		/// <summary>True when the line holds nothing but spaces and tabs.</summary>
		public static bool IsEmptyLine(IDocument document, int line)
		{
			LineSegment segment = document.GetLineSegment(line);
			return document.GetText(segment.Offset, segment.Length).Trim(' ', '\t').Length == 0;
		}

		/// <summary>The leading spaces and tabs of the line.</summary>
		internal static string GetLeadingWhiteSpace(IDocument document, int line)
		{
			LineSegment segment = document.GetLineSegment(line);
			int i = 0;
			while (i < segment.Length)
			{
				char ch = document.GetCharAt(segment.Offset + i);
				if (ch != ' ' && ch != '\t')
				{
					break;
				}
				i++;
			}
			return document.GetText(segment.Offset, i);
		}
	}
}

using System.Collections.Generic;
using System.Text;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

namespace BralaNex.DDC
{
	/// <summary>
	/// The program re-indented by its if/elif/else/endif nesting, one tab per level, as
	/// DDC_Decoder indents: the body of a block one level in, its if, elif, else and endif lines
	/// at the level of the block.
	/// </summary>
	public class DDC_Indent
	{
		private TextEditorControl txtEditor;

		public DDC_Indent(TextEditorControl TxtEditor)
		{
			txtEditor = TxtEditor;
		}

		public string Text
		{
			get
			{
				string text = txtEditor.Text;
				StringBuilder sb = new StringBuilder();
				int level = 0;
				for (int line = 0; line < txtEditor.Document.TotalNumberOfLines; line++)
				{
					LineSegment segment = txtEditor.Document.GetLineSegment(line);
					string lineText = text.Substring(segment.Offset, segment.Length).TrimStart(' ', '\t');
					string first = firstWord(segment.Words);
					int tabs = level;
					if (first == "if")
					{
						level++;
					}
					else if (first == "elif" || first == "else")
					{
						tabs = level - 1;
					}
					else if (first == "endif")
					{
						if (level > 0) level--;
						tabs = level;
					}
					if (lineText.Length > 0 && tabs > 0) sb.Append('\t', tabs);
					sb.Append(lineText);
					sb.Append(text, segment.Offset + segment.Length, segment.TotalLength - segment.Length);
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// The first word of the line that is neither white space nor comment, or "".
		/// </summary>
		private static string firstWord(List<TextWord> words)
		{
			if (words == null) return "";
			foreach (TextWord word in words)
			{
				if (word.IsWhiteSpace || word.Color == DDC_Const.ColorComment) continue;
				return word.Word;
			}
			return "";
		}
	}
}

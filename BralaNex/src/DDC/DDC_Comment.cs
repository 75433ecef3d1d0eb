using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

namespace BralaNex.DDC
{
	/// <summary>
	/// Encodes the comments of the program, to be placed after its code in the program image, so
	/// that DDC_CommentDecoder can put them back into the decoded text. Layout: 0xFF (which ends
	/// the decoder's records), then one entry per comment: [kind][record, 2 bytes][length, 2
	/// bytes][UTF-8 text], big-endian. The record is the index of the coded line the comment goes
	/// with: the number of lines that gave code before it.
	/// </summary>
	public class DDC_Comment
	{
		/// <summary>
		/// A line of its own, placed before the record (after the last one when the record equals
		/// the number of records).
		/// </summary>
		public const byte cLineBefore = 1;
		/// <summary>
		/// Comment text written before the code of the record's line.
		/// </summary>
		public const byte cCodeBefore = 2;
		/// <summary>
		/// Comment text written after the code of the record's line.
		/// </summary>
		public const byte cCodeAfter = 3;

		private TextEditorControl txtEditor;

		public DDC_Comment(TextEditorControl TxtEditor)
		{
			txtEditor = TxtEditor;
		}

		/// <summary>
		/// The comment bytes, or null when the program has no comment. Lines are coded as
		/// DDC_Coder does, so a line counts as a record exactly when it gives code.
		/// </summary>
		public byte[] Code
		{
			get
			{
				List<byte[]> entries = new List<byte[]>();
				entries.Add(DDC_Utility.toByte1(0xFF));
				string text = txtEditor.Text;
				int record = 0;
				SortedList<string, FunctionParameter> defined = new SortedList<string, FunctionParameter>();
				using (RichTextBox rtb = new RichTextBox())
				{
					for (int line = 0; line < txtEditor.Document.TotalNumberOfLines; line++)
					{
						LineSegment segment = txtEditor.Document.GetLineSegment(line);
						List<TextWord> words = segment.Words;
						bool hasCode = new Function_Coder(words, rtb, line, defined).Code != null;
						if (words == null) continue;
						// Comment runs before the first code word, and those after it.
						string before = "";
						string after = "";
						bool seenCode = false;
						bool seenWord = false;
						int runStart = -1;
						int runEnd = -1;
						for (int i = 0; i <= words.Count; i++)
						{
							if (i < words.Count && words[i].IsWhiteSpace) continue;
							if (i < words.Count && words[i].Color == DDC_Const.ColorComment)
							{
								// A line of its own keeps its indentation.
								if (runStart < 0) runStart = (seenWord || hasCode) ? words[i].Offset : 0;
								runEnd = words[i].Offset + words[i].Word.Length;
								seenWord = true;
								continue;
							}
							if (runStart >= 0)
							{
								string run = text.Substring(segment.Offset + runStart, runEnd - runStart);
								if (seenCode) after += (after.Length > 0 ? " " : "") + run;
								else before += (before.Length > 0 ? " " : "") + run;
								runStart = -1;
							}
							seenCode = seenWord = true;
						}
						if (hasCode)
						{
							if (before.Length > 0) entries.Add(entry(cCodeBefore, record, before));
							if (after.Length > 0) entries.Add(entry(cCodeAfter, record, after));
							record++;
						}
						else if (before.Length + after.Length > 0)
						{
							entries.Add(entry(cLineBefore, record, before + (before.Length > 0 && after.Length > 0 ? " " : "") + after));
						}
					}
				}
				if (entries.Count == 1) return null;
				return DDC_Utility.listToBytes(entries);
			}
		}

		private static byte[] entry(byte kind, int record, string comment)
		{
			byte[] txt = Encoding.UTF8.GetBytes(comment);
			byte[] bytes = new byte[5 + txt.Length];
			bytes[0] = kind;
			bytes[1] = (byte)(record >> 8);
			bytes[2] = (byte)(record & 0xff);
			bytes[3] = (byte)(txt.Length >> 8);
			bytes[4] = (byte)(txt.Length & 0xff);
			txt.CopyTo(bytes, 5);
			return bytes;
		}
	}
}

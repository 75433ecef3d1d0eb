using System;
using System.Collections.Generic;
using System.Text;

namespace BralaNex.DDC
{
	/// <summary>
	/// Puts the comments that DDC_Comment encoded back into the text DDC_Decoder made from the
	/// code. The decoded text holds an optional "#password" line, then one line per record.
	/// </summary>
	public class DDC_CommentDecoder
	{
		private bool hadComment = false;
		private string text;

		/// <summary>
		/// code is the program image, offset the position where the decoder's records ended (the
		/// 0xFF that starts the comments, or the image's two 0xFF markers when there are none).
		/// </summary>
		public DDC_CommentDecoder(byte[] code, int offset, string decodedText)
		{
			text = decodedText;
			// The image ends with 0xFF 0xFF and the CRC; byte 1 and 2 hold its length.
			int end = Math.Min((code[1] << 8) | code[2], code.Length) - 4;
			if (offset >= end || code[offset] != 0xFF) return;

			List<string> lines = new List<string>(decodedText.Split('\n'));
			lines.RemoveAt(lines.Count - 1);
			int first = (lines.Count > 0 && lines[0].StartsWith("#password")) ? 1 : 0;
			int records = lines.Count - first;
			List<string>[] lineBefore = new List<string>[records + 1];
			string[] codeBefore = new string[records];
			string[] codeAfter = new string[records];

			int i = offset + 1;
			while (i < end)
			{
				if (i + 5 > end) return;
				byte kind = code[i];
				int record = (code[i + 1] << 8) | code[i + 2];
				int length = (code[i + 3] << 8) | code[i + 4];
				i += 5;
				// Anything that does not fit this program is not taken as its comments.
				if (i + length > end || record > records || (record == records && kind != DDC_Comment.cLineBefore)) return;
				string comment = Encoding.UTF8.GetString(code, i, length);
				i += length;
				switch (kind)
				{
					case DDC_Comment.cLineBefore:
						if (lineBefore[record] == null) lineBefore[record] = new List<string>();
						lineBefore[record].Add(comment);
						break;
					case DDC_Comment.cCodeBefore:
						codeBefore[record] = comment;
						break;
					case DDC_Comment.cCodeAfter:
						codeAfter[record] = comment;
						break;
					default:
						return;
				}
			}

			StringBuilder sb = new StringBuilder();
			if (first > 0) sb.Append(lines[0] + "\n");
			for (int r = 0; r <= records; r++)
			{
				if (lineBefore[r] != null)
				{
					foreach (string comment in lineBefore[r]) sb.Append(comment + "\n");
				}
				if (r == records) break;
				string line = lines[first + r];
				string code_ = line.TrimStart('\t');
				sb.Append(line.Substring(0, line.Length - code_.Length));
				if (codeBefore[r] != null) sb.Append(codeBefore[r] + " ");
				sb.Append(code_);
				if (codeAfter[r] != null) sb.Append(" " + codeAfter[r]);
				sb.Append("\n");
			}
			text = sb.ToString();
			hadComment = true;
		}

		public bool HadComment
		{
			get { return hadComment; }
		}

		/// <summary>
		/// The decoded text with the comments put back, or the decoded text unchanged.
		/// </summary>
		public string Text
		{
			get { return text; }
		}
	}
}

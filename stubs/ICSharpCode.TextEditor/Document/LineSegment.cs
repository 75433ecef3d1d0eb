// Stand-in for ICSharpCode.TextEditor.Document.LineSegment: one line of a document.
using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Document
{
	public sealed class LineSegment
	{
		internal LineSegment(int offset, int length, int delimiterLength)
		{
			Offset = offset;
			Length = length;
			DelimiterLength = delimiterLength;
		}

		/// <summary>Offset of the line's first character in the document.</summary>
		public int Offset { get; internal set; }

		/// <summary>Length without the line break.</summary>
		public int Length { get; internal set; }

		/// <summary>Length of the line break ("\r\n" 2, "\n" or "\r" 1, the last line 0).</summary>
		public int DelimiterLength { get; internal set; }

		/// <summary>Length with the line break.</summary>
		public int TotalLength
		{
			get { return Length + DelimiterLength; }
		}

		/// <summary>
		/// The highlighted words of the line, in order, covering every character of it (see
		/// HighlightingManager for the splitting). Recomputed on every change and on
		/// SetHighlighting.
		/// </summary>
		public List<TextWord> Words { get; internal set; }

		/// <summary>The span still open where the line starts (null if none).</summary>
		internal SyntaxMode.Span SpanAtStart { get; set; }

		public override string ToString()
		{
			return "[LineSegment: Offset = " + Offset + ", Length = " + Length + ", TotalLength = " + TotalLength + "]";
		}
	}
}

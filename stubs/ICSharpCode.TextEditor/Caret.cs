// Stand-in for ICSharpCode.TextEditor.Caret: the insertion point of a text area. A position
// set outside the text is moved to the nearest place in it.
using System;
using System.Drawing;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
	public sealed class Caret
	{
		readonly TextArea textArea;
		int offset;

		internal Caret(TextArea textArea)
		{
			this.textArea = textArea;
		}

		internal event EventHandler PositionChanged;

		IDocument Document
		{
			get { return textArea.Document; }
		}

		/// <summary>The offset in the document.</summary>
		public int Offset
		{
			get { return offset; }
			set { Position = Document.OffsetToPosition(value); }
		}

		public TextLocation Position
		{
			get { return Document.OffsetToPosition(offset); }
			set
			{
				int newOffset = Document.PositionToOffset(value);
				if (newOffset != offset)
				{
					offset = newOffset;
					OnPositionChanged();
				}
			}
		}

		/// <summary>The zero-based line; setting it keeps the column where the line allows.</summary>
		public int Line
		{
			get { return Position.Line; }
			set { Position = new TextLocation(Position.Column, Math.Max(0, Math.Min(value, Document.TotalNumberOfLines - 1))); }
		}

		public int Column
		{
			get { return Position.Column; }
			set { Position = new TextLocation(value, Position.Line); }
		}

		/// <summary>Top-left corner of the caret in the text area's client coordinates.</summary>
		public Point ScreenPosition
		{
			get { return textArea.GetPixelPosition(offset); }
		}

		/// <summary>
		/// Moves the caret after a change of the document (no PositionChanged): it stays with the
		/// text after the change (an insert at the caret puts it after the new text), moves to the
		/// change's start when its text was removed, and to 0 when the whole text was replaced.
		/// </summary>
		internal void DocumentChanged(DocumentEventArgs e)
		{
			int inserted = e.Text.Length;
			if (e.Offset == 0 && Document.TextLength == inserted)
			{
				// the whole text was replaced: back to the start
				offset = 0;
			}
			else if (offset >= e.Offset + e.Length)
			{
				offset += inserted - e.Length;
			}
			else if (offset > e.Offset)
			{
				offset = e.Offset;
			}
			offset = Document.PositionToOffset(Document.OffsetToPosition(offset));
		}

		void OnPositionChanged()
		{
			if (PositionChanged != null)
			{
				PositionChanged(this, EventArgs.Empty);
			}
		}
	}
}

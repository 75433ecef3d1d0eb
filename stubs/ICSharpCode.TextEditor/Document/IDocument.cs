// Stand-in for ICSharpCode.TextEditor.Document.IDocument and its change event types
// (DocumentEventArgs, DocumentEventHandler), plus the IndentStyle enum the Designer names.
using System;
using System.Collections.Generic;
using ICSharpCode.TextEditor.Undo;

namespace ICSharpCode.TextEditor.Document
{
	/// <summary>
	/// How Enter indents the new line: None starts it at column 0, Auto copies the leading
	/// whitespace of the line the caret was on.
	/// </summary>
	public enum IndentStyle
	{
		None,
		Auto
	}

	/// <summary>
	/// A change: Length characters were removed at Offset and Text was inserted there.
	/// </summary>
	public class DocumentEventArgs : EventArgs
	{
		public DocumentEventArgs(IDocument document, int offset, int length, string text)
		{
			Document = document;
			Offset = offset;
			Length = length;
			Text = text;
		}

		public IDocument Document { get; private set; }

		public int Offset { get; private set; }

		public int Length { get; private set; }

		public string Text { get; private set; }
	}

	public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

	/// <summary>
	/// The text of an editor, split into lines; each line carries its highlighted words.
	/// Offsets count characters from the start of the text; lines and columns start at 0.
	/// Every change (Insert, Remove, Replace, TextContent, undo, redo) raises DocumentChanged.
	/// ReadOnly blocks the user's edits in the text area, not these calls.
	/// </summary>
	public interface IDocument
	{
		event DocumentEventHandler DocumentChanged;

		string TextContent { get; set; }

		int TextLength { get; }

		bool ReadOnly { get; set; }

		int TotalNumberOfLines { get; }

		IList<LineSegment> LineSegmentCollection { get; }

		MarkerStrategy MarkerStrategy { get; }

		BookmarkManager BookmarkManager { get; }

		UndoStack UndoStack { get; }

		LineSegment GetLineSegment(int lineNumber);

		int GetLineNumberForOffset(int offset);

		int GetFirstLogicalLine(int lineNumber);

		string GetText(int offset, int length);

		char GetCharAt(int offset);

		void Insert(int offset, string text);

		void Remove(int offset, int length);

		void Replace(int offset, int length, string text);

		TextLocation OffsetToPosition(int offset);

		int PositionToOffset(TextLocation position);
	}
}

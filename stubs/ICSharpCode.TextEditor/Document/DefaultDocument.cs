// Stand-in for ICSharpCode.TextEditor.Document.DefaultDocument: the IDocument behind every
// TextEditorControl (text, lines and their words, markers, bookmarks, undo history).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ICSharpCode.TextEditor.Undo;

namespace ICSharpCode.TextEditor.Document
{
	/// <summary>
	/// Keeps the whole text as one string plus a list of line segments that SplitLines rebuilds
	/// after every edit. Insert, Remove, Replace, Type and the UndoStack's callback all go through
	/// Change. Change checks the range, splices the text, re-splits the lines and re-highlights
	/// only the lines the edit can affect. It then records the edit, except when the UndoStack
	/// replays it with record false, shifts markers and bookmarks, and raises Changed before
	/// DocumentChanged.
	/// </summary>
	public sealed class DefaultDocument : IDocument
	{
		string text = "";
		readonly List<LineSegment> lines = new List<LineSegment>();
		readonly ReadOnlyCollection<LineSegment> lineCollection;
		readonly MarkerStrategy markerStrategy = new MarkerStrategy();
		readonly BookmarkManager bookmarkManager = new BookmarkManager();
		readonly UndoStack undoStack;
		SyntaxMode syntaxMode = SyntaxMode.Plain;

		internal DefaultDocument()
		{
			lineCollection = lines.AsReadOnly();
			undoStack = new UndoStack((offset, length, newText) => Change(offset, length, newText, false, false));
			Rebuild();
		}

		public event DocumentEventHandler DocumentChanged;

		/// <summary>Raised after every change, before DocumentChanged, for the text area.</summary>
		internal event DocumentEventHandler Changed;

		public string TextContent
		{
			get { return text; }
			// In this stub, setting the text is an ordinary Replace of the whole text: it is
			// pushed on the undo stack, and its event reports the old text's length. The library's
			// DefaultDocument clears the undo stack instead.
			set { Replace(0, text.Length, value ?? ""); }
		}

		public int TextLength
		{
			get { return text.Length; }
		}

		public bool ReadOnly { get; set; }

		public int TotalNumberOfLines
		{
			get { return lines.Count; }
		}

		public IList<LineSegment> LineSegmentCollection
		{
			get { return lineCollection; }
		}

		public MarkerStrategy MarkerStrategy
		{
			get { return markerStrategy; }
		}

		public BookmarkManager BookmarkManager
		{
			get { return bookmarkManager; }
		}

		public UndoStack UndoStack
		{
			get { return undoStack; }
		}

		internal SyntaxMode SyntaxMode
		{
			get { return syntaxMode; }
			set
			{
				syntaxMode = value;
				Highlight();
			}
		}

		public LineSegment GetLineSegment(int lineNumber)
		{
			if (lineNumber < 0 || lineNumber >= lines.Count)
			{
				throw new ArgumentOutOfRangeException("lineNumber", lineNumber, "0 <= lineNumber < " + lines.Count);
			}
			return lines[lineNumber];
		}

		public int GetLineNumberForOffset(int offset)
		{
			int low = 0;
			int high = lines.Count - 1;
			while (low < high)
			{
				int mid = (low + high + 1) / 2;
				if (lines[mid].Offset <= offset)
				{
					low = mid;
				}
				else
				{
					high = mid - 1;
				}
			}
			return low;
		}

		/// <summary>Nothing is ever folded, so each visible line is the document line.</summary>
		public int GetFirstLogicalLine(int lineNumber)
		{
			return lineNumber;
		}

		public string GetText(int offset, int length)
		{
			return text.Substring(offset, length);
		}

		public char GetCharAt(int offset)
		{
			return text[offset];
		}

		public void Insert(int offset, string text)
		{
			Replace(offset, 0, text);
		}

		public void Remove(int offset, int length)
		{
			Replace(offset, length, "");
		}

		public void Replace(int offset, int length, string text)
		{
			Change(offset, length, text, true, false);
		}

		/// <summary>A change made by the user's typing (consecutive characters undo as one).</summary>
		internal void Type(int offset, int length, string text)
		{
			Change(offset, length, text, true, length == 0);
		}

		/// <summary>The position of an offset; offsets out of the text are moved to its ends.</summary>
		public TextLocation OffsetToPosition(int offset)
		{
			offset = Math.Max(0, Math.Min(offset, text.Length));
			int line = GetLineNumberForOffset(offset);
			LineSegment segment = lines[line];
			return new TextLocation(Math.Min(offset - segment.Offset, segment.Length), line);
		}

		/// <summary>The offset of a position; a line or column out of the text is moved to its ends.</summary>
		public int PositionToOffset(TextLocation position)
		{
			if (position.Line < 0)
			{
				return 0;
			}
			if (position.Line >= lines.Count)
			{
				return text.Length;
			}
			LineSegment segment = lines[position.Line];
			return segment.Offset + Math.Max(0, Math.Min(position.Column, segment.Length));
		}

		void Change(int offset, int length, string newText, bool record, bool typing)
		{
			if (offset < 0 || length < 0 || offset + length > text.Length)
			{
				throw new ArgumentOutOfRangeException("offset", offset, "offset " + offset + " length " + length + " outside 0.." + text.Length);
			}
			newText = newText ?? "";
			string removed = text.Substring(offset, length);
			if (removed.Length == 0 && newText.Length == 0)
			{
				return;
			}
			int line = GetLineNumberForOffset(offset);
			int lastOldLine = GetLineNumberForOffset(offset + length);
			int oldLineCount = lines.Count;
			string oldText = text;
			List<LineSegment> oldLines = new List<LineSegment>(lines);
			text = text.Substring(0, offset) + newText + text.Substring(offset + length);
			SplitLines();
			Highlight(oldText, oldLines, line, lastOldLine);
			if (record)
			{
				undoStack.Push(offset, removed, newText, typing);
			}
			markerStrategy.Moved(offset, length, newText.Length);
			bookmarkManager.LinesChanged(line, lines.Count - oldLineCount);
			DocumentEventArgs e = new DocumentEventArgs(this, offset, length, newText);
			if (Changed != null)
			{
				Changed(this, e);
			}
			if (DocumentChanged != null)
			{
				DocumentChanged(this, e);
			}
		}

		void Rebuild()
		{
			SplitLines();
			Highlight();
		}

		void SplitLines()
		{
			lines.Clear();
			int start = 0;
			int i = 0;
			while (i < text.Length)
			{
				char ch = text[i];
				if (ch == '\r' || ch == '\n')
				{
					int delimiter = ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n' ? 2 : 1;
					lines.Add(new LineSegment(start, i - start, delimiter));
					i += delimiter;
					start = i;
				}
				else
				{
					i++;
				}
			}
			lines.Add(new LineSegment(start, text.Length - start, 0));
		}

		void Highlight()
		{
			SyntaxMode.Span span = null;
			foreach (LineSegment line in lines)
			{
				line.SpanAtStart = span;
				line.Words = syntaxMode.Split(text, line.Offset, line.Length, ref span);
			}
		}

		/// <summary>
		/// Re-splits the lines of a change (old lines firstLine..lastOldLine) and the lines after
		/// it up to the first one whose text and open span at its start are as before; the
		/// other lines keep their words.
		/// </summary>
		void Highlight(string oldText, List<LineSegment> oldLines, int firstLine, int lastOldLine)
		{
			int delta = lines.Count - oldLines.Count;
			for (int i = 0; i < firstLine; i++)
			{
				lines[i].SpanAtStart = oldLines[i].SpanAtStart;
				lines[i].Words = oldLines[i].Words;
			}
			SyntaxMode.Span span = oldLines[firstLine].SpanAtStart;
			for (int i = firstLine; i < lines.Count; i++)
			{
				LineSegment line = lines[i];
				int j = i - delta;
				if (i > lastOldLine + delta && j < oldLines.Count && oldLines[j].SpanAtStart == span && oldLines[j].Length == line.Length
					&& string.CompareOrdinal(oldText, oldLines[j].Offset, text, line.Offset, line.Length) == 0)
				{
					for (; i < lines.Count; i++)
					{
						lines[i].SpanAtStart = oldLines[i - delta].SpanAtStart;
						lines[i].Words = oldLines[i - delta].Words;
					}
					return;
				}
				line.SpanAtStart = span;
				line.Words = syntaxMode.Split(text, line.Offset, line.Length, ref span);
			}
		}
	}
}

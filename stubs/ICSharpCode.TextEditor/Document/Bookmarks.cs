// Stand-in for ICSharpCode.TextEditor.Document.Bookmark and BookmarkManager: marks on whole
// lines, drawn on the icon bar (the editor uses them as debugger breakpoints).
using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Document
{
	public class Bookmark
	{
		internal Bookmark(int lineNumber)
		{
			LineNumber = lineNumber;
		}

		/// <summary>The zero-based line the mark is on.</summary>
		public int LineNumber { get; internal set; }
	}

	public sealed class BookmarkManager
	{
		readonly List<Bookmark> marks = new List<Bookmark>();

		internal BookmarkManager()
		{
		}

		internal IList<Bookmark> Marks
		{
			get { return marks; }
		}

		/// <summary>Adds a mark on location.Line, or removes the one there.</summary>
		public void ToggleMarkAt(TextLocation location)
		{
			for (int i = 0; i < marks.Count; i++)
			{
				if (marks[i].LineNumber == location.Line)
				{
					marks.RemoveAt(i);
					return;
				}
			}
			marks.Add(new Bookmark(location.Line));
			marks.Sort((a, b) => a.LineNumber.CompareTo(b.LineNumber));
		}

		public void Clear()
		{
			marks.Clear();
		}

		/// <summary>
		/// The first mark below curLineNr; past the last mark the search wraps round to the first
		/// mark of the document. Null when there is no mark.
		/// </summary>
		public Bookmark GetNextMark(int curLineNr)
		{
			if (marks.Count == 0)
			{
				return null;
			}
			foreach (Bookmark mark in marks)
			{
				if (mark.LineNumber > curLineNr)
				{
					return mark;
				}
			}
			return marks[0];
		}

		/// <summary>Keeps the marks on their lines after lineCountDelta lines were added (or removed) below line.</summary>
		internal void LinesChanged(int line, int lineCountDelta)
		{
			if (lineCountDelta == 0)
			{
				return;
			}
			for (int i = marks.Count - 1; i >= 0; i--)
			{
				int n = marks[i].LineNumber;
				if (n <= line)
				{
					continue;
				}
				if (lineCountDelta < 0 && n <= line - lineCountDelta)
				{
					marks.RemoveAt(i);
				}
				else
				{
					marks[i].LineNumber = n + lineCountDelta;
				}
			}
		}
	}
}

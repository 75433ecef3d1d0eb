// Stand-in for ICSharpCode.TextEditor.Document.ISelection, DefaultSelection and
// SelectionManager: the selected range of a text area.
using System;
using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Document
{
	public interface ISelection
	{
		TextLocation StartPosition { get; }

		int Offset { get; }

		int Length { get; }

		string SelectedText { get; }
	}

	/// <summary>The text between two positions (given in either order).</summary>
	public class DefaultSelection : ISelection
	{
		readonly IDocument document;

		public DefaultSelection(IDocument document, TextLocation startPosition, TextLocation endPosition)
		{
			this.document = document;
			int a = document.PositionToOffset(startPosition);
			int b = document.PositionToOffset(endPosition);
			Offset = Math.Min(a, b);
			Length = Math.Abs(b - a);
		}

		public TextLocation StartPosition
		{
			get { return document.OffsetToPosition(Offset); }
		}

		public int Offset { get; private set; }

		public int Length { get; private set; }

		public string SelectedText
		{
			get { return document.GetText(Offset, Length); }
		}
	}

	/// <summary>Holds at most one selection; any change of the document clears it.</summary>
	public sealed class SelectionManager
	{
		readonly IDocument document;
		ISelection selection;

		internal SelectionManager(IDocument document)
		{
			this.document = document;
		}

		internal event EventHandler SelectionChanged;

		public bool HasSomethingSelected
		{
			get { return selection != null && selection.Length > 0; }
		}

		/// <summary>The selected text; "" when nothing is selected.</summary>
		public string SelectedText
		{
			get { return HasSomethingSelected ? selection.SelectedText : ""; }
		}

		/// <summary>The selection as a list: empty, or the one selected range.</summary>
		public List<ISelection> SelectionCollection
		{
			get { return HasSomethingSelected ? new List<ISelection> { selection } : new List<ISelection>(); }
		}

		internal ISelection Selection
		{
			get { return HasSomethingSelected ? selection : null; }
		}

		public void SetSelection(ISelection selection)
		{
			this.selection = selection;
			OnSelectionChanged();
		}

		public void ClearSelection()
		{
			if (selection != null)
			{
				selection = null;
				OnSelectionChanged();
			}
		}

		internal void SetSelection(int offset1, int offset2)
		{
			SetSelection(new DefaultSelection(document, document.OffsetToPosition(offset1), document.OffsetToPosition(offset2)));
		}

		void OnSelectionChanged()
		{
			if (SelectionChanged != null)
			{
				SelectionChanged(this, EventArgs.Empty);
			}
		}
	}
}

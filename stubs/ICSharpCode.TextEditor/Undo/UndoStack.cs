// Stand-in for ICSharpCode.TextEditor.Undo.UndoStack: the undo/redo history of a document.
using System;
using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Undo
{
	public sealed class UndoStack
	{
		/// <summary>One change: Removed was replaced by Inserted at Offset.</summary>
		internal sealed class Operation
		{
			public int Offset;
			public string Removed;
			public string Inserted;
		}

		readonly Action<int, int, string> replace;
		readonly List<List<Operation>> undoGroups = new List<List<Operation>>();
		readonly List<List<Operation>> redoGroups = new List<List<Operation>>();
		bool lastWasTyping;

		/// <param name="replace">replaces text without recording it</param>
		internal UndoStack(Action<int, int, string> replace)
		{
			this.replace = replace;
		}

		/// <summary>Forgets the whole history: nothing can be undone or redone.</summary>
		public void ClearAll()
		{
			undoGroups.Clear();
			redoGroups.Clear();
			lastWasTyping = false;
		}

		/// <summary>
		/// Records a change. Consecutive typed characters (typing true) on one line join into one
		/// undo step.
		/// </summary>
		internal void Push(int offset, string removed, string inserted, bool typing)
		{
			Operation op = new Operation { Offset = offset, Removed = removed, Inserted = inserted };
			redoGroups.Clear();
			if (typing && lastWasTyping && undoGroups.Count > 0 && removed.Length == 0 && inserted.IndexOfAny(new char[] { '\r', '\n' }) < 0)
			{
				List<Operation> last = undoGroups[undoGroups.Count - 1];
				Operation prev = last[last.Count - 1];
				if (last.Count == 1 && prev.Offset + prev.Inserted.Length == offset)
				{
					prev.Inserted += inserted;
					return;
				}
			}
			undoGroups.Add(new List<Operation> { op });
			lastWasTyping = typing && inserted.IndexOfAny(new char[] { '\r', '\n' }) < 0;
		}

		/// <summary>Undoes the last step; returns the offset for the caret, or -1 when there was none.</summary>
		internal int Undo()
		{
			if (undoGroups.Count == 0)
			{
				return -1;
			}
			List<Operation> group = undoGroups[undoGroups.Count - 1];
			undoGroups.RemoveAt(undoGroups.Count - 1);
			int caret = -1;
			for (int i = group.Count - 1; i >= 0; i--)
			{
				Operation op = group[i];
				replace(op.Offset, op.Inserted.Length, op.Removed);
				caret = op.Offset + op.Removed.Length;
			}
			redoGroups.Add(group);
			lastWasTyping = false;
			return caret;
		}

		/// <summary>Redoes the last undone step; returns the offset for the caret, or -1 when there was none.</summary>
		internal int Redo()
		{
			if (redoGroups.Count == 0)
			{
				return -1;
			}
			List<Operation> group = redoGroups[redoGroups.Count - 1];
			redoGroups.RemoveAt(redoGroups.Count - 1);
			int caret = -1;
			foreach (Operation op in group)
			{
				replace(op.Offset, op.Removed.Length, op.Inserted);
				caret = op.Offset + op.Inserted.Length;
			}
			undoGroups.Add(group);
			lastWasTyping = false;
			return caret;
		}
	}
}

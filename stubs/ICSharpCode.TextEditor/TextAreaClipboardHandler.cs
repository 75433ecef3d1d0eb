// Stand-in for ICSharpCode.TextEditor.TextAreaClipboardHandler: cut, copy, paste, delete and
// select-all of a text area, through System.Windows.Forms.Clipboard. Cut, Paste and Delete do
// nothing while the document is ReadOnly; a paste is one undoable edit.
using System;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
	public sealed class TextAreaClipboardHandler
	{
		readonly TextArea textArea;

		internal TextAreaClipboardHandler(TextArea textArea)
		{
			this.textArea = textArea;
		}

		public void Cut(object sender, EventArgs e)
		{
			if (textArea.Document.ReadOnly)
			{
				return;
			}
			if (CopySelection())
			{
				textArea.DeleteSelection();
			}
		}

		public void Copy(object sender, EventArgs e)
		{
			CopySelection();
		}

		/// <summary>Replaces the selection (or inserts at the caret) with the clipboard's text.</summary>
		public void Paste(object sender, EventArgs e)
		{
			if (textArea.Document.ReadOnly || !Clipboard.ContainsText())
			{
				return;
			}
			string text = Clipboard.GetText();
			if (!string.IsNullOrEmpty(text))
			{
				textArea.ReplaceSelection(text, false);
			}
		}

		/// <summary>Deletes the selection, else the character after the caret.</summary>
		public void Delete(object sender, EventArgs e)
		{
			if (!textArea.Document.ReadOnly)
			{
				textArea.DeleteForward();
			}
		}

		public void SelectAll(object sender, EventArgs e)
		{
			textArea.SelectAll();
		}

		bool CopySelection()
		{
			string text = textArea.SelectionManager.SelectedText;
			if (text.Length == 0)
			{
				return false;
			}
			Clipboard.SetText(text);
			return true;
		}
	}
}

// Stand-in for ICSharpCode.TextEditor.ToolTipRequestEventArgs and ToolTipRequestEventHandler:
// TextArea.ToolTipRequest is raised when the mouse rests over the text area; a handler that
// calls ShowToolTip(text) gets that text shown in a tooltip at the mouse.
using System;

namespace ICSharpCode.TextEditor
{
	public delegate void ToolTipRequestEventHandler(object sender, ToolTipRequestEventArgs e);

	public class ToolTipRequestEventArgs : EventArgs
	{
		public ToolTipRequestEventArgs(TextLocation logicalPosition, bool inDocument)
		{
			LogicalPosition = logicalPosition;
			InDocument = inDocument;
		}

		/// <summary>The position of the character under the mouse.</summary>
		public TextLocation LogicalPosition { get; private set; }

		/// <summary>True when the mouse is over a character of the text.</summary>
		public bool InDocument { get; private set; }

		/// <summary>True once a handler has called ShowToolTip.</summary>
		public bool ToolTipShown
		{
			get { return ToolTipText != null; }
		}

		internal string ToolTipText { get; private set; }

		public void ShowToolTip(string text)
		{
			ToolTipText = text ?? "";
		}
	}
}

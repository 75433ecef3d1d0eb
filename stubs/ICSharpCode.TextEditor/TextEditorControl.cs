// Stand-in for ICSharpCode.TextEditor.TextEditorControl and TextAreaControl: the editor
// UserControl (one document, one text area with its scroll bars) and the settings the
// Designer and the form set on it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
	public class TextEditorControl : UserControl
	{
		readonly DefaultDocument document = new DefaultDocument();
		readonly TextAreaControl textAreaControl;
		bool showEOLMarkers;
		bool showInvalidLines;
		bool showSpaces;
		bool showTabs;
		bool isIconBarVisible;
		int tabIndent = 4;
		IndentStyle indentStyle = IndentStyle.Auto;

		public TextEditorControl()
		{
			Encoding = Encoding.UTF8;
			textAreaControl = new TextAreaControl(this);
			textAreaControl.Dock = DockStyle.Fill;
			Controls.Add(textAreaControl);
			document.DocumentChanged += delegate { OnTextChanged(EventArgs.Empty); };
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDocument Document
		{
			get { return document; }
		}

		[Browsable(false)]
		public TextAreaControl ActiveTextAreaControl
		{
			get { return textAreaControl; }
		}

		/// <summary>The whole text of the document; setting it is one undoable change.</summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get { return document.TextContent; }
			set { document.TextContent = value ?? ""; }
		}

		/// <summary>Selects the syntax mode named name (registered by HighlightingManager.AddSyntaxModeFolder) and re-colours every line.</summary>
		public void SetHighlighting(string name)
		{
			document.SyntaxMode = HighlightingManager.FindSyntaxMode(name);
			Refresh();
		}

		[DefaultValue(false)]
		public bool ShowEOLMarkers
		{
			get { return showEOLMarkers; }
			set { showEOLMarkers = value; Redraw(); }
		}

		/// <summary>Draws a "~" on the rows below the last line.</summary>
		[DefaultValue(false)]
		public bool ShowInvalidLines
		{
			get { return showInvalidLines; }
			set { showInvalidLines = value; Redraw(); }
		}

		[DefaultValue(false)]
		public bool ShowSpaces
		{
			get { return showSpaces; }
			set { showSpaces = value; Redraw(); }
		}

		[DefaultValue(false)]
		public bool ShowTabs
		{
			get { return showTabs; }
			set { showTabs = value; Redraw(); }
		}

		/// <summary>The document's ReadOnly.</summary>
		[DefaultValue(false)]
		public bool IsReadOnly
		{
			get { return document.ReadOnly; }
			set { document.ReadOnly = value; }
		}

		/// <summary>Shows the bookmark margin left of the line numbers.</summary>
		[DefaultValue(false)]
		public bool IsIconBarVisible
		{
			get { return isIconBarVisible; }
			set { isIconBarVisible = value; Redraw(); }
		}

		/// <summary>Columns between tab stops.</summary>
		[DefaultValue(4)]
		public int TabIndent
		{
			get { return tabIndent; }
			set { tabIndent = Math.Max(1, value); Redraw(); }
		}

		[DefaultValue(IndentStyle.Auto)]
		public IndentStyle IndentStyle
		{
			get { return indentStyle; }
			set { indentStyle = value; }
		}

		/// <summary>The encoding the document's text is meant to be stored in (the control itself reads and writes no file).</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Encoding Encoding { get; set; }

		/// <summary>Undoes the last edit (nothing while ReadOnly).</summary>
		public void Undo()
		{
			if (!document.ReadOnly)
			{
				MoveCaretAfter(document.UndoStack.Undo());
			}
		}

		/// <summary>Redoes the last undone edit (nothing while ReadOnly).</summary>
		public void Redo()
		{
			if (!document.ReadOnly)
			{
				MoveCaretAfter(document.UndoStack.Redo());
			}
		}

		void MoveCaretAfter(int offset)
		{
			if (offset >= 0)
			{
				TextArea textArea = textAreaControl.TextArea;
				textArea.SelectionManager.ClearSelection();
				textArea.Caret.Offset = offset;
				textArea.ScrollToCaret();
			}
		}

		/// <summary>Mono's Refresh repaints only the direct children: the text area sits deeper.</summary>
		public override void Refresh()
		{
			base.Refresh();
			Redraw();
		}

		void Redraw()
		{
			textAreaControl.UpdateScrollBars();
			textAreaControl.TextArea.Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			textAreaControl.TextArea.Focus();
		}

		protected override void OnContextMenuStripChanged(EventArgs e)
		{
			base.OnContextMenuStripChanged(e);
			textAreaControl.TextArea.ContextMenuStrip = ContextMenuStrip;
		}
	}

	/// <summary>The text area of an editor with its vertical and horizontal scroll bars.</summary>
	public class TextAreaControl : Panel
	{
		readonly TextArea textArea;
		readonly VScrollBar vScrollBar = new VScrollBar();
		readonly HScrollBar hScrollBar = new HScrollBar();
		bool updating;

		internal TextAreaControl(TextEditorControl motherTextEditorControl)
		{
			textArea = new TextArea(motherTextEditorControl);
			textArea.Dock = DockStyle.Fill;
			vScrollBar.Dock = DockStyle.Right;
			hScrollBar.Dock = DockStyle.Bottom;
			Controls.Add(textArea);
			Controls.Add(vScrollBar);
			Controls.Add(hScrollBar);
			vScrollBar.ValueChanged += delegate
			{
				if (!updating)
				{
					textArea.FirstLine = vScrollBar.Value;
				}
			};
			hScrollBar.ValueChanged += delegate
			{
				if (!updating)
				{
					textArea.XOffset = hScrollBar.Value;
				}
			};
			textArea.ScrollChanged += delegate { UpdateScrollBars(); };
		}

		public TextArea TextArea
		{
			get { return textArea; }
		}

		public Caret Caret
		{
			get { return textArea.Caret; }
		}

		public IDocument Document
		{
			get { return textArea.Document; }
		}

		/// <summary>Scrolls so that line (zero-based) is visible.</summary>
		public void ScrollTo(int line)
		{
			textArea.ScrollTo(line);
		}

		internal void UpdateScrollBars()
		{
			updating = true;
			try
			{
				int lines = textArea.Document.TotalNumberOfLines;
				int visible = textArea.VisibleLines;
				vScrollBar.Minimum = 0;
				vScrollBar.LargeChange = visible;
				vScrollBar.SmallChange = 1;
				vScrollBar.Maximum = Math.Max(0, lines - 1 + visible - 1);
				vScrollBar.Value = Math.Min(textArea.FirstLine, vScrollBar.Maximum);
				int width = textArea.MaxLineWidth + textArea.TextView.FontHeight * 2;
				int page = textArea.TextWidth;
				hScrollBar.Minimum = 0;
				hScrollBar.LargeChange = page;
				hScrollBar.SmallChange = Math.Max(1, (int)textArea.TextView.WideSpaceWidth);
				hScrollBar.Maximum = Math.Max(width, page);
				hScrollBar.Value = Math.Min(textArea.XOffset, Math.Max(0, hScrollBar.Maximum - page + 1));
			}
			finally
			{
				updating = false;
			}
		}
	}
}

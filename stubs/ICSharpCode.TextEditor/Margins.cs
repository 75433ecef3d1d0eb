// Stand-in for ICSharpCode.TextEditor.AbstractMargin, IconBarMargin, MarginMouseEventHandler
// and TextView: the strips a TextArea is drawn in. The icon bar (left, shown when
// TextEditorControl.IsIconBarVisible) shows the bookmarks; the text view shows the text.
using System.Drawing;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
	/// <summary>mousepos is relative to the margin's top-left corner.</summary>
	public delegate void MarginMouseEventHandler(AbstractMargin sender, Point mousepos, MouseButtons mouseButtons);

	public abstract class AbstractMargin
	{
		internal AbstractMargin(TextArea textArea)
		{
			TextArea = textArea;
		}

		public TextArea TextArea { get; private set; }

		/// <summary>The margin's area in the text area's client coordinates (empty when hidden).</summary>
		public Rectangle DrawingPosition { get; internal set; }

		public event MarginMouseEventHandler MouseDown;

		internal void OnMouseDown(Point mousepos, MouseButtons mouseButtons)
		{
			if (MouseDown != null)
			{
				MouseDown(this, mousepos, mouseButtons);
			}
		}
	}

	/// <summary>The margin of bookmarks (breakpoints) left of the text.</summary>
	public sealed class IconBarMargin : AbstractMargin
	{
		internal const int Width = 18;

		internal IconBarMargin(TextArea textArea) : base(textArea)
		{
		}
	}

	/// <summary>The strip the text itself is drawn in, and its metrics.</summary>
	public sealed class TextView : AbstractMargin
	{
		internal TextView(TextArea textArea) : base(textArea)
		{
		}

		/// <summary>Height of a line in pixels.</summary>
		public int FontHeight { get; internal set; }

		/// <summary>Width of one column (the font is fixed-pitch) in pixels.</summary>
		public float WideSpaceWidth { get; internal set; }
	}
}

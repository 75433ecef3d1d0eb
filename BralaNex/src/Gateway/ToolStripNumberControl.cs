using System;
using System.Drawing;
using System.Windows.Forms;

namespace BralaNex.Gateway
{
	/// <summary>
	/// A NumericUpDown hosted in a tool strip.
	/// </summary>
	public class ToolStripNumberControl : ToolStripControlHost
	{
		public ToolStripNumberControl()
			: base(new NumericUpDown())
		{
			// Mono docks the number's text box before the arrows, so it runs under them and a
			// centred number hides there; laid out after them, it fills the room beside them.
			foreach (Control part in NumericUpDown.Controls)
			{
				if (part is TextBox)
				{
					part.BringToFront();
				}
			}
			NumericUpDown.ValueChanged += delegate(object sender, EventArgs e)
			{
				if (ValueChanged != null)
				{
					ValueChanged(this, e);
				}
			};
		}

		/// <summary>
		/// The designer's size, autosized or not: under Mono a NumericUpDown reports no usable
		/// preferred size (20 x 4), and laid out at it the number hides behind the arrows.
		/// </summary>
		public override Size GetPreferredSize(Size constrainingSize)
		{
			return Size;
		}

		public NumericUpDown NumericUpDown
		{
			get { return (NumericUpDown)Control; }
		}

		public event EventHandler ValueChanged;

		public decimal Value
		{
			get { return NumericUpDown.Value; }
			set { NumericUpDown.Value = value; }
		}

		public decimal Minimum
		{
			get { return NumericUpDown.Minimum; }
			set { NumericUpDown.Minimum = value; }
		}

		public decimal Maximum
		{
			get { return NumericUpDown.Maximum; }
			set { NumericUpDown.Maximum = value; }
		}

		public decimal Increment
		{
			get { return NumericUpDown.Increment; }
			set { NumericUpDown.Increment = value; }
		}

		public new HorizontalAlignment TextAlign
		{
			get { return NumericUpDown.TextAlign; }
			set { NumericUpDown.TextAlign = value; }
		}
	}
}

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
			NumericUpDown.ValueChanged += delegate(object sender, EventArgs e)
			{
				if (ValueChanged != null)
				{
					ValueChanged(this, e);
				}
			};
		}

		/// <summary>
		/// Keeps the designer's size when AutoSize is false (Mono lays a hosted control out at its
		/// preferred size, which hides the number behind the arrows).
		/// </summary>
		public override Size GetPreferredSize(Size constrainingSize)
		{
			return AutoSize ? base.GetPreferredSize(constrainingSize) : Size;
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

using System;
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

using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using BralaNex.DDC;
using Language;

namespace BralaNex.Comm
{
	/// <summary>
	/// Asks for a register value of the given format, starting from the shown text. OK closes
	/// with DialogResult.Yes; Ok tells whether the text was a number in the format's range, and
	/// the value is in:
	///   U16Value  cHd4RegU16 (0..65535), cHd4RegS16 (-32768..32767, two's complement),
	///             cHd4RegD1 / cHd4RegD2 (the shown value times 10 / 100, as S16),
	///             AOHzMode (0..65535 Hz), AOInputMode (0..100 %, the percentage times 100);
	///   U32Value  cHd4RegU32 (0..4294967295), cHd4RegS32 (two's complement);
	///   FValue    cHd4RegFloat, and the number as typed for every format.
	/// </summary>
	public class InputRegister : Form
	{
		private TextBox txtValue;
		private FunctionEnum.ParaRegister para;
		private bool ok;
		private ushort u16Value;
		private uint u32Value;
		private float fValue;

		public InputRegister(FunctionEnum.ParaRegister para, string current)
		{
			this.para = para;
			Text = LangTools.GetString("sModify") + " " + para.ToString();
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(260, 90);
			Label lbl = new Label();
			lbl.Text = range();
			lbl.Location = new Point(10, 15);
			lbl.Size = new Size(110, 20);
			txtValue = new TextBox();
			txtValue.Name = "txtValue";
			txtValue.Location = new Point(125, 12);
			txtValue.Size = new Size(120, 20);
			txtValue.Text = current;
			Button btnOk = new Button();
			btnOk.Name = "btnOk";
			btnOk.Text = LangTools.GetString("sBtnOk");
			btnOk.Location = new Point(50, 50);
			btnOk.Click += new EventHandler(btnOk_Click);
			Button btnCancel = new Button();
			btnCancel.Text = LangTools.GetString("sCancel");
			btnCancel.Location = new Point(140, 50);
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.Add(lbl);
			Controls.Add(txtValue);
			Controls.Add(btnOk);
			Controls.Add(btnCancel);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}

		public bool Ok
		{
			get
			{
				return ok;
			}
		}

		public ushort U16Value
		{
			get
			{
				return u16Value;
			}
		}

		public uint U32Value
		{
			get
			{
				return u32Value;
			}
		}

		public float FValue
		{
			get
			{
				return fValue;
			}
		}

		private string range()
		{
			switch (para)
			{
				case FunctionEnum.ParaRegister.cHd4RegU16:
				case FunctionEnum.ParaRegister.AOHzMode:
					return "0 ~ 65535";
				case FunctionEnum.ParaRegister.cHd4RegS16:
					return "-32768 ~ 32767";
				case FunctionEnum.ParaRegister.cHd4RegD1:
					return "-3276.8 ~ 3276.7";
				case FunctionEnum.ParaRegister.cHd4RegD2:
					return "-327.68 ~ 327.67";
				case FunctionEnum.ParaRegister.cHd4RegU32:
					return "0 ~ 4294967295";
				case FunctionEnum.ParaRegister.cHd4RegS32:
					return "-2147483648 ~ 2147483647";
				case FunctionEnum.ParaRegister.AOInputMode:
					return "0 ~ 100 %";
				default:
					return "Float";
			}
		}

		/// <summary>
		/// Parses text in the format; false when it is no number or out of the format's range.
		/// </summary>
		private bool parse(string text)
		{
			text = text.Trim();
			double d;
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out d) &&
				!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				return false;
			}
			if (double.IsNaN(d) || double.IsInfinity(d))
			{
				return false;
			}
			fValue = (float)d;
			switch (para)
			{
				case FunctionEnum.ParaRegister.cHd4RegU16:
				case FunctionEnum.ParaRegister.AOHzMode:
					return toU16(d, 0, 65535);
				case FunctionEnum.ParaRegister.cHd4RegS16:
					return toU16(d, -32768, 32767);
				case FunctionEnum.ParaRegister.cHd4RegD1:
					return toU16(Math.Round(d * 10.0), -32768, 32767);
				case FunctionEnum.ParaRegister.cHd4RegD2:
					return toU16(Math.Round(d * 100.0), -32768, 32767);
				case FunctionEnum.ParaRegister.AOInputMode:
					return toU16(Math.Round(d * 100.0), 0, 10000);
				case FunctionEnum.ParaRegister.cHd4RegU32:
					if (d != Math.Floor(d) || d < 0 || d > uint.MaxValue)
					{
						return false;
					}
					u32Value = (uint)d;
					return true;
				case FunctionEnum.ParaRegister.cHd4RegS32:
					if (d != Math.Floor(d) || d < int.MinValue || d > int.MaxValue)
					{
						return false;
					}
					u32Value = unchecked((uint)(int)d);
					return true;
				default:
					return !float.IsInfinity(fValue);
			}
		}

		private bool toU16(double d, int min, int max)
		{
			if (d != Math.Floor(d) || d < min || d > max)
			{
				return false;
			}
			u16Value = unchecked((ushort)(int)d);
			return true;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			ok = parse(txtValue.Text);
			DialogResult = DialogResult.Yes;
		}
	}
}

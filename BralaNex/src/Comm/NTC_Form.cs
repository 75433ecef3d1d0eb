/*
 * Shows and edits the controller's NTC table in a fixed grid of SystemRegister.NTC_Points rows.
 * showData unpacks a received block of 6 bytes per point into grid text, and getData validates
 * every cell and packs a new block. The two button handlers move the grid text to and from CSV
 * files without talking to the controller. Temperatures use the invariant culture, so the decimal
 * separator is always a dot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using BralaNex.Utility;
using Language;

namespace BralaNex.Comm
{
	/// <summary>
	/// The controller's NTC table: SystemRegister.NTC_Points points of temperature (S16, 0.1 C)
	/// and resistance (U32, ohm), read, edited, written back. Open and Export load and save the
	/// table as CSV through CSV_Tool, one line "temperature,resistance" a point (temperature in C
	/// with one decimal, resistance in ohm).
	/// </summary>
	public class NTC_Form : CommSettingForm
	{
		private DataGridView dgvNTC;
		private OpenFileDialog openCsv = new OpenFileDialog();
		private SaveFileDialog saveCsv = new SaveFileDialog();

		public NTC_Form(CommControl commctl)
			: base(commctl, toDo.ReadNTC, LangTools.GetString("sNTCTable"))
		{
			dgvNTC = new DataGridView();
			dgvNTC.Name = "dgvNTC";
			dgvNTC.Dock = DockStyle.Fill;
			// Because the rows are fixed, row i always stands for point i, and every loop in this
			// class relies on that.
			dgvNTC.AllowUserToAddRows = false;
			dgvNTC.AllowUserToDeleteRows = false;
			dgvNTC.RowHeadersWidth = 50;
			dgvNTC.Columns.Add("colTemperature", "Temperature (C)");
			dgvNTC.Columns.Add("colResistance", "Resistance (ohm)");
			dgvNTC.Columns[0].Width = 150;
			dgvNTC.Columns[1].Width = 150;
			for (int i = 0; i < SystemRegister.NTC_Points; i++)
			{
				dgvNTC.Rows.Add("0.0", "0");
				dgvNTC.Rows[i].HeaderCell.Value = (i + 1).ToString();
			}
			Controls.Add(dgvNTC);
			// A Fill control is docked after the controls behind it, so bringing the grid to the
			// front lets it take only the space those controls leave.
			dgvNTC.BringToFront();
			openCsv.Filter = saveCsv.Filter = "CSV|*.csv";
			Button btnImport = new Button();
			btnImport.Name = "btnImport";
			btnImport.Text = LangTools.GetString("sOpen");
			btnImport.AutoSize = true;
			btnImport.Click += new EventHandler(btnImport_Click);
			Button btnExport = new Button();
			btnExport.Name = "btnExport";
			btnExport.Text = LangTools.GetString("sExport");
			btnExport.AutoSize = true;
			btnExport.Click += new EventHandler(btnExport_Click);
			pnlButtons.Controls.Add(btnImport);
			pnlButtons.Controls.Add(btnExport);
		}

		protected override void sendRead()
		{
			commctl.getNTC();
		}

		protected override void sendWrite(byte[] data)
		{
			commctl.setNTC(data);
		}

		protected override void showData(byte[] data)
		{
			if (data.Length < SystemRegister.NTC_Size)
			{
				return;
			}
			for (int i = 0; i < SystemRegister.NTC_Points; i++)
			{
				// Point i starts at byte i*6, with a 2-byte temperature followed by a 4-byte
				// resistance at +2. The cast to short makes a raw 0xFF38 read as -200, which is
				// shown as "-20.0".
				short t = (short)getU16(data, i * 6);
				dgvNTC.Rows[i].Cells[0].Value = (t / 10.0).ToString("0.0", CultureInfo.InvariantCulture);
				dgvNTC.Rows[i].Cells[1].Value = getU32(data, i * 6 + 2).ToString();
			}
		}

		protected override byte[] getData()
		{
			byte[] data = new byte[SystemRegister.NTC_Size];
			for (int i = 0; i < SystemRegister.NTC_Points; i++)
			{
				double t;
				uint r;
				// The temperature is checked after scaling to tenths, so "-3276.8" (-32768) passes
				// and "3276.8" (32768) is refused.
				if (!double.TryParse(Convert.ToString(dgvNTC.Rows[i].Cells[0].Value), NumberStyles.Float, CultureInfo.InvariantCulture, out t) ||
					Math.Round(t * 10.0) < short.MinValue || Math.Round(t * 10.0) > short.MaxValue)
				{
					showRangeError(dgvNTC.Columns[0].HeaderText + " [" + (i + 1).ToString() + "]", "-3276.8", "3276.7");
					// The first bad cell ends the conversion with null, so no partly filled block
					// is ever returned.
					return null;
				}
				// NumberStyles.None takes digits only, so a sign, spaces or a thousands separator
				// make the cell invalid.
				if (!uint.TryParse(Convert.ToString(dgvNTC.Rows[i].Cells[1].Value), NumberStyles.None, CultureInfo.InvariantCulture, out r))
				{
					showRangeError(dgvNTC.Columns[1].HeaderText + " [" + (i + 1).ToString() + "]", "0", uint.MaxValue.ToString());
					return null;
				}
				// The unchecked casts keep the two's-complement bits, so -20.0 becomes -200 and is
				// stored as 0xFF38.
				setU16(data, i * 6, unchecked((ushort)(short)Math.Round(t * 10.0)));
				setU32(data, i * 6 + 2, r);
			}
			return data;
		}

		private void btnImport_Click(object sender, EventArgs e)
		{
			if (openCsv.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			bool isError;
			List<string[]> lst = CSV_Tool.fromCSV(openCsv.FileName, out isError);
			if (isError)
			{
				return;
			}
			// Every row is checked before the grid changes, so a rejected file leaves the table as
			// it was.
			if (lst.Count > SystemRegister.NTC_Points)
			{
				MessageBox.Show(LangTools.GetString("sOpenCSVFault"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			foreach (string[] row in lst)
			{
				if (row.Length != 2)
				{
					MessageBox.Show(LangTools.GetString("sOpenCSVFault"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			// Points past the end of a short file are set to zero. The imported text is not parsed
			// here, only later when getData builds a block.
			for (int i = 0; i < SystemRegister.NTC_Points; i++)
			{
				dgvNTC.Rows[i].Cells[0].Value = (i < lst.Count) ? lst[i][0] : "0.0";
				dgvNTC.Rows[i].Cells[1].Value = (i < lst.Count) ? lst[i][1] : "0";
			}
		}

		private void btnExport_Click(object sender, EventArgs e)
		{
			if (saveCsv.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			List<string[]> lst = new List<string[]>();
			for (int i = 0; i < SystemRegister.NTC_Points; i++)
			{
				// Cell text is written out as shown, so values that getData would refuse are
				// exported unchanged.
				lst.Add(new string[] { Convert.ToString(dgvNTC.Rows[i].Cells[0].Value), Convert.ToString(dgvNTC.Rows[i].Cells[1].Value) });
			}
			CSV_Tool.toCSV(saveCsv.FileName, lst, new string[] { "// NTC table: temperature (C), resistance (ohm)" });
		}
	}
}

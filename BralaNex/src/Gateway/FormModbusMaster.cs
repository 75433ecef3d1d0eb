using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using BralaNex.Comm;
using BralaNex.Utility;
using Language;

namespace BralaNex.Gateway
{
	/// <summary>
	/// The gateway's Modbus master translator table. Each row maps a register or coil of a DDC
	/// (master UID 1..64, master reg/coil 0..63) to a slave device (slave address 1..255,
	/// function code 1..6, slave reg/coil 0..65535).
	///
	/// The table's layout, as written to and read from the controller (the bytes of
	/// SendTranslatorFile / TranslatorFile), is defined here only:
	///   [row count, U16 big-endian] then per row 6 bytes
	///   [master UID][master reg/coil][slave addr][function code][slave reg/coil, U16 big-endian]
	/// so an empty table is the two bytes 0,0 and the length is always even.
	/// The table's file (Open/Save) is CSV through CSV_Tool, one line a row:
	///   UID,MasterRegCoil,SlaveAddr,Function,SlaveRegCoil
	/// </summary>
	public class FormModbusMaster : Form
	{
		private static readonly string[] ColumnTitles = { "Master UID", "Master Reg/Coil", "Slave Addr.", "Function", "Slave Reg/Coil" };
		private static readonly int[] ColumnMin = { 1, 0, 1, 1, 0 };
		private static readonly int[] ColumnMax = { 64, 63, 255, 6, 65535 };
		private const int RowBytes = 6;

		private CommControl commctl;
		private DataGridView dgvTable;
		private int[] reference;
		private Timer timerRead = new Timer();
		private int readTicks;
		private OpenFileDialog openCsv = new OpenFileDialog();
		private SaveFileDialog saveCsv = new SaveFileDialog();

		public FormModbusMaster(CommControl commctl)
		{
			this.commctl = commctl;
			Text = LangTools.GetString("sModbusMaster");
			ShowInTaskbar = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(600, 420);
			dgvTable = new DataGridView();
			dgvTable.Name = "dgvTable";
			dgvTable.Dock = DockStyle.Fill;
			dgvTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			for (int i = 0; i < ColumnTitles.Length; i++)
			{
				dgvTable.Columns.Add("col" + i.ToString(), ColumnTitles[i]);
				dgvTable.Columns[i].ToolTipText = ColumnMin[i].ToString() + " ~ " + ColumnMax[i].ToString();
			}
			FlowLayoutPanel pnl = new FlowLayoutPanel();
			pnl.Dock = DockStyle.Bottom;
			pnl.Height = 36;
			addButton(pnl, "btnRead", LangTools.GetString("sReadFromDDC"), new EventHandler(btnRead_Click));
			addButton(pnl, "btnWrite", LangTools.GetString("sSendToDDC"), new EventHandler(btnWrite_Click));
			addButton(pnl, "btnCopy", LangTools.GetString("sCopy"), new EventHandler(btnCopy_Click));
			addButton(pnl, "btnPaste", LangTools.GetString("sPaste"), new EventHandler(btnPaste_Click));
			addButton(pnl, "btnOpen", LangTools.GetString("sOpen"), new EventHandler(btnOpen_Click));
			addButton(pnl, "btnSave", LangTools.GetString("sSaveFile"), new EventHandler(btnSave_Click));
			Controls.Add(dgvTable);
			Controls.Add(pnl);
			dgvTable.BringToFront();
			openCsv.Filter = saveCsv.Filter = "CSV|*.csv";
			timerRead.Interval = 300;
			timerRead.Tick += new EventHandler(timerRead_Tick);
		}

		private static void addButton(FlowLayoutPanel pnl, string name, string text, EventHandler click)
		{
			Button btn = new Button();
			btn.Name = name;
			btn.Text = text;
			btn.AutoSize = true;
			btn.Click += click;
			pnl.Controls.Add(btn);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				timerRead.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The table's rows, or null (after telling the user) when a cell is not a number in its
		/// column's range.
		/// </summary>
		private List<int[]> getRows()
		{
			List<int[]> rows = new List<int[]>();
			foreach (DataGridViewRow r in dgvTable.Rows)
			{
				if (r.IsNewRow)
				{
					continue;
				}
				int[] row = new int[ColumnTitles.Length];
				for (int c = 0; c < row.Length; c++)
				{
					if (!int.TryParse(Convert.ToString(r.Cells[c].Value), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out row[c]) ||
						row[c] < ColumnMin[c] || row[c] > ColumnMax[c])
					{
						MessageBox.Show(LangTools.GetString("sParameterOverRange", ColumnTitles[c] + " [" + (r.Index + 1).ToString() + "]") + " : " + ColumnMin[c].ToString() + "~" + ColumnMax[c].ToString(),
							LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						dgvTable.CurrentCell = r.Cells[c];
						return null;
					}
				}
				rows.Add(row);
			}
			return rows;
		}

		private void setRows(List<int[]> rows)
		{
			dgvTable.Rows.Clear();
			foreach (int[] row in rows)
			{
				object[] cells = new object[row.Length];
				for (int c = 0; c < row.Length; c++)
				{
					cells[c] = row[c].ToString();
				}
				dgvTable.Rows.Add(cells);
			}
		}

		private static byte[] toBytes(List<int[]> rows)
		{
			byte[] data = new byte[2 + rows.Count * RowBytes];
			data[0] = (byte)(rows.Count >> 8);
			data[1] = (byte)rows.Count;
			for (int i = 0; i < rows.Count; i++)
			{
				int o = 2 + i * RowBytes;
				data[o] = (byte)rows[i][0];
				data[o + 1] = (byte)rows[i][1];
				data[o + 2] = (byte)rows[i][2];
				data[o + 3] = (byte)rows[i][3];
				data[o + 4] = (byte)(rows[i][4] >> 8);
				data[o + 5] = (byte)rows[i][4];
			}
			return data;
		}

		/// <summary>
		/// The rows of a table's bytes (CommControl gives them once the whole table is read; a
		/// table never written reads as no bytes); null while there are none yet. Rows the count
		/// promises but the bytes lack are dropped.
		/// </summary>
		private static List<int[]> fromBytes(byte[] data)
		{
			if (data == null)
			{
				return null;
			}
			List<int[]> rows = new List<int[]>();
			int count = (data.Length < 2) ? 0 : Math.Min((data[0] << 8) | data[1], (data.Length - 2) / RowBytes);
			for (int i = 0; i < count; i++)
			{
				int o = 2 + i * RowBytes;
				rows.Add(new int[] { data[o], data[o + 1], data[o + 2], data[o + 3], (data[o + 4] << 8) | data[o + 5] });
			}
			return rows;
		}

		private void btnWrite_Click(object sender, EventArgs e)
		{
			List<int[]> rows = getRows();
			if (rows == null || commctl == null)
			{
				return;
			}
			byte[] data = toBytes(rows);
			if (data.Length > SystemRegister.TranslatorSize)
			{
				MessageBox.Show(LangTools.GetString("sParameterOverRange", "Rows") + " : 0~" + ((SystemRegister.TranslatorSize - 2) / RowBytes).ToString(), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			timerRead.Stop();
			commctl.SendTranslatorFile(data);
		}

		private void btnRead_Click(object sender, EventArgs e)
		{
			if (commctl == null)
			{
				return;
			}
			dgvTable.Rows.Clear();
			commctl.LoadTranslatorFile();
			readTicks = 0;
			timerRead.Start();
		}

		/// <summary>
		/// Waits for CommControl's read to bring the table (about a minute at most).
		/// </summary>
		private void timerRead_Tick(object sender, EventArgs e)
		{
			List<int[]> rows = fromBytes(commctl.TranslatorFile);
			if (rows != null)
			{
				timerRead.Stop();
				setRows(rows);
			}
			else if (++readTicks > 200)
			{
				timerRead.Stop();
			}
		}

		/// <summary>
		/// The selected row (or the current one) becomes the reference that Paste copies.
		/// </summary>
		private void btnCopy_Click(object sender, EventArgs e)
		{
			DataGridViewRow r = (dgvTable.SelectedRows.Count == 1) ? dgvTable.SelectedRows[0] : dgvTable.CurrentRow;
			if (r == null || r.IsNewRow)
			{
				return;
			}
			int[] row = new int[ColumnTitles.Length];
			for (int c = 0; c < row.Length; c++)
			{
				if (!int.TryParse(Convert.ToString(r.Cells[c].Value), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out row[c]))
				{
					return;
				}
			}
			reference = row;
		}

		/// <summary>
		/// Pastes the reference into the selected rows, top to bottom. For the k-th of them (k = 1, 2, ...) each field checked in gwReferencePaste is
		/// "++" reference+k, "+n" reference+n*k, "-n" reference-n*k, "=n" n; an unchecked field
		/// and the function code are copied. A result outside the column's range is clamped.
		/// </summary>
		private void btnPaste_Click(object sender, EventArgs e)
		{
			if (reference == null || dgvTable.SelectedRows.Count == 0)
			{
				return;
			}
			using (gwReferencePaste dlg = new gwReferencePaste(LangTools.GetString("sPaste")))
			{
				if (dlg.ShowDialog(this) != DialogResult.Yes)
				{
					return;
				}
				string[] ops = { dlg.UID, dlg.mRegCoil, dlg.Slave, "", dlg.RegCoil };
				List<int> targets = new List<int>();
				foreach (DataGridViewRow r in dgvTable.SelectedRows)
				{
					if (!r.IsNewRow)
					{
						targets.Add(r.Index);
					}
				}
				targets.Sort();
				for (int k = 1; k <= targets.Count; k++)
				{
					object[] values = new object[ColumnTitles.Length];
					for (int c = 0; c < values.Length; c++)
					{
						values[c] = Math.Max(ColumnMin[c], Math.Min(ColumnMax[c], pasteValue(ops[c], reference[c], k))).ToString();
					}
					dgvTable.Rows[targets[k - 1]].SetValues(values);
				}
			}
		}

		private static int pasteValue(string op, int refValue, int k)
		{
			if (op == "")
			{
				return refValue;
			}
			if (op == "++")
			{
				return refValue + k;
			}
			int n = int.Parse(op.Substring(1), CultureInfo.InvariantCulture);
			switch (op[0])
			{
				case '+':
					return refValue + n * k;
				case '-':
					return refValue - n * k;
				default:
					return n;
			}
		}

		private void btnOpen_Click(object sender, EventArgs e)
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
			List<int[]> rows = new List<int[]>();
			foreach (string[] fields in lst)
			{
				int[] row = new int[ColumnTitles.Length];
				bool ok = fields.Length == row.Length;
				for (int c = 0; ok && c < row.Length; c++)
				{
					ok = int.TryParse(fields[c], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out row[c]) && row[c] >= ColumnMin[c] && row[c] <= ColumnMax[c];
				}
				if (!ok)
				{
					MessageBox.Show(LangTools.GetString("sOpenCSVFault"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				rows.Add(row);
			}
			setRows(rows);
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			List<int[]> rows = getRows();
			if (rows == null || saveCsv.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			List<string[]> lst = new List<string[]>();
			foreach (int[] row in rows)
			{
				lst.Add(Array.ConvertAll(row, delegate (int v) { return v.ToString(); }));
			}
			CSV_Tool.toCSV(saveCsv.FileName, lst, new string[] { "// " + string.Join(",", ColumnTitles) });
		}
	}
}

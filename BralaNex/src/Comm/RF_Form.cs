/*
 * Shows and edits the controller's RF device list in a fixed grid of SystemRegister.RF_Devices
 * rows, one device id per row. showData unpacks 4 bytes per device starting at offset i*4, and
 * getData parses every row back into a new block of RF_Size bytes.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Language;

namespace BralaNex.Comm
{
	/// <summary>
	/// The controller's RF device list: SystemRegister.RF_Devices device ids (U32 each), read,
	/// edited, written back.
	/// </summary>
	public class RF_Form : CommSettingForm
	{
		private DataGridView dgvRF;

		public RF_Form(CommControl commctl)
			: base(commctl, toDo.ReadRF, LangTools.GetString("sRFText"))
		{
			dgvRF = new DataGridView();
			dgvRF.Name = "dgvRF";
			dgvRF.Dock = DockStyle.Fill;
			// Because the rows are fixed, row i always stands for device i.
			dgvRF.AllowUserToAddRows = false;
			dgvRF.AllowUserToDeleteRows = false;
			dgvRF.RowHeadersWidth = 50;
			dgvRF.Columns.Add("colDeviceId", "Device ID");
			dgvRF.Columns[0].Width = 200;
			for (int i = 0; i < SystemRegister.RF_Devices; i++)
			{
				dgvRF.Rows.Add("0");
				dgvRF.Rows[i].HeaderCell.Value = (i + 1).ToString();
			}
			Controls.Add(dgvRF);
			dgvRF.BringToFront();
		}

		protected override void sendRead()
		{
			commctl.getRF();
		}

		protected override void sendWrite(byte[] data)
		{
			commctl.setRF(data);
		}

		protected override void showData(byte[] data)
		{
			// A block shorter than RF_Size leaves the grid as it was.
			if (data.Length < SystemRegister.RF_Size)
			{
				return;
			}
			for (int i = 0; i < SystemRegister.RF_Devices; i++)
			{
				dgvRF.Rows[i].Cells[0].Value = getU32(data, i * 4).ToString();
			}
		}

		protected override byte[] getData()
		{
			byte[] data = new byte[SystemRegister.RF_Size];
			for (int i = 0; i < SystemRegister.RF_Devices; i++)
			{
				uint id;
				// NumberStyles.None accepts digits only. The first invalid row reports its 1-based
				// number, and getData returns null.
				if (!uint.TryParse(Convert.ToString(dgvRF.Rows[i].Cells[0].Value), NumberStyles.None, CultureInfo.InvariantCulture, out id))
				{
					showRangeError(dgvRF.Columns[0].HeaderText + " [" + (i + 1).ToString() + "]", "0", uint.MaxValue.ToString());
					return null;
				}
				setU32(data, i * 4, id);
			}
			return data;
		}
	}
}

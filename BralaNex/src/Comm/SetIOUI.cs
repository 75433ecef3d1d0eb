/*
 * Dialog for choosing an IO type for each port, where each port offers only the types its mask
 * allows plus its current type. The caller's array is cloned, so IO_Types returns the unchanged
 * types after Cancel and the chosen ones after OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BralaNex.IO;
using Language;

namespace BralaNex.Comm
{
	/// <summary>
	/// Sets the IO type of each port. canBe[i] is port i's mask of allowed types (bit n =
	/// IO_Type n, SystemRegister.Port_CanBe); the current type is offered even when the mask
	/// lacks it. OK closes with DialogResult.Yes and IO_Types holds the chosen types.
	/// </summary>
	public class SetIOUI : Form
	{
		private ComboBox[] cmbPorts;
		private IO_Type[] ioTypes;

		public SetIOUI(IO_Type[] current, ushort[] canBe)
		{
			ioTypes = (IO_Type[])current.Clone();
			Text = LangTools.GetString("sSetIO");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			cmbPorts = new ComboBox[current.Length];
			for (int i = 0; i < current.Length; i++)
			{
				Label lbl = new Label();
				lbl.Text = "Port " + i.ToString();
				lbl.Location = new Point(10, 14 + i * 28);
				lbl.Size = new Size(60, 20);
				ComboBox cmb = new ComboBox();
				cmb.DropDownStyle = ComboBoxStyle.DropDownList;
				cmb.Location = new Point(75, 10 + i * 28);
				cmb.Size = new Size(180, 20);
				// A missing or short canBe gives a mask of 0, so that port offers only its current
				// type.
				ushort mask = (canBe != null && i < canBe.Length) ? canBe[i] : (ushort)0;
				foreach (IO_Type t in Enum.GetValues(typeof(IO_Type)))
				{
					// Bit n of the 16-bit mask allows type n, so 0x0005 offers types 0 and 2.
					// gpio_port_Error is listed only when it is the current type.
					if (t == current[i] || (t != IO_Type.gpio_port_Error && (int)t < 16 && ((mask >> (int)t) & 1) != 0))
					{
						cmb.Items.Add(t);
					}
				}
				cmb.SelectedItem = current[i];
				cmbPorts[i] = cmb;
				Controls.Add(lbl);
				Controls.Add(cmb);
			}
			int y = 18 + current.Length * 28;
			Button btnOk = new Button();
			btnOk.Text = LangTools.GetString("sBtnOk");
			btnOk.Location = new Point(60, y);
			btnOk.Click += new EventHandler(btnOk_Click);
			Button btnCancel = new Button();
			btnCancel.Text = LangTools.GetString("sCancel");
			btnCancel.Location = new Point(150, y);
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.Add(btnOk);
			Controls.Add(btnCancel);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			ClientSize = new Size(270, y + 35);
		}

		public IO_Type[] IO_Types
		{
			get
			{
				return ioTypes;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < cmbPorts.Length; i++)
			{
				// A port with no selection keeps its previous type.
				if (cmbPorts[i].SelectedItem != null)
				{
					ioTypes[i] = (IO_Type)cmbPorts[i].SelectedItem;
				}
			}
			// Setting DialogResult closes the modal dialog, so OK returns Yes rather than OK.
			DialogResult = DialogResult.Yes;
		}
	}
}

using System;
using System.Windows.Forms;
using BralaNex.DDC;
using BralaNex.IO;

namespace BralaNex.Comm
{
	/// <summary>
	/// Debug mode and the parameter window: the normal register and coil blocks, their trees and
	/// the writes made from them, the clock and the IO types.
	/// </summary>
	public partial class CommControl : UserControl
	{
		/// <summary>
		/// Debug mode needs the run index and the program status all the time, so polling starts
		/// unless a job is running; the first block read then reports the run index as changed.
		/// </summary>
		public void intoDebugMode()
		{
			runIndex = 0xffff;
			if (!timer1.Enabled || Do == toDo.Stop)
			{
				Process_Cnt = 0;
				waitCnt = 0;
				Do = toDo.ReadNormal;
				ClearRevData();
				timer1.Interval = 300;
				timer1.Enabled = true;
			}
		}

		/// <summary>
		/// Only the debug state is dropped: the operand of the tooltip is no longer read. A running
		/// job goes on, since leaving debug mode also happens on every edit, including the paste
		/// of an uploaded program (MainForm stops the link itself when the window is hidden).
		/// </summary>
		public void exitDebugMode()
		{
			debugCoilRegBranch = null;
			runIndexChanged = false;
		}

		public void ReadNormalRegister(byte[] data, int offset)
		{
			normalRegister.Read(data, offset);
		}

		public void ReadNormalCoil(byte[] data, int offset)
		{
			normalCoil.Read(data, offset);
		}

		/// <summary>
		/// The register count the parameter window works with (refresh sets 32).
		/// </summary>
		public int RegisterNb
		{
			set { regNb = value; }
		}

		/// <summary>
		/// In gateway mode the register block shown is a slave's, chosen in cmbRegStart ("U1" ..
		/// "U64", DDC32 only): the tree shows offsets 0..63 and the start is added for a write.
		/// Otherwise the controller's own block, labelled with its addresses.
		/// </summary>
		private bool normalRegisterGatewayMode
		{
			get { return slaveStart(cmbRegStart) >= 0; }
		}

		private int normalRegisterStart
		{
			get
			{
				int start = slaveStart(cmbRegStart);
				return (start >= 0) ? start : SystemRegister.NormalRegisterAddress;
			}
		}

		private bool normalCoilGatewayMode
		{
			get { return slaveStart(cmbCoilStart) >= 0; }
		}

		private int normalCoilStart
		{
			get
			{
				int start = slaveStart(cmbCoilStart);
				return (start >= 0) ? start : SystemRegister.NormalCoilAddress;
			}
		}

		/// <summary>
		/// The first id of the slave chosen in the combo ("U3" gives the id of U3R0), or -1 for
		/// the controller's own block.
		/// </summary>
		private int slaveStart(ComboBox start)
		{
			string item = start.SelectedItem as string;
			if (item == null || !item.StartsWith("U"))
			{
				return -1;
			}
			return DDC_Utility.SlaveRegisterId(item + "R0");
		}

		/// <summary>
		/// A DDC32 can show its slaves' blocks: the combos get the controller's own block and
		/// U1..U64 the first time the blocks are read.
		/// </summary>
		private void fillStartCombos()
		{
			if (cmbRegStart.Items.Count > 0 || !DDC_Const.isDDC32Mode)
			{
				return;
			}
			cmbRegStart.Items.Add("R" + SystemRegister.NormalRegisterAddress.ToString());
			cmbCoilStart.Items.Add("C" + SystemRegister.NormalCoilAddress.ToString());
			for (int u = 1; u <= DDC_Utility.gwSlaveMax; u++)
			{
				cmbRegStart.Items.Add("U" + u.ToString());
				cmbCoilStart.Items.Add("U" + u.ToString());
			}
			cmbRegStart.SelectedIndex = 0;
			cmbCoilStart.SelectedIndex = 0;
			cmbRegStart.Visible = true;
			cmbCoilStart.Visible = true;
		}

		/// <summary>
		/// The register tree: 8 groups of 8, each child "id : value" in the format the radio
		/// buttons pick (the double-click handler reads the id before the first space).
		/// </summary>
		private void updateRegisterTree()
		{
			fillStartCombos();
			for (int i = 0; i < trvRegister.Nodes.Count; i++)
			{
				for (int j = 0; j < trvRegister.Nodes[i].Nodes.Count; j++)
				{
					int id = i * 8 + j;
					string value;
					if (rdbS16.Checked)
						value = normalRegister.getRegister_S16(id).ToString();
					else if (rdbD1.Checked)
						value = normalRegister.getRegister_D1(id).ToString("f1");
					else if (rdbD2.Checked)
						value = normalRegister.getRegister_D2(id).ToString("f2");
					else if (rdbHEX.Checked)
						value = "0x" + normalRegister.getRegister_U16(id).ToString("X4");
					else
						value = normalRegister.getRegister_U16(id).ToString();
					int label = normalRegisterGatewayMode ? id : normalRegisterStart + id;
					setNodeText(trvRegister.Nodes[i].Nodes[j], label.ToString() + " : " + value);
				}
			}
		}

		/// <summary>
		/// The coil tree: "id : ON" or "id : OFF" (the double-click handler toggles on the end).
		/// </summary>
		private void updateCoilTree()
		{
			fillStartCombos();
			for (int i = 0; i < trvCoil.Nodes.Count; i++)
			{
				for (int j = 0; j < trvCoil.Nodes[i].Nodes.Count; j++)
				{
					int id = i * 8 + j;
					int label = normalCoilGatewayMode ? id : normalCoilStart + id;
					setNodeText(trvCoil.Nodes[i].Nodes[j], label.ToString() + " : " + (normalCoil.getCoil(id) ? "ON" : "OFF"));
				}
			}
		}

		private void setNodeText(TreeNode node, string text)
		{
			if (node.Text != text)
			{
				node.Text = text;
			}
		}

		/// <summary>
		/// lblCoilU16 shows the 16 coils from the one chosen in numCoilU16 as one word, the first
		/// coil in bit 0, in hex or octal.
		/// </summary>
		private void updateCoilU16()
		{
			int first = (int)numCoilU16.Value;
			if (!normalCoilGatewayMode)
			{
				first -= normalCoilStart;
			}
			int word = 0;
			for (int i = 0; i < 16; i++)
			{
				if (normalCoil.getCoil(first + i))
				{
					word |= 1 << i;
				}
			}
			if (rdbCoilOct.Checked)
				lblCoilU16.Text = Convert.ToString(word, 8);
			else
				lblCoilU16.Text = "0x" + word.ToString("X4");
		}

		/// <summary>
		/// lblRegister shows the two registers from numRegister as the 32-bit type cmbRegister
		/// picks (high word first).
		/// </summary>
		private void updateFloatRegister()
		{
			int id = (int)numRegister.Value;
			if (!normalRegisterGatewayMode)
			{
				id -= normalRegisterStart;
			}
			switch ((string)cmbRegister.SelectedItem)
			{
				case "U32":
					lblRegister.Text = normalRegister.getRegister_U32(id).ToString();
					break;
				case "S32":
					lblRegister.Text = normalRegister.getRegister_S32(id).ToString();
					break;
				default:
					lblRegister.Text = normalRegister.getRegister_Float(id).ToString();
					break;
			}
		}

		/// <summary>
		/// Starts a write that timer1_Tick confirms by its echo and then goes back to the job in
		/// PreDo. A write made while polling restarts the polling round afterwards, so the value
		/// is read back at once. Callers that set PreDo themselves (TimeSync, SetIO_Click) pass
		/// keepPreDo.
		/// </summary>
		private void sendWrite(toDo todo, byte[] frame, bool keepPreDo)
		{
			if (frame == null)
			{
				return;
			}
			if (!keepPreDo && !isWriteJob(Do))
			{
				PreDo = Do;
			}
			if (PreDo == toDo.ReadNormal)
			{
				Process_Cnt = 0;
			}
			Do = todo;
			sendStep(frame);
			timer1.Enabled = true;
		}

		private bool isWriteJob(toDo todo)
		{
			return todo == toDo.WriteNormalRegister || todo == toDo.WriteNormalCoil || todo == toDo.WriteSystemRegister || todo == toDo.WriteTime;
		}

		public void SendWriteNormalCoil(int id, bool value)
		{
			sendWrite(toDo.WriteNormalCoil, normalCoil.WriteNormalCoil(SlaveAddress, id, value), false);
		}

		public void SendWriteNormalRegister(int id, ushort value)
		{
			sendWrite(toDo.WriteNormalRegister, normalRegister.WriteNormalRegister(SlaveAddress, id, value), false);
		}

		public void SendWriteNormalRegister(int id, uint value)
		{
			sendWrite(toDo.WriteNormalRegister, normalRegister.WriteNormalRegister(SlaveAddress, id, value), false);
		}

		public void SendWriteNormalRegister(int id, float value)
		{
			sendWrite(toDo.WriteNormalRegister, normalRegister.WriteNormalRegister(SlaveAddress, id, value), false);
		}

		/// <summary>
		/// Sets the controller's clock to this computer's (TimeSync has saved the job in PreDo).
		/// </summary>
		public void SendWriteTime()
		{
			sendWrite(toDo.WriteTime, SystemRegister.WriteTime(SlaveAddress), true);
		}

		/// <summary>
		/// Writes the IO type of every port (SetIO_Click has saved the job in PreDo).
		/// </summary>
		public void SendIOPort(IO_Type[] types)
		{
			sendWrite(toDo.WriteSystemRegister, SystemRegister.WriteIOPort(types, SlaveAddress), true);
		}

		/// <summary>
		/// A 2PWM port has frequency outputs o5/o6 on its first two channels and the duty cycles
		/// on the other two (shown as PWM1/PWM2 by trvIO_DoubleClick).
		/// </summary>
		private bool isPWM_Hz(IO_Type type, int channel)
		{
			return type == IO_Type.gpio_port_2PWM && channel < 2;
		}
	}
}

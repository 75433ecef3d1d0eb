using System;
using System.Drawing;
using System.Windows.Forms;
using Language;

namespace BralaNex.Comm
{
	/// <summary>
	/// What NTC_Form, RF_Form and BACnet_Form share: each time the form is shown it reads its
	/// settings from the controller through CommControl; CommControl hands the reply's payload
	/// back through gotValue; Read asks again and Write sends the edited payload (CommControl's
	/// timer confirms the write with its own message).
	/// </summary>
	public abstract class CommSettingForm : Form
	{
		protected CommControl commctl;
		protected FlowLayoutPanel pnlButtons;
		private toDo readKind;

		protected CommSettingForm(CommControl commctl, toDo readKind, string title)
		{
			this.commctl = commctl;
			this.readKind = readKind;
			Text = title;
			ShowInTaskbar = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 480);
			pnlButtons = new FlowLayoutPanel();
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Height = 36;
			Button btnRead = new Button();
			btnRead.Name = "btnRead";
			btnRead.Text = LangTools.GetString("sReadFromDDC");
			btnRead.AutoSize = true;
			btnRead.Click += new EventHandler(btnRead_Click);
			Button btnWrite = new Button();
			btnWrite.Name = "btnWrite";
			btnWrite.Text = LangTools.GetString("sSendToDDC");
			btnWrite.AutoSize = true;
			btnWrite.Click += new EventHandler(btnWrite_Click);
			pnlButtons.Controls.Add(btnRead);
			pnlButtons.Controls.Add(btnWrite);
			Controls.Add(pnlButtons);
			if (commctl != null)
			{
				commctl.gotValue += new CommControl.gotNTCValue(commctl_gotValue);
			}
		}

		/// <summary>
		/// Sends the read request of this form's settings.
		/// </summary>
		protected abstract void sendRead();

		/// <summary>
		/// Sends the write of a payload built by getData.
		/// </summary>
		protected abstract void sendWrite(byte[] data);

		/// <summary>
		/// Shows a payload read from the controller.
		/// </summary>
		protected abstract void showData(byte[] data);

		/// <summary>
		/// The payload of the values shown, or null (after telling the user) when one is invalid.
		/// </summary>
		protected abstract byte[] getData();

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				btnRead_Click(null, null);
			}
		}

		private void commctl_gotValue(toDo kind, byte[] data)
		{
			if (kind == readKind && data != null)
			{
				showData(data);
			}
		}

		private void btnRead_Click(object sender, EventArgs e)
		{
			if (commctl != null)
			{
				sendRead();
			}
		}

		private void btnWrite_Click(object sender, EventArgs e)
		{
			byte[] data = getData();
			if (commctl != null && data != null)
			{
				sendWrite(data);
			}
		}

		/// <summary>
		/// Tells the user which value is out of range.
		/// </summary>
		protected static void showRangeError(string what, string min, string max)
		{
			MessageBox.Show(LangTools.GetString("sParameterOverRange", what) + " : " + min + "~" + max, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		protected static uint getU32(byte[] data, int offset)
		{
			return (uint)((data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3]);
		}

		protected static void setU32(byte[] data, int offset, uint value)
		{
			data[offset] = (byte)(value >> 24);
			data[offset + 1] = (byte)(value >> 16);
			data[offset + 2] = (byte)(value >> 8);
			data[offset + 3] = (byte)value;
		}

		protected static ushort getU16(byte[] data, int offset)
		{
			return (ushort)((data[offset] << 8) | data[offset + 1]);
		}

		protected static void setU16(byte[] data, int offset, ushort value)
		{
			data[offset] = (byte)(value >> 8);
			data[offset + 1] = (byte)value;
		}
	}
}

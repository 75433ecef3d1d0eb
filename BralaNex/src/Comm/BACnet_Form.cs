/*
 * Reads, shows and writes back the controller's BACnet block. sendRead asks commctl for the block.
 * showData takes any reply of at least BACnet_Size bytes, keeps a copy in lastRead and fills the
 * four text boxes from it. getData starts from that copy, so any bytes it does not set go back
 * unchanged. It returns the edited block, or null after a range message when a field does not
 * parse or fit; sendWrite passes a block to commctl.setBACnet.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Language;

namespace BralaNex.Comm
{
	/// <summary>
	/// The controller's BACnet settings (SystemRegister's BACnet layout): device instance (U32),
	/// UDP port (U16), network number (U16) and device name (16 ASCII bytes), read, edited,
	/// written back. The reserved bytes are written back as they were read.
	/// </summary>
	public class BACnet_Form : CommSettingForm
	{
		private TextBox txtInstance;
		private TextBox txtPort;
		private TextBox txtNetwork;
		private TextBox txtName;
		/// <summary>
		/// The base of every write; until a read arrives its bytes are all zero.
		/// </summary>
		private byte[] lastRead = new byte[SystemRegister.BACnet_Size];

		public BACnet_Form(CommControl commctl)
			: base(commctl, toDo.ReadBACnet, LangTools.GetString("sBACnetText"))
		{
			ClientSize = new Size(340, 190);
			txtInstance = addField("txtInstance", "Device instance", 0);
			txtPort = addField("txtPort", "UDP port", 1);
			txtNetwork = addField("txtNetwork", "Network number", 2);
			txtName = addField("txtName", "Device name", 3);
			txtName.MaxLength = SystemRegister.BACnet_NameBytes;
		}

		private TextBox addField(string name, string title, int row)
		{
			Label lbl = new Label();
			lbl.Text = title;
			lbl.Location = new Point(12, 17 + row * 32);
			lbl.Size = new Size(120, 20);
			TextBox txt = new TextBox();
			txt.Name = name;
			txt.Location = new Point(140, 14 + row * 32);
			txt.Size = new Size(180, 20);
			Controls.Add(lbl);
			Controls.Add(txt);
			return txt;
		}

		protected override void sendRead()
		{
			commctl.getBACnet();
		}

		protected override void sendWrite(byte[] data)
		{
			commctl.setBACnet(data);
		}

		protected override void showData(byte[] data)
		{
			// A short reply is dropped, leaving the fields and lastRead as they were.
			if (data.Length < SystemRegister.BACnet_Size)
			{
				return;
			}
			Array.Copy(data, lastRead, SystemRegister.BACnet_Size);
			txtInstance.Text = getU32(data, 0).ToString();
			txtPort.Text = getU16(data, 4).ToString();
			txtNetwork.Text = getU16(data, 6).ToString();
			int n = 0;
			// The name ends at the first zero byte, or fills all BACnet_NameBytes bytes with no
			// terminator.
			while (n < SystemRegister.BACnet_NameBytes && data[8 + n] != 0)
			{
				n++;
			}
			txtName.Text = Encoding.ASCII.GetString(data, 8, n);
		}

		protected override byte[] getData()
		{
			byte[] data = (byte[])lastRead.Clone();
			uint instance;
			ushort port, network;
			// NumberStyles.None accepts digits only, so "-1" or "1,000" fail; Trim removes outer
			// spaces, so " 47808 " gives 47808.
			if (!uint.TryParse(txtInstance.Text.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out instance))
			{
				showRangeError("Device instance", "0", uint.MaxValue.ToString());
				return null;
			}
			if (!ushort.TryParse(txtPort.Text.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out port))
			{
				showRangeError("UDP port", "0", ushort.MaxValue.ToString());
				return null;
			}
			if (!ushort.TryParse(txtNetwork.Text.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out network))
			{
				showRangeError("Network number", "0", ushort.MaxValue.ToString());
				return null;
			}
			byte[] name = Encoding.ASCII.GetBytes(txtName.Text);
			// ASCII gives one byte per character, so this rejects text longer than the field, such
			// as text set from code past MaxLength.
			if (name.Length > SystemRegister.BACnet_NameBytes)
			{
				showRangeError("Device name", "0", SystemRegister.BACnet_NameBytes.ToString());
				return null;
			}
			setU32(data, 0, instance);
			setU16(data, 4, port);
			setU16(data, 6, network);
			// The bytes after the name are zeroed so no tail of the old name is left; "AHU1" fills
			// four bytes and zeros the rest.
			for (int i = 0; i < SystemRegister.BACnet_NameBytes; i++)
			{
				data[8 + i] = (i < name.Length) ? name[i] : (byte)0;
			}
			return data;
		}
	}
}

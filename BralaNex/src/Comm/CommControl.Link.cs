using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BralaNex.IO;
using BralaNex.UcpClient;
using BralaNex.Utility;
using BralaNex.myTcpClient;

namespace BralaNex.Comm
{
	/// <summary>
	/// The link: which line the selections name, sending a request on it, and taking the reply
	/// into ReadData as an RTU frame ([unit][fc][...][CRC lo][CRC hi]) whatever the line, so every
	/// timer step reads replies the same way.
	/// </summary>
	public partial class CommControl : UserControl
	{
		const string DDC32eItem = "DDC32e";
		const string GatewayItem = "Gateway";
		const string VirtualDDCItem = "Virtual DDC";
		const int MaxFrame = 512;

		/// <summary>
		/// The editor's mode is Virtual DDC: the line is Modbus TCP to a simulator.
		/// </summary>
		public bool isVirtualDDCMode
		{
			get { return (tcbMode != null) && VirtualDDCItem.Equals(tcbMode.SelectedItem as string); }
		}

		/// <summary>
		/// Modbus TCP to a DDC32e found on the network.
		/// </summary>
		public bool isDDC32eMode
		{
			get { return !isVirtualDDCMode && (tcbCommList != null) && DDC32eItem.Equals(tcbCommList.SelectedItem as string); }
		}

		/// <summary>
		/// Modbus over UDP to a gateway, which passes the frames to its slaves.
		/// </summary>
		public bool isGatewayMode
		{
			get { return !isVirtualDDCMode && (tcbCommList != null) && GatewayItem.Equals(tcbCommList.SelectedItem as string); }
		}

		/// <summary>
		/// Modbus RTU on the selected serial port.
		/// </summary>
		public bool isRtuMode
		{
			get { return !isVirtualDDCMode && (tcbCommList != null) && (tcbCommList.SelectedItem is string) && !isDDC32eMode && !isGatewayMode; }
		}

		/// <summary>
		/// The line reaches slaves by the address in the address box (serial line or gateway).
		/// </summary>
		public bool isSlaveMode
		{
			get { return isRtuMode || isGatewayMode; }
		}

		/// <summary>
		/// Takes the address and port of the controller selected in tscbDDC32e and shows its
		/// network settings on the Config tab.
		/// </summary>
		void getHostname()
		{
			ipAddress = "";
			List<DDC32eFinder> list = tscbDDC32e.Tag as List<DDC32eFinder>;
			DDC32eFinder finder = FindDDCByName(list, tscbDDC32e.SelectedItem as string);
			int row = tscbDDC32e.SelectedIndex;
			if ((finder == null) && (list != null) && (row >= 0))
			{
				// A Config write renames the chosen controller in the list (ezUdpClient.Config): the
				// chosen rows take the name that no row shows, so Restart and the next jobs find it.
				finder = list.Find(delegate(DDC32eFinder ddc) { return !tscbDDC32e.Items.Contains(ddc.Description); });
				if (finder != null)
				{
					tscbDDC32e.Items[row] = tscbDDC32e1.Items[row] = finder.Description;
				}
			}
			if (finder == null)
			{
				return;
			}
			ipAddress = finder.ipAddress;
			_port = finder.PORT;
			txtIP.Text = finder.Hostname;
			txtMask.Text = finder.SubnetMask;
			txtgateway.Text = finder.Gateway;
			txtName.Text = finder.NAME;
			numTcpPort.Value = Math.Max(numTcpPort.Minimum, Math.Min(numTcpPort.Maximum, finder.PORT));
			chkDHCP.Checked = finder.DHCP_Enable;
			lblMAC.Text = finder.MacAddr;
			lblUniqueID.Text = finder.UniqueID;
			btnWrite.Enabled = false;
		}

		/// <summary>
		/// Sends a request ([unit][fc][...] without CRC) on the active line, after dropping what
		/// was received before; startWait turns the timer on, whose ticks take the reply.
		/// TCP is answered at once and its reply queued; UDP and serial replies arrive through
		/// udpArray and MsgArray.
		/// </summary>
		void SendData(byte[] data, bool startWait)
		{
			ClearRevData();
			if (data == null)
			{
				return;
			}
			try
			{
				if (isDDC32eMode || isVirtualDDCMode)
				{
					// An open connection serves only the controller chosen now.
					if ((TcpConnection == null) || !TcpConnection.IsOpen || !TcpConnection.IsTo(ipAddress, _port))
					{
						if (TcpConnection != null)
						{
							TcpConnection.Close();
						}
						TcpConnection = new TcpClientWithTimeout(ipAddress, _port, 2000);
					}
					TransId++;
					byte[] reply = TcpConnection.Write(MbapFrame(data, TransId));
					if ((reply != null) && (reply.Length > 7) && (((reply[0] << 8) | reply[1]) == TransId))
					{
						byte[] frame = new byte[reply.Length - 6];
						Array.Copy(reply, 6, frame, 0, frame.Length);
						MsgArray.Add(AddCRC(frame));
					}
				}
				else if (isGatewayMode)
				{
					if ((gw_UDP == null) || !gw_UDP.IsOpen)
					{
						gw_UDP = new UDP_Server(gw_udp_port, udpArray);
					}
					TransId = UDP_Server.TransId;
					gw_UDP.Send(MbapFrame(data, TransId), ipAddress);
				}
				else
				{
					if (!serialPort1.IsOpen)
					{
						serialPort1.Open();
					}
					byte[] frame = AddCRC(data);
					serialPort1.Write(frame, 0, frame.Length);
				}
			}
			catch (Exception ex)
			{
				rxError();
				showMessage(ex.Message);
			}
			if (startWait && !timer1.Enabled)
			{
				timer1.Enabled = true;
			}
		}

		/// <summary>
		/// [transaction id][protocol id 0][length][unit][pdu], for Modbus TCP and the gateway's UDP.
		/// </summary>
		static byte[] MbapFrame(byte[] data, ushort tid)
		{
			byte[] frame = new byte[data.Length + 6];
			frame[0] = (byte)(tid >> 8);
			frame[1] = (byte)(tid & 255);
			frame[4] = (byte)(data.Length >> 8);
			frame[5] = (byte)(data.Length & 255);
			data.CopyTo(frame, 6);
			return frame;
		}

		void ResendWriteData()
		{
			SendData(WriteData, true);
		}

		void ClearRevData()
		{
			revData = null;
			ReadData = null;
			MsgArray.Clear();
		}

		/// <summary>
		/// Takes data into ReadData once it is a whole reply with a good CRC and returns true; a
		/// part of a reply stays for more bytes. A register read of 128 registers (the licence
		/// code) carries the byte count 0 for 256.
		/// </summary>
		bool ModbusResp(byte[] data)
		{
			if ((data == null) || (data.Length < 5))
			{
				return false;
			}
			if (data.Length > MaxFrame)
			{
				return true;
			}
			int length = ReplyLength(data);
			if ((length > 0) && (data.Length < length))
			{
				return false;
			}
			if ((length > 0) && (data.Length > length))
			{
				return true;
			}
			if (utilityTool.ModCrc(data, 0, data.Length, 0xFFFF) != 0)
			{
				return false;
			}
			ReadData = data;
			return true;
		}

		/// <summary>
		/// The length a reply must have by its function code, or 0 when only the CRC can tell.
		/// </summary>
		static int ReplyLength(byte[] data)
		{
			byte fc = data[1];
			if ((fc & 0x80) != 0)
			{
				return 0;
			}
			switch (fc)
			{
				case 0x05:
				case 0x06:
				case 0x0F:
				case 0x10:
				case 0x33:
				case 0x37:
				case 0x38:
					return 8;
				case 0x01:
				case 0x02:
				case 0x03:
				case 0x04:
				case 0x2F:
				case 0x30:
					return ((data[2] == 0) ? 256 : data[2]) + 5;
				default:
					return 0;
			}
		}

		byte[] AddCRC(byte[] data)
		{
			byte[] tmpByte = new byte[data.Length + 2];
			ushort crc = utilityTool.ModCrc(data, 0, data.Length, 0xFFFF);
			data.CopyTo(tmpByte, 0);
			tmpByte[tmpByte.Length - 2] = (byte)(crc >> 8);
			tmpByte[tmpByte.Length - 1] = (byte)(crc & 0xFF);
			return tmpByte;
		}

		/// <summary>
		/// Joins two arrays; with one side null the other is returned as it is.
		/// </summary>
		public static byte[] combineByte(byte[] data1, byte[] data2)
		{
			if (data1 == null)
			{
				return data2;
			}
			if (data2 == null)
			{
				return data1;
			}
			byte[] tmpByte = new byte[data1.Length + data2.Length];
			data1.CopyTo(tmpByte, 0);
			data2.CopyTo(tmpByte, data1.Length);
			return tmpByte;
		}

		/// <summary>
		/// Marks a failed exchange in the status line, next to the "+" and "." of progress.
		/// </summary>
		void rxError()
		{
			if (tssLabel != null)
			{
				tssLabel.Text += "x";
			}
		}

		void showMessage(string message)
		{
			if (tssLabel != null)
			{
				tssLabel.Text = message;
			}
		}

		void showPlayPause(bool play)
		{
			tsbPlay.Visible = play;
			tsbPause.Visible = !play;
		}

		void SendReadSystemRegister()
		{
			WriteData = SystemRegister.ReadBlock(SlaveAddress);
			SendData(WriteData, true);
		}

		void ReadSystemRegister(byte[] data, int offset)
		{
			systemRegister.Read(data, offset);
		}

		/// <summary>
		/// Shows the system-register block: the DDC tab's values, the branches and the IO ports.
		/// </summary>
		void updateSystemRegister()
		{
			lblFirmware.Text = Firmware_Version;
			lblPS.Text = DDC_Status;
			lblPC.Text = Enum.IsDefined(typeof(eProgramChange), systemRegister.ProgramChange) ? IO_Utility.ProgramChangeString(systemRegister.ProgramChange) : ((int)systemRegister.ProgramChange).ToString();
			lblDDCVer.Text = systemRegister.DDC_Version.ToString();
			lblDDCLen.Text = systemRegister.DDC_Length.ToString();
			lblDDCModDateTime.Text = (systemRegister.DDC_Length == 0) ? "--" : DDC.DDC_DateTime.toDateTime(systemRegister.DDC_DateTime).ToString("yyyy/MM/dd HH:mm:ss");
			lblDDCRunIndex.Text = systemRegister.DDC_Run_Index.ToString();
			lblDDCTempBf.Text = systemRegister.DDC_TempBuffer.ToString();
			lblLocalTime.Text = systemRegister.LocalTime;
			lblSecurity.Text = systemRegister.DDC_Security.ToString();
			lblLicnesekey.Text = "0x" + systemRegister.ProductCode.ToString("X8");
			lblExpansion.Text = "0x" + systemRegister.Expansion.ToString("X4");
			updateBranchTree();
			updateIOTree();
		}

		/// <summary>
		/// trvBranch holds the groups "As float", "As Hex", "As U32" and "As S32", each with a
		/// node per branch: "id value".
		/// </summary>
		void updateBranchTree()
		{
			for (int g = 0; g < trvBranch.Nodes.Count; g++)
			{
				TreeNodeCollection nodes = trvBranch.Nodes[g].Nodes;
				for (int i = 0; (i < nodes.Count) && (i < SystemRegister.BranchCount); i++)
				{
					uint raw = systemRegister.getBranch(i);
					string value;
					switch (g)
					{
						case 0:
							value = BitConverter.ToSingle(BitConverter.GetBytes(raw), 0).ToString();
							break;
						case 1:
							value = "0x" + raw.ToString("X8");
							break;
						case 2:
							value = raw.ToString();
							break;
						default:
							value = ((int)raw).ToString();
							break;
					}
					nodes[i].Text = i.ToString() + " " + value;
				}
			}
		}

		/// <summary>
		/// One node per port, its Tag the port's IO_Type, with a node per channel:
		/// "channel(kind) value", where channel is 1-based and a port's channel n is the normal
		/// coil (digital) or register port*4+n-1. 2DOR has channels 3 and 4; 2PWM has the
		/// frequencies of PWM1 and PWM2 at 1 and 2 and their duties at 3 and 4.
		/// </summary>
		void updateIOTree()
		{
			for (int i = 0; (i < trvIO.Nodes.Count) && (i < SystemRegister.IO_PortCount); i++)
			{
				TreeNode port = trvIO.Nodes[i];
				IO_Type type = systemRegister.Port_Type(i);
				port.Tag = type;
				port.Text = "Port " + i.ToString() + " : " + type.ToString().Replace("gpio_port_", "");
				int first = (type == IO_Type.gpio_port_2DOR) ? 3 : 1;
				int count = ((type == IO_Type.gpio_port_None) || (type == IO_Type.gpio_port_SPI) || (type == IO_Type.gpio_port_Error)) ? 0 : ((first == 3) ? 2 : 4);
				while (port.Nodes.Count > count)
				{
					port.Nodes.RemoveAt(port.Nodes.Count - 1);
				}
				while (port.Nodes.Count < count)
				{
					port.Nodes.Add("");
				}
				for (int c = 0; c < count; c++)
				{
					int channel = first + c;
					int id = i * 4 + channel - 1;
					bool output = IO_Port.isOutput(type, c);
					string text;
					if (IO_Port.isDIO(type))
					{
						text = channel.ToString() + (output ? "(DO) " : "(DI) ") + (normalCoil.getCoil(id) ? "ON" : "OFF");
					}
					else if ((type == IO_Type.gpio_port_2PWM) && (channel < 3))
					{
						text = channel.ToString() + "(Hz) " + normalRegister.getRegister_U16(id).ToString();
					}
					else if (type == IO_Type.gpio_port_2PWM)
					{
						text = channel.ToString() + "(PWM) " + (normalRegister.getRegister_U16(id) * 100.0f / 65532.0f).ToString("f2") + "%";
					}
					else if (output)
					{
						text = channel.ToString() + "(AO) " + (normalRegister.getRegister_U16(id) * 100.0f / 65532.0f).ToString("f2") + "%";
					}
					else
					{
						text = channel.ToString() + "(AI) " + normalRegister.getRegister_U16(id).ToString();
					}
					port.Nodes[c].Text = text;
				}
			}
		}
	}
}

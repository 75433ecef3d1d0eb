// Stand-in for the controller device (the virtual DDC): a plain register and coil store laid out
// by the editor's register map (BralaNex.Comm.SystemRegister), answering Modbus requests. It runs
// no program: it keeps the downloaded image, a run index and a status, and reacts to the program
// changes. It checks no licence.
using System;
using BralaNex.Comm;
using BralaNex.IO;

namespace VirtualDDC
{
	public class Controller
	{
		const ushort FirmwareVersion = 100;
		const ushort TempBufferBytes = 1024;
		const int FirstRecord = 11;
		const int ErasePassword = 100000000;
		const int ImageHead = 7;
		const byte ILLEGAL_FUNCTION = 1;
		const byte ILLEGAL_DATA_ADDRESS = 2;
		const byte ILLEGAL_DATA_VALUE = 3;

		readonly object sync = new object();
		readonly ushort[] reg = new ushort[0x10000];
		readonly bool[] coil = new bool[0x10000];
		readonly Action<string> log;
		TimeSpan clockOffset = TimeSpan.Zero;
		int password;
		int ownerPassword;
		bool loaded;
		int translatorLength;

		public Controller(byte[] uniqueId, Action<string> log)
		{
			this.log = log;
			Set(SystemRegister.BlockAddress + SystemRegister.oFirmwareVersion, FirmwareVersion);
			Set(SystemRegister.BlockAddress + SystemRegister.oDDC_Start, SystemRegister.ProgramAddress);
			Set(SystemRegister.BlockAddress + SystemRegister.oDDC_Size, SystemRegister.ProgramSize);
			Set(SystemRegister.BlockAddress + SystemRegister.oTempBuffer, TempBufferBytes);
			Set(SystemRegister.BlockAddress + SystemRegister.oExpansion, (ushort)DDC32eFinder_VirtualDDC);
			IO_Type[] types = { IO_Type.gpio_port_4AI, IO_Type.gpio_port_4AO, IO_Type.gpio_port_4DI, IO_Type.gpio_port_4DO,
				IO_Type.gpio_port_2AI2AO, IO_Type.gpio_port_2DI2DO, IO_Type.gpio_port_2DOR, IO_Type.gpio_port_2PWM };
			for (int i = 0; i < SystemRegister.IO_PortCount; i++)
			{
				Set(SystemRegister.BlockAddress + SystemRegister.oIO_Type + i, (ushort)types[i]);
				// Every type but Error.
				Set(SystemRegister.BlockAddress + SystemRegister.oIO_CanBe + i, (ushort)((1 << (int)IO_Type.gpio_port_Error) - 1));
			}
			for (int i = 0; i < SystemRegister.UniqueIdBytes; i += 2)
			{
				Set(SystemRegister.UniqueIdAddress + i / 2, (ushort)((uniqueId[i] << 8) | uniqueId[i + 1]));
			}
			for (int i = 0; i < SystemRegister.GwStateCount; i++)
			{
				Set(SystemRegister.GwStateAddress + i, 6);
			}
			Unload();
		}

		static int DDC32eFinder_VirtualDDC
		{
			get { return BralaNex.UcpClient.DDC32eFinder.cExpansion_Function_VirtualDDC; }
		}

		void Set(int address, int value)
		{
			reg[address] = (ushort)value;
		}

		ushort Block(int offset)
		{
			return reg[SystemRegister.BlockAddress + offset];
		}

		void SetBlock(int offset, int value)
		{
			reg[SystemRegister.BlockAddress + offset] = (ushort)value;
		}

		public eProgramStatus Status
		{
			get { lock (sync) { return (eProgramStatus)Block(SystemRegister.oProgramStatus); } }
		}

		public int RunIndex
		{
			get { lock (sync) { return Block(SystemRegister.oRunIndex); } }
		}

		public DdcSecuriry Security
		{
			get
			{
				if (!loaded || (password == ownerPassword))
				{
					return DdcSecuriry.Unlocked;
				}
				return (password == ErasePassword) ? DdcSecuriry.WriteOnly : DdcSecuriry.Locked;
			}
		}

		/// <summary>
		/// Answers one request PDU ([fc][...]) for unit; the reply PDU, an exception being
		/// [fc|0x80][code].
		/// </summary>
		public byte[] Handle(byte unit, byte[] pdu)
		{
			lock (sync)
			{
				if (SystemRegister.GwStateAddress + unit - 1 < SystemRegister.GwStateAddress + SystemRegister.GwStateCount && unit > 0)
				{
					Set(SystemRegister.GwStateAddress + unit - 1, 0);
				}
				byte error = 0;
				byte[] reply = null;
				if (pdu.Length < 5)
				{
					error = ILLEGAL_DATA_VALUE;
				}
				else
				{
					int address = (pdu[1] << 8) | pdu[2];
					int value = (pdu[3] << 8) | pdu[4];
					switch (pdu[0])
					{
						case 0x01:
						case 0x02:
							reply = ReadCoils(pdu[0], address, value, out error);
							break;
						case 0x03:
						case 0x04:
							reply = ReadRegisters(pdu[0], address, value, out error);
							break;
						case 0x05:
							error = WriteCoil(address, value);
							break;
						case 0x06:
							error = WriteRegisters(address, new ushort[] { (ushort)value });
							break;
						case 0x0F:
							error = WriteCoils(pdu, address, value);
							break;
						case 0x10:
							error = WriteRegisters(pdu, address, value);
							break;
						default:
							error = ILLEGAL_FUNCTION;
							break;
					}
					if ((error == 0) && (reply == null))
					{
						reply = new byte[5];
						Array.Copy(pdu, reply, 5);
					}
				}
				if (error != 0)
				{
					return new byte[] { (byte)(pdu[0] | 0x80), error };
				}
				return reply;
			}
		}

		byte[] ReadCoils(byte fc, int address, int count, out byte error)
		{
			error = 0;
			// A count outside 1 to 2000 gives code 2 (illegal data address) here, where Modbus
			// answers a bad quantity with code 3 (illegal data value).
			if ((count < 1) || (count > 2000) || (address + count > 0x10000))
			{
				error = ILLEGAL_DATA_ADDRESS;
				return null;
			}
			byte[] reply = new byte[2 + (count + 7) / 8];
			reply[0] = fc;
			reply[1] = (byte)((count + 7) / 8);
			for (int i = 0; i < count; i++)
			{
				if (coil[address + i])
				{
					reply[2 + i / 8] |= (byte)(1 << (i % 8));
				}
			}
			return reply;
		}

		/// <summary>
		/// Up to 128 registers; the byte count of 256 goes out as 0.
		/// </summary>
		byte[] ReadRegisters(byte fc, int address, int count, out byte error)
		{
			error = 0;
			// Modbus limits a register read to 125 registers and answers a bad quantity with code
			// 3; this stub takes up to 128 and answers code 2.
			if ((count < 1) || (count > 128) || (address + count > 0x10000))
			{
				error = ILLEGAL_DATA_ADDRESS;
				return null;
			}
			UpdateBlock();
			byte[] reply = new byte[2 + count * 2];
			reply[0] = fc;
			reply[1] = (byte)(count * 2);
			for (int i = 0; i < count; i++)
			{
				reply[2 + i * 2] = (byte)(reg[address + i] >> 8);
				reply[3 + i * 2] = (byte)(reg[address + i] & 255);
			}
			return reply;
		}

		void UpdateBlock()
		{
			DateTime now = DateTime.Now + clockOffset;
			int[] time = { now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second };
			for (int i = 0; i < SystemRegister.LocalTimeCount; i++)
			{
				SetBlock(SystemRegister.oLocalTime + i, time[i]);
			}
			SetBlock(SystemRegister.oSecurity, (int)Security);
		}

		byte WriteCoil(int address, int value)
		{
			if ((value != 0xFF00) && (value != 0x0000))
			{
				return ILLEGAL_DATA_VALUE;
			}
			coil[address] = (value == 0xFF00);
			log("coil " + address + " = " + (coil[address] ? "ON" : "OFF"));
			return 0;
		}

		byte WriteCoils(byte[] pdu, int address, int count)
		{
			// This stub does not check the byte count in pdu[5] and sets no upper bound on count;
			// Modbus requires that byte to match the count, limits a write to 1968 coils and
			// answers a bad quantity with code 3, not 2.
			if ((count < 1) || (address + count > 0x10000) || (pdu.Length < 6 + (count + 7) / 8))
			{
				return ILLEGAL_DATA_ADDRESS;
			}
			for (int i = 0; i < count; i++)
			{
				coil[address + i] = (pdu[6 + i / 8] & (1 << (i % 8))) != 0;
			}
			return 0;
		}

		byte WriteRegisters(byte[] pdu, int address, int count)
		{
			int bytes = (pdu.Length > 5) ? ((pdu[5] == 0) ? 256 : pdu[5]) : 0;
			// Modbus limits a multiple-register write to 123 registers; this stub takes up to 128.
			if ((count < 1) || (count > 128) || (bytes != count * 2) || (pdu.Length < 6 + bytes))
			{
				return ILLEGAL_DATA_VALUE;
			}
			ushort[] values = new ushort[count];
			for (int i = 0; i < count; i++)
			{
				values[i] = (ushort)((pdu[6 + i * 2] << 8) | pdu[7 + i * 2]);
			}
			return WriteRegisters(address, values);
		}

		/// <summary>
		/// Stores the values; writes that reach the control registers act on the program.
		/// </summary>
		byte WriteRegisters(int address, ushort[] values)
		{
			int end = address + values.Length;
			if (end > 0x10000)
			{
				return ILLEGAL_DATA_ADDRESS;
			}
			if ((address < SystemRegister.UniqueIdAddress + SystemRegister.UniqueIdRegisters) && (end > SystemRegister.UniqueIdAddress))
			{
				return ILLEGAL_DATA_ADDRESS;
			}
			if ((address <= SystemRegister.CommandAddress) && (end > SystemRegister.CommandAddress))
			{
				byte refused = Command(values[SystemRegister.CommandAddress - address]);
				if (refused != 0)
				{
					return refused;
				}
			}
			if ((address <= SystemRegister.FirmwareLengthAddress) && (end > SystemRegister.FirmwareLengthAddress))
			{
				log("firmware load refused: the virtual DDC has no loader");
				return ILLEGAL_DATA_ADDRESS;
			}
			if ((address <= SystemRegister.TranslatorCommandAddress) && (end > SystemRegister.TranslatorCommandAddress))
			{
				byte refused = Translator(values[SystemRegister.TranslatorCommandAddress - address]);
				if (refused != 0)
				{
					return refused;
				}
			}
			if ((address <= SystemRegister.PasswordAddress + 1) && (end > SystemRegister.PasswordAddress + 1))
			{
				int high = (address <= SystemRegister.PasswordAddress) ? values[SystemRegister.PasswordAddress - address] : (password >> 16);
				password = (high << 16) | values[SystemRegister.PasswordAddress + 1 - address];
			}
			ushort runIndex = Block(SystemRegister.oRunIndex);
			if ((address <= SystemRegister.RunIndexAddress) && (end > SystemRegister.RunIndexAddress))
			{
				runIndex = values[SystemRegister.RunIndexAddress - address];
			}
			if ((address <= SystemRegister.ProgramChangeAddress) && (end > SystemRegister.ProgramChangeAddress))
			{
				byte refused = ProgramChange((eProgramChange)values[SystemRegister.ProgramChangeAddress - address], runIndex);
				if (refused != 0)
				{
					return refused;
				}
			}
			else if (runIndex != Block(SystemRegister.oRunIndex))
			{
				SetBlock(SystemRegister.oRunIndex, runIndex);
				log("run index " + runIndex);
			}
			int timeAddress = SystemRegister.BlockAddress + SystemRegister.oLocalTime;
			for (int i = 0; i < values.Length; i++)
			{
				if ((address + i < SystemRegister.PasswordAddress) || (address + i > SystemRegister.ProgramChangeAddress))
				{
					reg[address + i] = values[i];
				}
			}
			if ((address <= timeAddress) && (end >= timeAddress + SystemRegister.LocalTimeCount))
			{
				SetClock();
			}
			if ((address >= SystemRegister.TranslatorAddress) && (address < SystemRegister.TranslatorAddress + SystemRegister.TranslatorSize / 2))
			{
				translatorLength = Math.Max(translatorLength, (end - SystemRegister.TranslatorAddress) * 2);
				Set(SystemRegister.TranslatorLengthAddress, translatorLength);
			}
			if ((address < SystemRegister.BlockAddress + SystemRegister.oIO_Type + SystemRegister.IO_PortCount) && (end > SystemRegister.BlockAddress + SystemRegister.oIO_Type))
			{
				log("IO types written");
			}
			return 0;
		}

		void SetClock()
		{
			int t = SystemRegister.BlockAddress + SystemRegister.oLocalTime;
			try
			{
				DateTime set = new DateTime(reg[t], reg[t + 1], reg[t + 2], reg[t + 3], reg[t + 4], reg[t + 5]);
				clockOffset = set - DateTime.Now;
				log("clock set to " + set.ToString("yyyy/MM/dd HH:mm:ss"));
			}
			catch (ArgumentException)
			{
				log("clock write ignored: not a date");
			}
		}

		byte Command(ushort command)
		{
			if (command == 0x6601)
			{
				log("reset");
				if (loaded)
				{
					SetStatus(eProgramStatus.cDDC_PS_Run, FirstRecord);
				}
				return 0;
			}
			log("command 0x" + command.ToString("X4") + " refused");
			return ILLEGAL_DATA_VALUE;
		}

		byte Translator(ushort command)
		{
			if (command == SystemRegister.TranslatorErase)
			{
				Array.Clear(reg, SystemRegister.TranslatorAddress, SystemRegister.TranslatorSize / 2);
				translatorLength = 0;
				Set(SystemRegister.TranslatorLengthAddress, 0);
				log("translator erased");
				return 0;
			}
			if (command == SystemRegister.TranslatorCheck)
			{
				log("translator loaded, " + translatorLength + " bytes");
				return 0;
			}
			return ILLEGAL_DATA_VALUE;
		}

		/// <summary>
		/// Unload needs the right password or the erase password; every other change the right
		/// one. With no program every password is right.
		/// </summary>
		byte ProgramChange(eProgramChange change, ushort index)
		{
			DdcSecuriry security = Security;
			if ((security != DdcSecuriry.Unlocked) && !((change == eProgramChange.cDDC_PC_Unload) && (security == DdcSecuriry.WriteOnly)))
			{
				log(change.ToString().Replace("cDDC_PC_", "") + " refused: password");
				return ILLEGAL_DATA_VALUE;
			}
			SetBlock(SystemRegister.oProgramChange, (int)change);
			switch (change)
			{
				case eProgramChange.cDDC_PC_Unload:
					Unload();
					break;
				case eProgramChange.cDDC_PC_Load:
					Load();
					break;
				case eProgramChange.cDDC_PC_Run:
					if (loaded)
					{
						SetStatus(eProgramStatus.cDDC_PS_Run, Block(SystemRegister.oRunIndex));
					}
					break;
				case eProgramChange.cDDC_PC_Restart:
					if (loaded)
					{
						SetStatus(eProgramStatus.cDDC_PS_Run, FirstRecord);
					}
					break;
				case eProgramChange.cDDC_PC_Pause:
					if (loaded)
					{
						SetStatus(eProgramStatus.cDDC_PS_Pause, Block(SystemRegister.oRunIndex));
					}
					break;
				case eProgramChange.cDDC_PC_Step:
					if (loaded)
					{
						SetStatus(eProgramStatus.cDDC_PS_Pause, NextRecord(Block(SystemRegister.oRunIndex)));
					}
					break;
				case eProgramChange.cDDC_PC_Break:
					// Nothing runs here, so running to the break stops at it at once.
					if (loaded)
					{
						SetStatus(eProgramStatus.cDDC_PS_Pause, index);
					}
					break;
			}
			log("program change " + change.ToString().Replace("cDDC_PC_", "") + ": " + Status.ToString().Replace("cDDC_PS_", "") + ", run index " + RunIndex);
			return 0;
		}

		void SetStatus(eProgramStatus status, int runIndex)
		{
			SetBlock(SystemRegister.oProgramStatus, (int)status);
			SetBlock(SystemRegister.oRunIndex, runIndex);
		}

		byte ImageByte(int index)
		{
			ushort w = reg[SystemRegister.ProgramAddress + index / 2];
			return (byte)(((index & 1) == 0) ? (w >> 8) : (w & 255));
		}

		/// <summary>
		/// The record after the one at index (a record ends with its FF byte); past the code the
		/// first record again.
		/// </summary>
		int NextRecord(int index)
		{
			int length = Block(SystemRegister.oDDC_Length);
			if ((index < FirstRecord) || (index >= length - 4))
			{
				return FirstRecord;
			}
			int i = index;
			while ((i < length - 4) && (ImageByte(i) != 0xFF))
			{
				i++;
			}
			i++;
			return (i < length - 4) && (ImageByte(i) != 0xFF) ? i : FirstRecord;
		}

		void Unload()
		{
			Array.Clear(reg, SystemRegister.ProgramAddress, SystemRegister.ProgramSize / 2);
			loaded = false;
			ownerPassword = 0;
			SetBlock(SystemRegister.oDDC_Version, 0);
			SetBlock(SystemRegister.oDDC_Length, 0);
			SetBlock(SystemRegister.oDDC_DateTime, 0);
			SetBlock(SystemRegister.oDDC_DateTime + 1, 0);
			SetStatus(eProgramStatus.cDDC_PS_Idle, 0xFFFF);
		}

		/// <summary>
		/// Takes the image in the program area: [version][length 2][date 4][code][comments][FF][FF]
		/// [CRC], the CRC over all of it giving 0. The password in force becomes the program's.
		/// </summary>
		void Load()
		{
			int length = (ImageByte(1) << 8) | ImageByte(2);
			byte version = ImageByte(0);
			if ((version < 1) || (version > 3) || (length < ImageHead + 4 + 4) || (length > SystemRegister.ProgramSize) || (Crc(length) != 0))
			{
				loaded = false;
				SetStatus(eProgramStatus.cDDC_PS_Err_Code, 0xFFFF);
				log("load: no valid image");
				return;
			}
			loaded = true;
			ownerPassword = password;
			SetBlock(SystemRegister.oDDC_Version, version);
			SetBlock(SystemRegister.oDDC_Length, length);
			SetBlock(SystemRegister.oDDC_DateTime, (ImageByte(3) << 8) | ImageByte(4));
			SetBlock(SystemRegister.oDDC_DateTime + 1, (ImageByte(5) << 8) | ImageByte(6));
			SetStatus(eProgramStatus.cDDC_PS_Run, FirstRecord);
			log("load: image of " + length + " bytes");
		}

		ushort Crc(int length)
		{
			ushort crc = 0xFFFF;
			for (int i = 0; i < length; i++)
			{
				crc ^= ImageByte(i);
				for (int j = 0; j < 8; j++)
				{
					crc = ((crc & 1) != 0) ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
				}
			}
			return crc;
		}
	}
}

using System;
using BralaNex.IO;

namespace BralaNex.Comm
{
	/// <summary>
	/// The controller's register map, the one place every address, layout and function code of
	/// the link is defined, and the decoded system-register block.
	///
	/// Every builder returns [unit][fc][...] without a CRC, like NormalRegister. Registers are
	/// 16-bit and big-endian; a 32-bit value has its high word at the lower address.
	///
	/// Holding registers (FC03 read, FC06 write one, FC10 write many):
	///   0x0000-0x1FFF  operands by their id: normal registers R0.. (IO values at port*4+channel-1;
	///                  the parameter window reads 64 from a start, NormalRegister) and, from
	///                  DDC_Const.SlaveCoilRegId, the slave operands UuRr
	///   0x6000-0x7FFF  program area, 16 KB (DDC_Start_Address, DDC_Size); the image is moved in
	///                  blocks of DDC_Const.DDC_Comm_Buffer_Nb bytes, block n at
	///                  ProgramAddress + n*DDC_Comm_Buffer_Nb/2
	///   0x3000-0x307F  licence code, 256 bytes (128 registers; the byte count 0 stands for 256)
	///   0x3100-0x3147  NTC table (NTC_Size bytes): 24 points, each 3 registers
	///                  [temperature S16 in 0.1 C][resistance U32 in ohm]
	///   0x3200-0x321F  RF (RF_Size bytes): 16 device ids, U32 each
	///   0x3300-0x330F  BACnet (BACnet_Size bytes): [device instance U32][UDP port U16]
	///                  [network number U16][name, 16 ASCII bytes, NUL-padded][4 reserved bytes]
	///   0x3400         translator command (write 1 = erase, 2 = check and load the table)
	///   0x3401         translator length in BYTES (read), counted from the erase to the end of
	///                  the highest byte written
	///   0x3500-0x353F  gateway state: one word per slave address 1..64 (see IO.gwstate)
	///   0x4000-0x5FFF  translator table, 16 KB, the table's bytes as given to WriteTranslator, in
	///                  blocks of 128 bytes (64 registers); an odd end is padded with 0, so keep
	///                  the table's length even
	///   0xF000-0xF03F  system-register block (read as one 64-register block):
	///                  +0 firmware version (major*100+minor)  +1 program status (eProgramStatus)
	///                  +2 program change (eProgramChange)     +3 security (DdcSecuriry)
	///                  +4 image version  +5 image length  +6,+7 image date (U32)  +8 run index
	///                  +9 program area address  +10 program area size  +11 temporary buffer
	///                  +12..+17 local time: year, month, day, hour, minute, second (writable)
	///                  +18 test mode value  +19,+20 product code (U32)  +21 expansion function
	///                  +24..+31 IO type of ports 0..7 (IO_Type, writable)
	///                  +32..+39 IO types each port can be (bit n = IO_Type n)
	///                  +40..+55 branches B0..B7 (32 bits each)
	///   0xF040,0xF041  password (U32, write)      0xF042 run index (write)
	///   0xF043         program change (write; FC10 at 0xF040 writes password, run index and
	///                  program change at once)
	///   0xF044         command (0x6601 reset into the loader, 0xAA82 unlock the loader)
	///   0xF045         loader comm type (index into CommControl.CommTypes)
	///   0xF046,0xF047  firmware length (U32, write ends an upgrade: load the firmware)
	///   0xF050-0xF058  unique id (12 bytes), 2 reserved bytes, licence key (4 bytes, little-endian)
	/// Coils (FC01 read, FC05 write 0xFF00/0x0000): 0x0000-0x1FFF, operands by their id as above.
	/// Loader (unit 0xFF): firmware block n (128 bytes, the last one padded with 0xFF) is an FC10
	/// write of 64 registers at register n.
	/// </summary>
	public class SystemRegister
	{
		public const byte FC_ReadCoils = 0x01;
		public const byte FC_ReadRegisters = 0x03;
		public const byte FC_WriteRegister = 0x06;
		public const byte FC_WriteRegisters = 0x10;

		public const int NormalRegisterAddress = 0x0000;
		public const int NormalCoilAddress = 0x0000;

		public const int ProgramAddress = 0x6000;
		public const int ProgramSize = 0x4000;
		public const int LicenseCodeAddress = 0x3000;
		public const int LicenseCodeBytes = 256;
		public const int NTC_Address = 0x3100;
		public const int NTC_Points = 24;
		public const int NTC_Registers = NTC_Points * 3;
		public const int NTC_Size = NTC_Registers * 2;
		public const int RF_Address = 0x3200;
		public const int RF_Devices = 16;
		public const int RF_Registers = RF_Devices * 2;
		public const int RF_Size = RF_Registers * 2;
		public const int BACnet_Address = 0x3300;
		public const int BACnet_Registers = 16;
		public const int BACnet_Size = BACnet_Registers * 2;
		public const int BACnet_NameBytes = 16;
		public const int TranslatorCommandAddress = 0x3400;
		public const int TranslatorLengthAddress = 0x3401;
		public const ushort TranslatorErase = 1;
		public const ushort TranslatorCheck = 2;
		public const int GwStateAddress = 0x3500;
		public const int GwStateCount = 64;
		public const int TranslatorAddress = 0x4000;
		public const int TranslatorSize = 0x4000;
		public const int TranslatorBlockBytes = 128;

		public const int BlockAddress = 0xF000;
		public const int BlockCount = 64;
		public const int oFirmwareVersion = 0;
		public const int oProgramStatus = 1;
		public const int oProgramChange = 2;
		public const int oSecurity = 3;
		public const int oDDC_Version = 4;
		public const int oDDC_Length = 5;
		public const int oDDC_DateTime = 6;
		public const int oRunIndex = 8;
		public const int oDDC_Start = 9;
		public const int oDDC_Size = 10;
		public const int oTempBuffer = 11;
		public const int oLocalTime = 12;
		public const int LocalTimeCount = 6;
		public const int oTestMode = 18;
		public const int oProductCode = 19;
		public const int oExpansion = 21;
		public const int oIO_Type = 24;
		public const int oIO_CanBe = 32;
		public const int IO_PortCount = 8;
		public const int oBranch = 40;
		public const int BranchCount = 8;

		public const int PasswordAddress = 0xF040;
		public const int RunIndexAddress = 0xF042;
		public const int ProgramChangeAddress = 0xF043;
		public const int CommandAddress = 0xF044;
		public const int CommTypeAddress = 0xF045;
		public const int FirmwareLengthAddress = 0xF046;
		public const int UniqueIdAddress = 0xF050;
		public const int UniqueIdBytes = 12;
		public const int UniqueIdRegisters = 9;
		public const int FirmwareBlockBytes = 128;

		ushort[] Register = new ushort[BlockCount];
		bool error = true;
		bool ready = false;

		public SystemRegister(byte[] data, int offset)
		{
			Read(data, offset);
		}

		/// <summary>
		/// Takes a FC03 reply of the whole block, offset at its byte count, with the 2 CRC bytes
		/// after the data, as NormalRegister.Read does. (null, -1) empties the values.
		/// </summary>
		public void Read(byte[] data, int offset)
		{
			if ((data == null) || (offset < 0) || (data.Length <= offset))
			{
				Register = new ushort[BlockCount];
				error = true;
				ready = false;
				return;
			}
			if ((data.Length != (data[offset] + offset + 3)) || (data[offset] != BlockCount * 2))
			{
				error = true;
				return;
			}
			offset++;
			for (int i = 0; i < BlockCount; i++)
			{
				Register[i] = (ushort)((data[offset + i * 2] << 8) | data[offset + 1 + i * 2]);
			}
			error = false;
			ready = true;
		}

		public bool Error
		{
			get { return error; }
		}

		/// <summary>
		/// True once a block has been read, until the values are emptied.
		/// </summary>
		public bool Ready
		{
			get { return ready; }
		}

		public int Firmware_Version
		{
			get { return Register[oFirmwareVersion]; }
		}

		public eProgramStatus ProgramStatus
		{
			get { return (eProgramStatus)Register[oProgramStatus]; }
		}

		public eProgramChange ProgramChange
		{
			get { return (eProgramChange)Register[oProgramChange]; }
		}

		public DdcSecuriry DDC_Security
		{
			get { return (Register[oSecurity] <= (ushort)DdcSecuriry.Error) ? (DdcSecuriry)Register[oSecurity] : DdcSecuriry.Error; }
		}

		public int DDC_Version
		{
			get { return Register[oDDC_Version]; }
		}

		public int DDC_Length
		{
			get { return Register[oDDC_Length]; }
		}

		/// <summary>
		/// Seconds since 2012-01-01 (DDC_DateTime), as stored in the image header.
		/// </summary>
		public uint DDC_DateTime
		{
			get { return U32(oDDC_DateTime); }
		}

		public int DDC_Run_Index
		{
			get { return Register[oRunIndex]; }
		}

		public int DDC_Start_Address
		{
			get { return Register[oDDC_Start]; }
		}

		public int DDC_Size
		{
			get { return Register[oDDC_Size]; }
		}

		public int DDC_TempBuffer
		{
			get { return Register[oTempBuffer]; }
		}

		public string LocalTime
		{
			get
			{
				if (!ready)
				{
					return "";
				}
				return Register[oLocalTime].ToString("0000") + "/" + Register[oLocalTime + 1].ToString("00") + "/" + Register[oLocalTime + 2].ToString("00") + " " +
					Register[oLocalTime + 3].ToString("00") + ":" + Register[oLocalTime + 4].ToString("00") + ":" + Register[oLocalTime + 5].ToString("00");
			}
		}

		public int TestModeValue
		{
			get { return Register[oTestMode]; }
		}

		public uint ProductCode
		{
			get { return U32(oProductCode); }
		}

		public ushort Expansion
		{
			get { return Register[oExpansion]; }
		}

		public IO_Type Port_Type(int port)
		{
			if ((port < 0) || (port >= IO_PortCount) || (Register[oIO_Type + port] > (ushort)IO_Type.gpio_port_Error))
			{
				return IO_Type.gpio_port_Error;
			}
			return (IO_Type)Register[oIO_Type + port];
		}

		/// <summary>
		/// A mask of the IO types the port can take: bit n set allows IO_Type n.
		/// </summary>
		public ushort Port_CanBe(int port)
		{
			if ((port < 0) || (port >= IO_PortCount))
			{
				return 0;
			}
			return Register[oIO_CanBe + port];
		}

		/// <summary>
		/// Branch B0..B7 as its raw 32 bits; 0 for another id.
		/// </summary>
		public uint getBranch(int id)
		{
			if ((id < 0) || (id >= BranchCount))
			{
				return 0;
			}
			return U32(oBranch + id * 2);
		}

		uint U32(int index)
		{
			return (uint)((Register[index] << 16) | Register[index + 1]);
		}

		static byte[] Read(byte unit, int address, int count)
		{
			return new byte[] { unit, FC_ReadRegisters, (byte)(address >> 8), (byte)(address & 255), (byte)(count >> 8), (byte)(count & 255) };
		}

		static byte[] Write(byte unit, int address, ushort value)
		{
			return new byte[] { unit, FC_WriteRegister, (byte)(address >> 8), (byte)(address & 255), (byte)(value >> 8), (byte)(value & 255) };
		}

		/// <summary>
		/// FC10 of data (padded with pad to whole registers); a byte count of 256 goes out as 0.
		/// </summary>
		static byte[] Write(byte unit, int address, byte[] data, int start, int length, byte pad)
		{
			int count = (length + 1) / 2;
			byte[] retVal = new byte[7 + count * 2];
			retVal[0] = unit;
			retVal[1] = FC_WriteRegisters;
			retVal[2] = (byte)(address >> 8);
			retVal[3] = (byte)(address & 255);
			retVal[4] = (byte)(count >> 8);
			retVal[5] = (byte)(count & 255);
			retVal[6] = (byte)(count * 2);
			for (int i = 0; i < count * 2; i++)
			{
				retVal[7 + i] = (i < length) ? data[start + i] : pad;
			}
			return retVal;
		}

		static byte[] Words(params int[] values)
		{
			byte[] retVal = new byte[values.Length * 2];
			for (int i = 0; i < values.Length; i++)
			{
				retVal[i * 2] = (byte)(values[i] >> 8);
				retVal[i * 2 + 1] = (byte)(values[i] & 255);
			}
			return retVal;
		}

		public static byte[] ReadBlock(byte unit)
		{
			return Read(unit, BlockAddress, BlockCount);
		}

		/// <summary>
		/// Block step of the image; null once the image is sent.
		/// </summary>
		public static byte[] WriteDDC(byte[] image, int step, byte unit, int fwVer)
		{
			int block = DDC.DDC_Const.DDC_Comm_Buffer_Nb;
			if ((image == null) || (step < 0) || (step * block >= image.Length))
			{
				return null;
			}
			return Write(unit, ProgramAddress + step * block / 2, image, step * block, Math.Min(block, image.Length - step * block), 0xFF);
		}

		/// <summary>
		/// Reads block step of an image of len bytes; null when the step lies past the image.
		/// </summary>
		public static byte[] ReadDDC(int len, int step, byte unit, int fwVer)
		{
			int block = DDC.DDC_Const.DDC_Comm_Buffer_Nb;
			if ((step < 0) || (step * block >= len))
			{
				return null;
			}
			return Read(unit, ProgramAddress + step * block / 2, (Math.Min(block, len - step * block) + 1) / 2);
		}

		public static byte[] SetProgramChange(eProgramChange change, byte unit)
		{
			return Write(unit, ProgramChangeAddress, (ushort)change);
		}

		/// <summary>
		/// Password, run (or break) index and program change in one write.
		/// </summary>
		public static byte[] SetProgramChange(int pw, ushort runIndex, eProgramChange change, byte unit)
		{
			byte[] data = Words(pw >> 16, pw & 0xFFFF, runIndex, (int)change);
			return Write(unit, PasswordAddress, data, 0, data.Length, 0);
		}

		public static byte[] WritePassword(int pw, byte unit)
		{
			byte[] data = Words(pw >> 16, pw & 0xFFFF);
			return Write(unit, PasswordAddress, data, 0, data.Length, 0);
		}

		public byte[] SetRunIndex(ushort index, byte unit)
		{
			return Write(unit, RunIndexAddress, index);
		}

		public static byte[] WriteCommand(byte unit, ushort command)
		{
			return Write(unit, CommandAddress, command);
		}

		public static byte[] ReadUniqueId(byte unit)
		{
			return Read(unit, UniqueIdAddress, UniqueIdRegisters);
		}

		public static byte[] ReadCommType(byte unit)
		{
			return Read(unit, CommTypeAddress, 1);
		}

		public byte[] WriteCommType(byte unit, byte index)
		{
			return Write(unit, CommTypeAddress, index);
		}

		/// <summary>
		/// Block step of the firmware code (128 bytes, the last padded with 0xFF); null once sent.
		/// </summary>
		public static byte[] WriteFirmware(byte[] code, int step, byte unit)
		{
			if ((code == null) || (step < 0) || (step * FirmwareBlockBytes >= code.Length))
			{
				return null;
			}
			return Write(unit, step, code, step * FirmwareBlockBytes, Math.Min(FirmwareBlockBytes, code.Length - step * FirmwareBlockBytes), 0xFF);
		}

		public static byte[] LoadFirmware(byte unit, int length)
		{
			byte[] data = Words(length >> 16, length & 0xFFFF);
			return Write(unit, FirmwareLengthAddress, data, 0, data.Length, 0);
		}

		/// <summary>
		/// Sets the controller clock to the PC's local time: year, month, day, hour, minute, second.
		/// </summary>
		public static byte[] WriteTime(byte unit)
		{
			DateTime time = DateTime.Now;
			byte[] data = Words(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
			return Write(unit, BlockAddress + oLocalTime, data, 0, data.Length, 0);
		}

		public static byte[] WriteIOPort(IO_Type[] types, byte unit)
		{
			int[] values = new int[Math.Min(types.Length, IO_PortCount)];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = (int)types[i];
			}
			byte[] data = Words(values);
			return Write(unit, BlockAddress + oIO_Type, data, 0, data.Length, 0);
		}

		public static byte[] ReadGwState(byte unit)
		{
			return Read(unit, GwStateAddress, GwStateCount);
		}

		/// <summary>
		/// The reply carries the 256 bytes from offset 3 (its byte count reads 0).
		/// </summary>
		public static byte[] ReadLicenseCode(byte unit)
		{
			return Read(unit, LicenseCodeAddress, LicenseCodeBytes / 2);
		}

		public static byte[] WriteLicenseCode(byte[] code, byte unit)
		{
			if ((code == null) || (code.Length != LicenseCodeBytes))
			{
				return null;
			}
			return Write(unit, LicenseCodeAddress, code, 0, code.Length, 0);
		}

		public byte[] GetNTC(byte unit)
		{
			return Read(unit, NTC_Address, NTC_Registers);
		}

		public byte[] SetNTC(byte[] data, byte unit)
		{
			return Write(unit, NTC_Address, data, 0, Math.Min(data.Length, NTC_Registers * 2), 0);
		}

		public byte[] GetRF(byte unit)
		{
			return Read(unit, RF_Address, RF_Registers);
		}

		public byte[] SetRF(byte[] data, byte unit)
		{
			return Write(unit, RF_Address, data, 0, Math.Min(data.Length, RF_Registers * 2), 0);
		}

		public byte[] GetBACnet(byte unit)
		{
			return Read(unit, BACnet_Address, BACnet_Registers);
		}

		public byte[] SetBACnet(byte[] data, byte unit)
		{
			return Write(unit, BACnet_Address, data, 0, Math.Min(data.Length, BACnet_Registers * 2), 0);
		}

		public byte[] EraseTranslator(byte unit)
		{
			return Write(unit, TranslatorCommandAddress, TranslatorErase);
		}

		public byte[] CheckTranslator(byte unit)
		{
			return Write(unit, TranslatorCommandAddress, TranslatorCheck);
		}

		public byte[] ReadTranslatorLength(byte unit)
		{
			return Read(unit, TranslatorLengthAddress, 1);
		}

		/// <summary>
		/// Reads block step of a table of len bytes; null when the step lies past the table.
		/// </summary>
		public byte[] ReadTranslator(ushort len, int step, byte unit)
		{
			if ((step < 0) || (step * TranslatorBlockBytes >= len))
			{
				return null;
			}
			return Read(unit, TranslatorAddress + step * TranslatorBlockBytes / 2, (Math.Min(TranslatorBlockBytes, len - step * TranslatorBlockBytes) + 1) / 2);
		}

		/// <summary>
		/// Block step of the table (an odd end padded with 0); null after the last block.
		/// </summary>
		public byte[] WriteTranslator(byte[] data, int step, byte unit)
		{
			if ((data == null) || (step < 0) || (step * TranslatorBlockBytes >= data.Length) || (data.Length > TranslatorSize))
			{
				return null;
			}
			return Write(unit, TranslatorAddress + step * TranslatorBlockBytes / 2, data, step * TranslatorBlockBytes, Math.Min(TranslatorBlockBytes, data.Length - step * TranslatorBlockBytes), 0);
		}
	}
}

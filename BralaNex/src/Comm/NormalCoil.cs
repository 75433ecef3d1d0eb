using System;

namespace BralaNex.Comm
{
	/// <summary>
	/// The coil counterpart of NormalRegister: a block of 64 coils read with function 1 from the
	/// coil start address, and the single-coil write (function 5, 0xFF00 for ON, 0x0000 for OFF).
	/// Like NormalRegister, (null,-1) gives an empty block with Error set.
	/// </summary>
	public class NormalCoil
	{
		const int NorCoilNb = 64;

		bool[] Coil = new bool[NorCoilNb];
		bool error = false;
		public bool Error
		{
			get { return error; }
		}

		/// <summary>
		/// Function 1 read of the fixed 64-coil block, address and count high byte first, no CRC.
		/// The reply carries (64 + 7) / 8 = 8 data bytes.
		/// </summary>
		public byte[] ReadNormalCoil(byte slaveAddress, int startAddr)
		{
			byte[] retVal = new byte[]
			{
				slaveAddress,
				SystemRegister.FC_ReadCoils,
				(byte)(startAddr >> 8),
				(byte)(startAddr & 255),
				0x00,
				NorCoilNb
			};
			return retVal;
		}

		public byte[] WriteNormalCoil(byte slaveAddress, int id, bool value)
		{
			byte[] retVal = new byte[]
			{
				slaveAddress,
				0x05,
				(byte)(id >> 8),
				(byte)(id & 255),
				(byte)(value ? 0xFF : 0x00),
				0x00
			};
			return retVal;
		}

		public NormalCoil(byte[] data, int offset)
		{
			Read(data, offset);
		}

		/// <summary>
		/// The byte at offset is the reply's byte count and the frame must end two bytes (the CRC)
		/// after the data, as in NormalRegister.Read. Only a full block of 8 bytes is accepted; any
		/// other reply sets Error and keeps the coils as they were. Bits come least significant
		/// first: coil 0 is bit 0 of the first data byte.
		/// </summary>
		public void Read(byte[] data, int offset)
		{
			if ((data == null) || (offset < 0) || (data.Length <= offset))
			{
				error = true;
				return;
			}
			if (data.Length != (data[offset] + offset + 3))
			{
				error = true;
				return;
			}
			if (data[offset] != (NorCoilNb + 7) / 8)
			{
				error = true;
				return;
			}
			offset++;
			for (int i = 0; i < NorCoilNb; i++)
			{
				Coil[i] = (data[offset + i / 8] & (1 << (i % 8))) != 0;
			}
			error = false;
		}

		/// <summary>
		/// Out-of-range ids return false.
		/// </summary>
		public bool getCoil(int id)
		{
			if ((id >= 0) && (id < NorCoilNb))
			{
				return Coil[id];
			}
			return false;
		}
	}
}

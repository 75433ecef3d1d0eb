using System;
using BralaNex.DDC;

namespace BralaNex.Comm
{
	/// <summary>
	/// The live value of one operand for the debug tooltip: a register (R12, R12.s, R12.d1, R12.F,
	/// U2R5 ...), a coil (C3, C3.h, C3.o, U2C5 ...) or a branch (B2, B2.U, B2.S, B2.F). Names are
	/// parsed with the compiler's own rules (DDC_Utility). Registers and coils are read from the
	/// controller with the request this class builds (Request) and the reply passed to Read;
	/// branches are taken from the system register block the polling loop keeps up to date.
	/// </summary>
	public class DebugReadCoilRegBranch
	{
		enum Kind
		{
			Register,
			Coil,
			Branch
		}

		SystemRegister systemRegister;
		string expression = "";
		bool error = true;
		Kind kind;
		int id;
		string suffix = "";
		string value = "Wait...";

		/// <summary>
		/// The system register block is the one the polling loop keeps reading into.
		/// </summary>
		public DebugReadCoilRegBranch(string Expression, SystemRegister Register)
		{
			systemRegister = Register;
			this.Expression = Expression;
		}

		/// <summary>
		/// Setting a new expression parses it; the value shows "Wait..." until the next read.
		/// Setting the same expression again keeps the last value.
		/// </summary>
		public string Expression
		{
			get { return expression; }
			set
			{
				string text = (value == null) ? "" : value.Trim();
				if (text == expression && !error)
				{
					return;
				}
				expression = text;
				this.value = "Wait...";
				error = !parse(text);
			}
		}

		/// <summary>
		/// True when the expression is not a register, coil or branch.
		/// </summary>
		public bool Error
		{
			get { return error; }
		}

		public string Value
		{
			get
			{
				if (error)
				{
					return "?";
				}
				if (kind == Kind.Branch)
				{
					return branchValue();
				}
				return value;
			}
		}

		bool parse(string text)
		{
			string name = text;
			suffix = "";
			int dot = text.IndexOf('.');
			if (dot >= 0)
			{
				name = text.Substring(0, dot);
				suffix = text.Substring(dot + 1);
			}
			if (DDC_Utility.isRegister(name) || DDC_Utility.isSlaveRegister(name))
			{
				kind = Kind.Register;
				id = DDC_Utility.isRegister(name) ? DDC_Utility.RegisterId(name) : DDC_Utility.SlaveRegisterId(name);
				return suffix == "" || suffix == "u" || suffix == "s" || suffix == "d1" || suffix == "d2" ||
					suffix == "U" || suffix == "S" || suffix == "F";
			}
			if (DDC_Utility.isCoil(name) || DDC_Utility.isSlaveCoil(name))
			{
				kind = Kind.Coil;
				id = DDC_Utility.isCoil(name) ? DDC_Utility.CoilsId(name) : DDC_Utility.SlaveCoilId(name);
				return suffix == "" || suffix == "h" || suffix == "o";
			}
			if (DDC_Utility.isBranch(name))
			{
				kind = Kind.Branch;
				id = DDC_Utility.BranchId(name);
				return suffix == "" || suffix == "U" || suffix == "S" || suffix == "F";
			}
			return false;
		}

		/// <summary>
		/// How many registers or coils the value spans: 2 registers for the 32-bit forms, 16 coils
		/// for ".h", 8 for ".o", otherwise 1.
		/// </summary>
		int quantity
		{
			get
			{
				if (kind == Kind.Register)
				{
					return (suffix == "U" || suffix == "S" || suffix == "F") ? 2 : 1;
				}
				if (suffix == "h")
				{
					return 16;
				}
				return (suffix == "o") ? 8 : 1;
			}
		}

		/// <summary>
		/// The read request without CRC ([unit][fc][addr hi][addr lo][0][qty]): function 3 for a
		/// register, 1 for a coil. Null when nothing needs reading (an error or a branch).
		/// </summary>
		public byte[] Request(byte slaveAddress)
		{
			if (error || kind == Kind.Branch)
			{
				return null;
			}
			return new byte[]
			{
				slaveAddress,
				(kind == Kind.Register) ? SystemRegister.FC_ReadRegisters : SystemRegister.FC_ReadCoils,
				(byte)(id >> 8),
				(byte)(id & 255),
				0x00,
				(byte)quantity
			};
		}

		/// <summary>
		/// Takes the reply to Request; offset is the position of its byte count. A reply of the
		/// wrong size is ignored and the last value kept.
		/// </summary>
		public void Read(byte[] data, int offset)
		{
			if (error || kind == Kind.Branch || data == null || offset < 0 || data.Length <= offset)
			{
				return;
			}
			int count = (kind == Kind.Register) ? quantity * 2 : (quantity + 7) / 8;
			if (data[offset] != count || data.Length < offset + 1 + count)
			{
				return;
			}
			offset++;
			if (kind == Kind.Coil)
			{
				uint bits = 0;
				for (int i = 0; i < count; i++)
				{
					bits |= (uint)data[offset + i] << (8 * i);
				}
				if (suffix == "h")
				{
					value = "0x" + bits.ToString("X4");
				}
				else if (suffix == "o")
				{
					value = "0x" + bits.ToString("X2");
				}
				else
				{
					value = ((bits & 1) != 0) ? "ON" : "OFF";
				}
				return;
			}
			ushort hi = (ushort)((data[offset] << 8) | data[offset + 1]);
			if (quantity == 1)
			{
				switch (suffix)
				{
					case "s":
						value = ((short)hi).ToString();
						break;
					case "d1":
						value = (((short)hi) / 10.0f).ToString("f1");
						break;
					case "d2":
						value = (((short)hi) / 100.0f).ToString("f2");
						break;
					default:
						value = hi.ToString();
						break;
				}
				return;
			}
			ushort lo = (ushort)((data[offset + 2] << 8) | data[offset + 3]);
			value = format32(((uint)hi << 16) | lo);
		}

		/// <summary>
		/// A 32-bit value, high word first, shown by the suffix: S signed, F float, otherwise
		/// unsigned.
		/// </summary>
		string format32(uint raw)
		{
			if (suffix == "S")
			{
				return ((int)raw).ToString();
			}
			if (suffix == "F")
			{
				return BitConverter.ToSingle(BitConverter.GetBytes(raw), 0).ToString();
			}
			return raw.ToString();
		}

		string branchValue()
		{
			if (systemRegister == null || systemRegister.Error || !systemRegister.Ready)
			{
				return "Wait...";
			}
			uint raw = systemRegister.getBranch(id);
			if (suffix == "")
			{
				return raw.ToString();
			}
			return format32(raw);
		}
	}
}

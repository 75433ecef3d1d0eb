using System.Drawing;
using Language;

namespace BralaNex.DDC
{
	/// <summary>
	/// Settings and tables shared by the compiler, the decoder and the link to the controller.
	/// </summary>
	public static class DDC_Const
	{
		/// <summary>
		/// The current mode; its name is also the name of the syntax definition the editor uses.
		/// </summary>
		public static DDC_Mode DDCHighlighting { get; set; } = DDC_Mode.DDC8;

		/// <summary>
		/// DDC32 and the virtual controller take slave operands (UuRr, UuCr); DDC8 does not.
		/// </summary>
		public static bool isDDC32Mode
		{
			get { return DDCHighlighting != DDC_Mode.DDC8; }
		}

		/// <summary>
		/// Coils and registers are numbered 0..CoilRegisterNb-1; slave ids start above them at
		/// SlaveCoilRegId, 64 per slave unit: SlaveCoilRegId + (unit-1)*64 + index.
		/// </summary>
		public const int CoilRegisterNb = 4096;
		public const int SlaveCoilRegId = 4096;

		/// <summary>
		/// Bytes of the program image sent or read per step.
		/// </summary>
		public const int DDC_Comm_Buffer_Nb = 128;

		/// <summary>
		/// Byte 0 of the program image.
		/// </summary>
		public const byte DDC_Ver = 3;

		/// <summary>
		/// The program's password is stored xor this value, so a program without one stores the
		/// value itself.
		/// </summary>
		public const uint passwordXor = 0xA5A5A5A5;

		/// <summary>
		/// Function code of return: outside DDC_FuncCode and not 0xFF, which ends the records.
		/// </summary>
		public const byte cReturn = 100;

		/// <summary>
		/// Word colours of the syntax definitions (SyntaxModes/*.syn), built the same way (known
		/// colours), since the compiler tells words apart by their colour.
		/// </summary>
		public static readonly Color ColorComment = Color.Green;
		public static readonly Color ColorDigits = Color.Red;
		public static readonly Color ColorFunction = Color.Blue;
		public static readonly Color ColorParameter = Color.Purple;

		/// <summary>
		/// One prototype of every function; users clone the one they need.
		/// </summary>
		public static readonly FunctionBaseClass[] FunctionList = new FunctionBaseClass[]
		{
			new Func_and(), new Func_or(), new Func_xor(), new Func_put(), new Func_gn(),
			new Func_ln(), new Func_ge(), new Func_le(), new Func_equ(), new Func_shiftr(),
			new Func_shiftl(), new Func_tobcd(), new Func_multistep(), new Func_wetbulb(), new Func_add(),
			new Func_sub(), new Func_multi(), new Func_div(), new Func_mod(), new Func_within(),
			new Func_switch(), new Func_ondelay(), new Func_offdelay(), new Func_oneshot(), new Func_minonoff(),
			new Func_pid(), new Func_linear(), new Func_min(), new Func_runtime(), new Func_curve(),
			new Func_week(), new Func_else(), new Func_endif(), new Func_register(), new Func_preset(),
			new Func_int(), new Func_record(), new Func_return()
		};

		/// <summary>
		/// True for the operands whose live value debug mode can show: C, R and B ids, and the
		/// slave operands in DDC32 mode.
		/// </summary>
		public static bool isCoilRegBranch(string txt)
		{
			return DDC_Utility.isCoil(txt) || DDC_Utility.isRegister(txt) || DDC_Utility.isBranch(txt)
				|| DDC_Utility.isSlaveCoil(txt) || DDC_Utility.isSlaveRegister(txt);
		}

		/// <summary>
		/// Help text for a function name or title, or for a C, R or B operand (the help of the pane
		/// that shows its value); null for any other word.
		/// </summary>
		public static string getToolTip(string txt)
		{
			for (int i = 0; i < FunctionList.Length; i++)
			{
				if (txt == FunctionList[i].Title || txt == FunctionList[i].Name)
				{
					FunctionBaseClass f = (FunctionBaseClass)FunctionList[i].Clone();
					return f.Show + "\n" + f.Description;
				}
			}
			if (DDC_Utility.isRegister(txt) || DDC_Utility.isSlaveRegister(txt))
				return txt + " : " + LangTools.GetString("hlpRegister");
			if (DDC_Utility.isCoil(txt) || DDC_Utility.isSlaveCoil(txt))
				return txt + " : " + LangTools.GetString("hlpCoil");
			if (DDC_Utility.isBranch(txt))
				return txt + " : " + LangTools.GetString("hlpBranch");
			return null;
		}
	}
}

namespace BralaNex.DDC.FunctionEnum
{
	/// <summary>
	/// Operand kinds. Each value is the head byte written for the operand (FunctionParameter.ToByte),
	/// laid out as FunctionParameter's byte constructor decodes it.
	/// </summary>
	public enum ParameterType : byte
	{
		cNorCoil = 0x00,
		cRevCoil = 0x40,
		cNorReg = 0x80,
		cRegisterU16 = 0xC0,
		cRegisterS16 = 0xC1,
		cRegisterD1 = 0xC2,
		cRegisterD2 = 0xC3,
		cRegisterS32 = 0xC4,
		cRegisterU32 = 0xC5,
		cRegisterFloat = 0xC6,
		cBranchDef = 0xD0,
		cBranchU32 = 0xD1,
		cBranchS32 = 0xD2,
		cBranchFloat = 0xD3,
		cCoilU16 = 0xD4,
		cCoilU8 = 0xD5,
		cCoil = 0xD6,
		cSystemParameter = 0xD7,
		cBranch = 0xE0,
		const_0 = 0xF0,
		const_1 = 0xF1,
		const_u8 = 0xF2,
		const_s8 = 0xF3,
		const_u16 = 0xF4,
		const_s16 = 0xF5,
		const_u32 = 0xF6,
		const_s32 = 0xF7,
		const_float = 0xF8,
		const_Null = 0xFE,
		const_End = 0xFF
	}

	/// <summary>
	/// Prefix of an operand: none, ! (Not), ~ (Reverse) or @ (Complement); stored in bits 6-7 of the
	/// index byte.
	/// </summary>
	public enum RevType
	{
		None = 0,
		Not = 1,
		Reverse = 2,
		Complement = 3
	}
}

namespace BralaNex.FunctionEnum
{
	/// <summary>
	/// How a register value is entered (InputRegister). It lives here so that FunctionEnum.ParaRegister
	/// resolves from BralaNex.Comm as well.
	/// </summary>
	public enum ParaRegister
	{
		cHd4RegU16,
		cHd4RegS16,
		cHd4RegD1,
		cHd4RegD2,
		cHd4RegS32,
		cHd4RegU32,
		cHd4RegFloat,
		AOHzMode,
		AOInputMode
	}
}

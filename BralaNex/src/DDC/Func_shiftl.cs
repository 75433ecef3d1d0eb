using System;
using Language;

namespace BralaNex.DDC
{
	/// <summary>
	/// Description de shiftl.
	/// </summary>
	public class Func_shiftl : FunctionBaseClass
	{
		/// <summary>
		/// Clone returns a fresh instance with no copied state.
		/// </summary>
		override
        public 	object Clone() { return new Func_shiftl(); }
	    /// <summary>
	    /// The output register must be numerical; an empty string means no suggestion.
	    /// </summary>
	    override
        public 	string ParameterSuggestion() { if (!isOutNumerical)  return sOutBeNumerical; else  return ""; }

		#region declaration
		/// <summary>
		/// The source name is "shiftl" while the help shows the "&lt;&lt;" operator.
		/// </summary>
		private const String name = "shiftl";
		private const String title = "<<";
		private const String show = "<<";

		/// <summary>
		/// The description is read from the language resources when the instance is built.
		/// </summary>
		private String description = LangTools.GetString("Func_shiftl");

		/// <summary>
		/// Exactly two operands are taken: the value and the shift count.
		/// </summary>
		private const int  maxFpNb = 2;  // maximum number of function parameter
		private const int  minFpNb = 2;  // minimum number of function parameter
        /// <summary>
        /// No temporary register is used, so this adds nothing to TempRegNb.
        /// </summary>
        private const int tempNb = 0;     // number of temporary register used

        /// <summary>
        /// Byte written into the controller code for left shift; right shift uses 11.
        /// </summary>
        private byte functionCode = (byte)DDC_FuncCode.cShiftL;   // function code
		#endregion

		#region constructor
		public Func_shiftl()
		{
		}
		#endregion

		#region DDC declared constant
		/// <summary>
		/// Function name
		/// </summary>
		override
        public 	String Name { get { return name; } }

		/// <summary>
		/// Function informal name
		/// </summary>
		override
        public 	String Title { get { return title; } }

		/// <summary>
		/// Function text as to be shown in the coder's help
		/// </summary>
		override
        public 	String Show { get { return show; } }

		/// <summary>
		/// Function's description as to be shown in the coder's help
		/// </summary>
		override
        public 	String Description { get { return description; } }
		
		/// <summary>
		/// maximum number of function parameter
		/// </summary>
		override
        public 	Int32  MaxFpNb { get { return maxFpNb; } }

		/// <summary>
		/// minimum number of function parameter
		/// </summary>
		override
        public 	Int32  MinFpNb { get { return minFpNb; } }

		/// <summary>
		/// code for the function
		/// </summary>
		override
        public 	Byte   FunctionCode { get { return functionCode; } }

		/// <summary>
		/// number of temporary register used
		/// </summary>
		override
        public 	Int32   TempNb { get { return tempNb; } }
		#endregion
	}
}

using System;
using Language;

namespace BralaNex.DDC
{
	/// <summary>
	/// Description de offdelay.
	/// </summary>
	public class Func_offdelay : FunctionBaseClass
	{
		#region Clone
		/// <summary>
		/// Clone returns a fresh instance with no copied state.
		/// </summary>
		override
        public 	object Clone() { return new Func_offdelay(); }
		#endregion

		#region declaration
		/// <summary>
		/// Name is the key the source text is matched on; title and show only feed the help.
		/// </summary>
		private const String name = "offdelay";
		private const String title = "offdelay";
		private const String show = "offdelay(,)";
		/// <summary>
		/// The description is read from the language resources when the instance is built.
		/// </summary>
		private String description = LangTools.GetString("Func_offdelay");

		/// <summary>
		/// Exactly two parameters are taken, matching the "offdelay(,)" help text.
		/// </summary>
		private const int  maxFpNb = 2;  // maximum number of function parameter
		private const int  minFpNb = 2;  // minimum number of function parameter
        /// <summary>
        /// Four temporary registers are added to TempRegNb for each line that uses this function.
        /// </summary>
        private const int tempNb = 4;     // number of temporary register used

        /// <summary>
        /// Byte written into the controller code for offdelay; it sits next to ondelay's 30.
        /// </summary>
        private byte functionCode = (byte)DDC_FuncCode.cOffdelay;   // function code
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
        public 	Int32  MaxFpNb{ get { return maxFpNb; } }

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

using System;
using Language;

namespace BralaNex.DDC
{
	/// <summary>
	/// Description de oneshot.
	/// </summary>
	public class Func_oneshot : FunctionBaseClass
	{
		#region Clone
		/// <summary>
		/// Clone returns a fresh instance with no copied state.
		/// </summary>
		override
        public 	object Clone() { return new Func_oneshot(); }
		#endregion

		#region declaration
		/// <summary>
		/// Name is the key the source text is matched on; title and show only feed the help.
		/// </summary>
		private const String name = "oneshot";
		private const String title = "oneshot";
		private const String show = "oneshot()";
		/// <summary>
		/// The description is read from the language resources when the instance is built.
		/// </summary>
		private String description = LangTools.GetString("Func_oneshot");

		/// <summary>
		/// Exactly one parameter is taken.
		/// </summary>
		private const int  maxFpNb = 1;  // maximum number of function parameter
		private const int  minFpNb = 1;  // minimum number of function parameter
        /// <summary>
        /// One temporary register is added to TempRegNb for each line that uses this function.
        /// </summary>
        private const int tempNb = 1;     // number of temporary register used

        /// <summary>
        /// Byte written into the controller code for oneshot.
        /// </summary>
        private byte functionCode = (byte)DDC_FuncCode.cOneshot;   // function code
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

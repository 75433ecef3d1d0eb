using System;
using Language;

namespace BralaNex.DDC
{
	/// <summary>
	/// Description de minonoff.
	/// </summary>
	 public class Func_minonoff : FunctionBaseClass
     {
		/// <summary>
		/// Clone returns a fresh instance; nothing is carried over from the original.
		/// </summary>
		override
        public 	object Clone() { return new Func_minonoff(); }

		#region declaration
		/// <summary>
		/// Name is the key the source text is matched on; title and show only feed the coder's
		/// help.
		/// </summary>
		private const String name = "minonoff";
		private const String title = "minonoff";
		private const String show = "minonoff(,)";
		
		/// <summary>
		/// The description comes from the language resources and is read once, when the instance is
		/// built.
		/// </summary>
		private String description = LangTools.GetString("Func_minonoff");


		/// <summary>
		/// The third parameter is optional, since two or three parameters are accepted.
		/// </summary>
		private const int  maxFpNb = 3;  // maximum number of function parameter
		private const int  minFpNb = 2;  // minimum number of function parameter
        /// <summary>
        /// Five temporary registers are added to DDC_Coder.TempRegNb for each line that uses this
        /// function.
        /// </summary>
        private const int tempNb = 5;     // number of temporary register used

        /// <summary>
        /// Byte written into the controller code for minonoff.
        /// </summary>
        private byte functionCode = (byte)DDC_FuncCode.cMinonoff;   // function code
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

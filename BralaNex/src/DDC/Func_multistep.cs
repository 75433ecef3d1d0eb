using System;
using Language;

namespace BralaNex.DDC
{
	/// <summary>
	/// Description de multistep.
	/// </summary>
	public class Func_multistep : FunctionBaseClass
	{
		#region Clone
		/// <summary>
		/// Clone returns a fresh instance with no copied state.
		/// </summary>
		override
        public 	object Clone() { return new Func_multistep(); }
	    override
        public 	string ParameterSuggestion() {
            // The numerical-output check runs first, so a range message is only shown once the
            // output type is right.
            if (!isOutNumerical)
                return sOutBeNumerical;
            // Parameter index 1, the step count, must lie between 1 and 100; the same bounds are
            // passed to the message so the user sees them.
            if (isParameterOutOfRange(1, 100, 1, false))
                return sOutOfRange("step", 100, 1);
            // An empty string means every check passed.
            return "";
        }
		#endregion

		#region declaration
		/// <summary>
		/// Name is the key the source text is matched on.
		/// </summary>
		private const String name = "multistep";
		private const String title = "multistep";
		private const String show = "multistep(,)";
		
		private String description = LangTools.GetString("Func_multistep");

		/// <summary>
		/// Two or three parameters are accepted, so the third is optional.
		/// </summary>
		private const int  maxFpNb = 3;  // maximum number of function parameter
		private const int  minFpNb = 2;  // minimum number of function parameter
        /// <summary>
        /// Five temporary registers are added to TempRegNb for each line that uses this function.
        /// </summary>
        private const int tempNb = 5;     // number of temporary register used

        /// <summary>
        /// Byte written into the controller code for multistep.
        /// </summary>
        private byte functionCode = (byte)DDC_FuncCode.cMultiStep;   // function code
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

using System;
using Language;

namespace BralaNex.DDC
{
	/// <summary>
	/// Description de pid.
	/// </summary>
	public class Func_pid : FunctionBaseClass
	{
		/// <summary>
		/// Clone returns a fresh instance with no copied state.
		/// </summary>
		override
        public 	object Clone() { return new Func_pid(); }
	    override
        public 	string ParameterSuggestion() {
            // The checks run in order and only the first failing one is reported.
            if (!isOutNumerical)
                return sOutBeNumerical;
            // Parameter indexes 2, 3, 4 and 6 are range checked; the other parameters are not
            // checked here.
            if (isParameterOutOfRange(2, 100000, 0, true))
                return sOutOfRange("kp", 100000, 0);
            // ki must lie between 0 and 100000, the bounds the message quotes.
            if (isParameterOutOfRange(3, 100000, 0, true))
                return sOutOfRange("ki", 100000, 0);
            // i_limit must lie between 0 and 50.
            if (isParameterOutOfRange(4, 50, 0, true))
                return sOutOfRange("i_limit", 50, 0);
            // base must lie between 0 and 100.
            if (isParameterOutOfRange(6, 100, 0, true))
                return sOutOfRange("base", 100, 0);
            // An empty string means every check passed.
            return "";
        }
		#region declaration
		/// <summary>
		/// Name is the key the source text is matched on.
		/// </summary>
		private const String name = "pid";
		private const String title = "pid";
		private const String show = "pid(,,)";

		private String description = LangTools.GetString("Func_pid");

		/// <summary>
		/// From three to seven parameters are accepted; the checks above assume index 6 can exist.
		/// </summary>
		private const int  maxFpNb = 7;  // maximum number of function parameter
		private const int  minFpNb = 3;  // minimum number of function parameter
        /// <summary>
        /// Eight temporary registers are added to TempRegNb for each line that uses pid, the most
        /// of any function here.
        /// </summary>
        private const int tempNb = 8;     // number of temporary register used

        /// <summary>
        /// Byte written into the controller code for pid.
        /// </summary>
        private byte functionCode = (byte)DDC_FuncCode.cPid;   // function code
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

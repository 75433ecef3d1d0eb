using System;
using Language;

namespace BralaNex.DDC
{
	/// <summary>
	/// Description de min.
	/// </summary>
	public class Func_min : FunctionBaseClass
	{
		/// <summary>
		/// Clone returns a fresh instance with no copied state, since every field is constant or
		/// reloaded from the language resources.
		/// </summary>
		override
        public 	object Clone() { return new Func_min(); }
	    /// <summary>
	    /// Only an output register that is numerical is accepted; otherwise the shared
	    /// sOutBeNumerical hint is returned, and an empty string means no suggestion.
	    /// </summary>
	    override
        public 	string ParameterSuggestion() { if (!isOutNumerical)  return sOutBeNumerical; else  return ""; }

		#region declaration
		/// <summary>
		/// Name is the key the source text is matched on; title and show only feed the coder's
		/// help.
		/// </summary>
		private const String name = "min";
		private const String title = "min";
		private const String show = "min(,)";
		/// <summary>
		/// The description is looked up in the language resources when the instance is built, so it
		/// follows the language active at that moment.
		/// </summary>
		private String description = LangTools.GetString("Func_min");

		/// <summary>
		/// Between two and ten parameters are accepted; the show text lists only the two-parameter
		/// form.
		/// </summary>
		private const int  maxFpNb = 10;  // maximum number of function parameter
		private const int  minFpNb =  2;  // minimum number of function parameter
        /// <summary>
        /// Zero here means this function adds nothing to DDC_Coder.TempRegNb.
        /// </summary>
        private const int tempNb = 0;     // number of temporary register used

        /// <summary>
        /// Byte written into the controller code for this function; it must match what the
        /// controller expects for min.
        /// </summary>
        private byte functionCode = (byte)DDC_FuncCode.cMin;   // function code
		#endregion

		#region constructor
		public Func_min()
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

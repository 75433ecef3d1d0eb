/*
 * Describes the register function: an output, exactly one input, the cRegister code, and one
 * temporary. It inherits the base ParameterSuggestion, which reports nothing. Text renders it as
 * "out = register(x)".
 */
using System.Text;
using Language;

namespace BralaNex.DDC
{
    public class Func_register : FunctionBaseClass
    {
        private const string name = "register";



        private string description = LangTools.GetString("Func_register");


        /// <summary>
        /// The clone carries no parameters or Line, so it must be initialised again before use.
        /// </summary>
        public override object Clone()
        {
            return new Func_register();
        }
        public override string Name
        {
            get
            {
                return name;
            }
        }
        private const string title = "register";


        public override string Title
        {
            get
            {
                return title;
            }
        }
        private const string show = "register()";


        public override string Show
        {
            get
            {
                return show;
            }
        }

        public override string Description
        {
            get
            {
                return description;
            }
        }
        private const int maxFpNb = 1;

        public override int MaxFpNb
        {
            get
            {
                return maxFpNb;
            }
        }
        private const int minFpNb = 1;

        public override int MinFpNb
        {
            get
            {
                return minFpNb;
            }
        }
        private byte functionCode = (byte)DDC_FuncCode.cRegister;

        public override byte FunctionCode
        {
            get
            {
                return functionCode;
            }
        }
        /// <summary>
        /// Register is the only function among these five that reports a nonzero temporary count.
        /// </summary>
        private const int tempNb = 1;


        public override int TempNb
        {
            get
            {
                return tempNb;
            }
        }
    }
}

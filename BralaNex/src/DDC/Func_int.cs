/*
 * Describes the int function: an output, exactly one input, no temporaries, and the cInt code
 * placed first in the compiled bytes. It does not override ParameterSuggestion, so it inherits the
 * base version that always returns "" and checks no parameter types. Since Title equals Name, Text
 * renders it as "out = int(x)".
 */
using System.Text;
using Language;

namespace BralaNex.DDC
{
    public class Func_int : FunctionBaseClass
    {
        private const string name = "int";



        private string description = LangTools.GetString("Func_int");


        /// <summary>
        /// The clone is a fresh object with no output, no inputs and Line -1, so the caller must
        /// call Init again before reading Text or Bytes.
        /// </summary>
        public override object Clone()
        {
            return new Func_int();
        }
        public override string Name
        {
            get
            {
                return name;
            }
        }
        private const string title = "int";


        public override string Title
        {
            get
            {
                return title;
            }
        }
        private const string show = "int()";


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
        /// <summary>
        /// Min and max are both 1, so exactly one input is expected.
        /// </summary>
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
        private byte functionCode = (byte)DDC_FuncCode.cInt;

        public override byte FunctionCode
        {
            get
            {
                return functionCode;
            }
        }
        private const int tempNb = 0;


        public override int TempNb
        {
            get
            {
                return tempNb;
            }
        }
    }
}

/*
 * Describes the preset function: an output, exactly two inputs, no temporaries, and the cPreset
 * code. Its Show string has no parentheses, but Show is only rendered when MinFpNb is 0. Because
 * the minimum here is 2, Text uses the call form "out = preset(a, b)".
 */
using System.Text;
using Language;

namespace BralaNex.DDC
{
    public class Func_preset : FunctionBaseClass
    {
        private const string name = "preset";



        private string description = LangTools.GetString("Func_preset");


        public override object Clone()
        {
            return new Func_preset();
        }
        /// <summary>
        /// Always returns "", so neither the output nor the inputs are type-checked, unlike curve
        /// and record.
        /// </summary>
        public override string ParameterSuggestion()
        {
            return "";
        }

        public override string Name
        {
            get
            {
                return name;
            }
        }
        private const string title = "preset";


        public override string Title
        {
            get
            {
                return title;
            }
        }
        private const string show = "preset";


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
        /// Bytes emits the function code, then the output (or 0xFE when none is bound), then both
        /// inputs, then the 0xFF terminator.
        /// </summary>
        private const int maxFpNb = 2;

        public override int MaxFpNb
        {
            get
            {
                return maxFpNb;
            }
        }
        private const int minFpNb = 2;

        public override int MinFpNb
        {
            get
            {
                return minFpNb;
            }
        }
        private byte functionCode = (byte)DDC_FuncCode.cPreset;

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

/*
 * Describes the curve function to the DDC editor and compiler. Its constants (name, title, display
 * template, function code, parameter limits) are what FunctionBaseClass reads when it renders Text
 * and encodes Bytes. It accepts seven to eleven inputs and needs no temporaries. Because Title
 * equals Name, Text renders it in call form, such as "out = curve(a, b, ...)".
 */
using System.Text;
using Language;

namespace BralaNex.DDC
{
    public class Func_curve : FunctionBaseClass
    {
        private const string name = "curve";
      


        private string description = LangTools.GetString("Func_curve");


        public override object Clone()
        {
            return new Func_curve();
        }

        /// <summary>
        /// 文本提示
        /// </summary>
        /// <returns>“(输出值必填数值型)”，如果没有返回“”</returns>
        public override string ParameterSuggestion()
        {
            // The checks run in order, and only the first failing one is reported. An output that
            // is not a register, branch or U16 coil gives sOutBeNumerical. Otherwise, a first
            // input that is none of those gives the sInRegOrBranch text.
            if (!isOutNumerical)
            {
                return sOutBeNumerical;
            }
            // canOutNumerical(0) returns true when no inputs are bound, so an empty input list
            // passes this check.
            if (!canOutNumerical(0))//不能输入常量型
            {
                return LangTools.GetString("sInRegOrBranch");
            }
            return "";
        }
        public override string Name
        {
            get
            {
                return name;
            }
        }
        private const string title = "curve";


        public override string Title
        {
            get
            {
                return title;
            }
        }
        private const string show = "curve(,,,,,,)";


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
        private const int maxFpNb = 11;

        public override int MaxFpNb
        {
            get
            {
                return maxFpNb;
            }
        }
        /// <summary>
        /// A nonzero minimum makes Text and Bytes take the full parameter path instead of emitting
        /// only Show or the two-byte stub.
        /// </summary>
        private const int minFpNb = 7;

        public override int MinFpNb
        {
            get
            {
                return minFpNb;
            }
        }
        /// <summary>
        /// This code becomes the first byte of the array that Bytes produces.
        /// </summary>
        private byte functionCode = (byte)DDC_FuncCode.cCurve;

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

/*
 * Describes the record function: an output and two to eleven inputs, no temporaries, and the
 * cRecord code. Text renders it in call form because Title equals Name.
 */
using System.Text;
using Language;

namespace BralaNex.DDC
{
    public class Func_record : FunctionBaseClass
    {
        private const string name = "record";



        private string description = LangTools.GetString("Func_record");


        public override object Clone()
        {
            return new Func_record();
        }

        /// <summary>
        /// 文本提示
        /// </summary>
        /// <returns>“(输出值必填数值型)”，如果没有返回“”</returns>
        public override string ParameterSuggestion()
        {
            // Only the output is checked here, and the output must be a register, branch or U16
            // coil. The inputs are not checked, unlike curve, which also requires its first input
            // to be one of those kinds.
            if (!isOutNumerical)
            {
                return sOutBeNumerical;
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
        private const string title = "record";


        public override string Title
        {
            get
            {
                return title;
            }
        }
        private const string show = "record(,,,,,,)";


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
        /// The lower bound is 2 where curve's is 7, so record accepts much shorter argument lists
        /// under the same upper limit of 11.
        /// </summary>
        private const int minFpNb = 2;

        public override int MinFpNb
        {
            get
            {
                return minFpNb;
            }
        }
        private byte functionCode = (byte)DDC_FuncCode.cRecord;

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

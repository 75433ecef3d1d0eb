/*
 * Declares the abstract contract of a DDC function object. It covers the display strings (Name,
 * Title, Show, Description), the editor Line, the allowed input-count range, the function code and
 * temporary count, and Text and Bytes for the rendered source and compiled form. FunctionBaseClass
 * implements it, and the Func_ classes override its constants.
 */
using Language;

namespace BralaNex.DDC
{
    public abstract class FuncionBase
    {
        public abstract string Name
        {
            get;
        }
        public abstract int Line
        {
            get;
            set;
        }
        /// <summary>
        /// The clone is returned as object, so callers must cast it back to the concrete function
        /// type.
        /// </summary>
        public abstract object Clone();

        public abstract string Title
        {
            get;
        }
        /// <summary>
        /// 文本提示
        /// </summary>
        /// <returns>“(输出值必填数值型)”，如果没有返回“”</returns>
        public abstract string ParameterSuggestion();
        public abstract string Description
        {
            get;
        }

        public abstract string Show
        {
            get;
        }
        /// <summary>
        /// 得到类对象生成的代码
        /// </summary>
        public abstract string Text
        {
            get;
        }
        public abstract int MaxFpNb
        {
            get;
        }
        public abstract int MinFpNb
        {
            get;
        }
        public abstract byte[] Bytes
        {
            get;
        }


        public abstract byte FunctionCode
        {
            get;
        }
        public abstract int TempNb
        {
            get;
        }
    }
}

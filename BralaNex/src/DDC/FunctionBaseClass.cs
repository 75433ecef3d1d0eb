using System;
using System.Collections.Generic;
using System.Text;
using Language;

namespace BralaNex.DDC
{
    public class FunctionBaseClass : FuncionBase
    {
        public override string Name
        {
            get
            {
                return "name";
            }
        }
        /// <summary>
        /// A value of -1 means not yet computed. Every read of Bytes overwrites it with the latest
        /// encoded length.
        /// </summary>
        private int codesize = -1;

        public int CodeSize
        {
            get
            {
                // Only the first read computes the size. Later reads return the cached value,
                // which stays unchanged after parameter changes until Bytes is read again.
                if (codesize < 0)
                {
                    getCodeSize();
                }
                return codesize;
            }
        }
        /// <summary>
        /// 求得二进制代码的总长度，如果规模大火嵌入式软件小，会浪费很负载的计算时间。
        /// 所以采用记录上次计算值，
        /// </summary>
        private void getCodeSize()
        {
            // Bytes is read only for its side effect of setting codesize, and the array is
            // discarded.
            byte[] bytes = this.Bytes;
        }
        private int line = -1;

        public override int Line
        {
            get
            {
                return line;
            }
            set
            {
                line = value;
            }
        }
        /// <summary>
        /// The base returns null. Each Func_ class shown overrides this to return a new instance of
        /// itself.
        /// </summary>
        public override object Clone()
        {

            return null;
        }


        private FunctionParameter fpOutput;
        private List<FunctionParameter> fpList;
        /// <summary>
        /// Both references are stored as given, so later edits to the caller's list appear in Text,
        /// Bytes and the helpers.
        /// </summary>
        public void Init(FunctionParameter fpOut, List<FunctionParameter> fpIns)
        {
            fpOutput = fpOut;
            fpList = fpIns;
        }


        public string sOutBeNumerical
        {
            get
            {
                return "(" + LangTools.GetString("sNoteForOutput") + ")";
            }
        }
        public string sNotBeVoid
        {
            get
            {
                return "(" + LangTools.GetString("sNotBeIgnored") + ")";
            }
        }

        public string sOutOfRange(string parameter, float max, float min)
        {
            // The limits print as max then min, for example "… : 100~0".
            return "( " + LangTools.GetString("sParameterOverRange", parameter) + " : " + max.ToString() + "~" + min.ToString() + " )";
        }
        /// <summary>
        /// Returns true when the parameter's range [MinValue, MaxValue] does not overlap [min,
        /// max]. With a parameter range of 5..20 and limits 0..10, neither 10&lt;5 nor 0&gt;20
        /// holds, so the result is false. With a range of 15..20, 10&lt;15 gives true. A missing
        /// index counts as out of range unless canBeNull is set.
        /// </summary>
        public bool isParameterOutOfRange(int ParameterId, float max, float min, bool canBeNull)
        {
            float pMax = 0;
            float pMin = 0;
            if (ParameterId < fpList.Count)
            {
                if (canBeNull && fpList[ParameterId].IsNull)
                {
                    return false;
                }
                pMax = fpList[ParameterId].MaxValue;
                pMin = fpList[ParameterId].MinValue;
                return max < pMin || min > pMax;
            }
            else
            {
                return !canBeNull;
            }
        }
        /// <summary>
        /// Returns true when value exceeds the parameter's MaxValue; for example, value 3 against
        /// MaxValue 2 gives true. A missing index leaves pMax at 0, so any positive value returns
        /// true.
        /// </summary>
        public bool isParameterLessThan(int ParameterId, float value)
        {
            float pMax = 0;
            if (ParameterId < fpList.Count)
            {
                pMax = fpList[ParameterId].MaxValue;
            }
            return value > pMax;
        }
        public int FpNb
        {
            get
            {
                return fpList.Count;
            }
        }
       
        public string sValueZero(string parameter)
        {
            return "( " + LangTools.GetString("sParameterCantBe0", parameter) + " )";
        }
        public string sValueZero(int i)
        {
            return "( " + LangTools.GetString("sParameterIdCantBe0", i.ToString()) + " )";
        }
        /// <summary>
        /// A missing parameter counts as zero. Only MaxValue is compared, so a range of -5..0 also
        /// counts as zero.
        /// </summary>
        public bool isValueZero(int ParameterId)
        {
            if (ParameterId >= fpList.Count)
            {
                return true;
            }
            else
            {
                return fpList[ParameterId].MaxValue == 0;
            }
        }
        public string sParameterBeNumerical(int i)
        {
            return "( " + LangTools.GetString("sParameterIdMustBeOutput", i.ToString()) + " )";
        }
        /// <summary>
        /// A missing index returns true, so an absent input never triggers the numeric warning.
        /// </summary>
        public bool canOutNumerical(int ParameterId)
        {
            if (ParameterId >= fpList.Count)
            {
                return true;
            }
            else
            {
                return fpList[ParameterId].isRegister || fpList[ParameterId].isBranch || fpList[ParameterId].isCoilU16;
            }
        }
        /// <summary>
        /// Dereferences fpOutput directly, so Init must have bound a non-null output before this is
        /// read.
        /// </summary>
        public bool isOutNumerical
        {
            get
            {
                return fpOutput.isRegister || fpOutput.isBranch || fpOutput.isCoilU16;
            }
        }
        /// <summary>
        /// 输入值是否为空，
        /// </summary>
        /// <returns></returns>
        public bool isParameterNull(int ParameterId)
        {
            // An index past the end of the list counts as null.
            if (ParameterId >= fpList.Count)
            {
                return true;
            }
            else
            {
                return fpList[ParameterId].IsNull;
            }
        }
        public bool isParameterReadonly(int ParameterId)
        {
            // An index past the end of the list counts as read-only.
            if (ParameterId >= fpList.Count)
            {
                return true;
            }
            else
            {
                return fpList[ParameterId].IsReadonly;
            }
        }
        public bool isOutReadonly
        {
            get
            {
                return fpOutput.IsReadonly;
            }
        }



        public override string Title
        {
            get
            {
                return "title";
            }
        }
        /// <summary>
        /// 文本提示
        /// </summary>
        /// <returns>“(输出值必填数值型)”，如果没有返回“”</returns>
        public override string ParameterSuggestion()
        {
            return "";
        }
        public override string Show
        {
            get
            {
                return "show";
            }
        }


        public override string Description
        {
            get
            {
                return "description";
            }
        }
        /// <summary>
        /// 得到类对象生成的代码
        /// </summary>
        public override string Text
        {
            get
            {
                // Functions that take no parameters render only their Show template.
                if (MinFpNb  == 0)
                {
                    return Show;
                }
                string text = "";
                if (fpOutput != null)
                {
                    // For if/elif the output text is a keyword, so it is followed by a space
                    // instead of " = ".
                    if (fpOutput.Text.Equals("if")|| fpOutput.Text.Equals("elif"))
                    {
                        text = fpOutput.Text + " ";
                    }
                    else
                    {
                        text = fpOutput.Text + " = ";
                    }

                }
                // When Title equals Name, the function renders in call form "name(a, b)".
                // Otherwise Title is placed between the operands as an infix operator, such as "a
                // + b".
                if (Title.Equals(Name))
                {
                    text = text + Title + "(";

                    if (fpList != null)
                    {
                        // The loop runs to the larger of Count and MinFpNb, but it appends only
                        // parameters that exist, so missing slots add nothing.
                        for (int i = 0; i < fpList.Count || i < MinFpNb; i++)
                        {
                            if (i < fpList.Count)
                            {
                                text += fpList[i].Text;
                            }
                            // A comma follows every input except the last. The second-to-last also
                            // omits it when the last input is const_End. For inputs [a, b, End]
                            // this yields "a, b" followed directly by the End text.
                            if (i < fpList.Count - 2 || (i == fpList.Count - 2 && !(fpList[i + 1].Type.Equals(FunctionEnum.ParameterType.const_End))))
                            {
                                text += ", ";
                            }
                        }
                    }
                    text += ")";
                }
                else
                {
                    if (fpList != null)
                    {
                        for (int i = 0; i < fpList.Count; i++)
                        {
                            text += fpList[i].Text;
                            // The same separator rule as call form applies here, with " Title "
                            // used in place of ", ".
                            if (i < fpList.Count - 2 || (i == fpList.Count - 2 && !(fpList[i + 1].Type.Equals(FunctionEnum.ParameterType.const_End))))
                            {
                                text = text + " " + Title + " ";
                            }
                        }
                    }
                }
                return text;
            }
        }
        public override int MaxFpNb
        {
            get
            {
                return 0;
            }
        }

        public override int MinFpNb
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// 编译器可以对编辑对象进行编译，编译返回字节数组。
        /// </summary>
        /// <returns></returns>
        public override byte[] Bytes
        {
            get
            {
                // A zero-parameter function encodes as just its code and the 0xFF terminator.
                if (MinFpNb == 0)
                {
                    byte[] bytesy = new byte[2];
                    bytesy[0] = FunctionCode;
                    bytesy[1] = 0xFF;

                    codesize = bytesy.Length;
                    return bytesy;
                }
                // The layout is the function code, then the output bytes (or 0xFE when no output
                // is bound), then each input's bytes in order, then 0xFF.
                List<byte[]> blist = new List<byte[]>();
                blist.Add(DDC_Utility.toByte1(FunctionCode));
                if (fpOutput==null)
                {
                    blist.Add(DDC_Utility.toByte1(0xFE));
                }
                else
                {
                    blist.Add(fpOutput.ToByte());
                }
                if (fpList!=null)
                {
                    for (int i = 0; i < fpList.Count;i++ )
                    {
                        blist.Add(fpList[i].ToByte());
                    }
                }
                blist.Add(DDC_Utility.toByte1(0xFF));
                byte[] bytes = DDC_Utility.listToBytes(blist);

                // This keeps CodeSize in step with the most recent encoding.
                codesize = bytes.Length;

                return bytes;
            }
        }


        /// <summary>
        /// The base code is 0 and the base MinFpNb is 0, so a plain FunctionBaseClass encodes as
        /// {0, 0xFF}.
        /// </summary>
        public override byte FunctionCode
        {
            get
            {
                return 0;
            }
        }
        public override int TempNb
        {
            get
            {
                return 0;
            }
        }
    }
}

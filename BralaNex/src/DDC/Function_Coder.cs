/*
 * Compiles one line of DDC script, given as the editor's coloured words, into the byte form of a
 * single function, and writes progress and errors for that line to a rich text box. The
 * constructor only stores the words, the message box, the line index and a definition list that
 * the caller shares across lines. All parsing happens when Code is read, and each read starts
 * again from the first word. A line can be blank, a #define or #password statement, a bare
 * function with no inputs, or an output followed by a call form name(args) or by infix operands.
 * After a read, ErrAt, DdcFunction and EnumIf describe what was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ICSharpCode.TextEditor.Document;
using System.Windows.Forms;
using BralaNex.DDC.FunctionEnum;

namespace BralaNex.DDC
{
    // -----------------------------------------------处理函数的过程--------------------------------------------------
    /// <summary>
    /// 提供DDC函数编码功能。
    /// </summary>
    public class Function_Coder
    {
        // 处理一行信息
        List<TextWord> textWords;

        // 对应的消息框
        RichTextBox rtbMessage;

        // 行标
        int lineId;

        // 运行后函数的类型
        FunctionBaseClass ddcFunction;

        // 定义
        SortedList<string, FunctionParameter> defined;

        // 发送消息
        void showMessage(string message, string Warning)
        {
            // The message is shown in green and the parameter suggestion or count warning after it
            // in magenta. An empty warning prints only the message.
            rtbMessage.SelectionColor = System.Drawing.Color.DarkGreen;
            // The shown line number is lineId + 1, so the message uses 1-based numbering while
            // lineId itself stays 0-based.
            rtbMessage.SelectedText = Language.LangTools.GetString("sLine") + " " + (lineId + 1).ToString() + " : " + message;
            // The caller passes string.Empty rather than null when there is nothing to add. A null
            // Warning would throw here because Equals is called on it.
            if (!Warning.Equals(string.Empty))
            {
                rtbMessage.SelectionColor = System.Drawing.Color.DarkMagenta;
                rtbMessage.SelectedText = " " + Warning;
            }
            // The newline is inserted after the warning, so one call always produces exactly one
            // line in the message box.
            rtbMessage.SelectedText = "\n";
        }

        // 发送错误
        void showMessage(string message, bool isError)
        {
            // Errors are shown in dark red and other notes in dark green. The colour is set before
            // the text is inserted so the new text takes it.
            if (isError) rtbMessage.SelectionColor = System.Drawing.Color.DarkRed;
            else rtbMessage.SelectionColor = System.Drawing.Color.DarkGreen;
            // The message gets the same line prefix as the other overload, so every entry can be
            // traced back to its source line.
            rtbMessage.SelectedText = Language.LangTools.GetString("sLine") + " " + (lineId + 1).ToString() + " : " + message + "\n";
        }

        // 错误位置
        int errAt = -1;

        // IF的类型（其实对此类型不需要做处理）
        EnumIF enumif = EnumIF.NONE;

        // 初始化
        public Function_Coder(List<TextWord> TextWords, RichTextBox rtbMsg, int LineId, SortedList<string, FunctionParameter> def)
        {
            // All four values are stored as references. In particular, additions to defined made
            // while compiling this line are seen by the caller and by later lines.
            textWords = TextWords;
            rtbMessage = rtbMsg;
            lineId = LineId;
            defined = def;
        }

        /// <summary>
        /// Code sets this to null at the start of each read. It can still hold a looked-up function
        /// when Code returns null, for example when a zero-input function is given an output or an
        /// operator name is used in call form, so it shows the last lookup rather than success.
        /// </summary>
        public FunctionBaseClass DdcFunction { get { return ddcFunction; } }


        // Trim
        int Trim(int offset, string ErrorMessage)
        {
            // This overload reports a missing token as an error.
            return Trim(offset, ErrorMessage, true);
        }

        // Trim
        int Trim(int offset, string ErrorMessage, bool err)
        {
            // Skips whitespace and comment-coloured words. At the end of the line it reports
            // ErrorMessage (if non-empty), sets errAt to the last word and returns -1. Otherwise
            // errAt marks the first real word.
            for (; offset < textWords.Count; offset++)
            {
                // Whitespace words and words coloured as comments are skipped, so a trailing
                // comment on a line never counts as a token.
                if (textWords[offset].IsWhiteSpace || textWords[offset].Color == DDC_Const.ColorComment) continue;
                break;
            }
            // Running past the last word means the line ended before the token the caller needed.
            if (offset >= textWords.Count)
            {
                // An empty ErrorMessage gives a silent -1. The call form and infix loops use this
                // to detect the end of the line without reporting anything.
                if (!ErrorMessage.Equals(string.Empty)) showMessage(ErrorMessage, err);
                // errAt points at the last word of the line, so an error about a missing token
                // marks the end of the text.
                errAt = textWords.Count - 1;
                return -1;
            }
            // On success errAt marks the word that the caller is about to read. Errors reported
            // straight after a Trim therefore point at the offending word.
            errAt = offset;
            return offset;
        }

        // 判断是否未定义
        string joinDefinedName(List<TextWord> txtWords, int offset_)
        {
            // A variable written as $name$ arrives as three words. Joining them gives the name
            // used as the key in the defined list.
            if (offset_ < txtWords.Count - 2 && txtWords[offset_].Word.Equals("$") && txtWords[offset_ + 2].Word.Equals("$"))
            {
                // For example, the words "$", "speed" and "$" give "$speed$". The bounds test
                // above ensures that offset_ + 2 exists before it is read.
                return txtWords[offset_].Word + txtWords[offset_ + 1].Word + txtWords[offset_ + 2].Word;
            }
            // An empty result tells the caller that the name was not split into three words and
            // should be read as a single word.
            return "";
        }

        // 返回错误位置
        public int ErrAt { get { return errAt; } }

        // 返回函数分类
        public EnumIF EnumIf { get { return enumif; } }

        // 开始编码
        public byte[] Code
        {
            // Whether a read succeeded is shown by a non-null return value. ErrAt separates a
            // failed line (a word index) from a line with nothing to compile (-1).
            get
            {
                // Every read of Code re-parses the line and resets ddcFunction and errAt. Null
                // with errAt -1 means there is nothing to flag: a blank or comment-only line, a
                // definition, or a password.
                if (textWords != null)
                {
                    // fpList collects the input parameters in source order. Null placeholders for
                    // empty arguments in call form are included.
                    List<FunctionParameter> fpList = new List<FunctionParameter>();
                    ddcFunction = null;
                    int offset = 0;
                    // Starting at 0 clears any error position left by an earlier read. Each path
                    // below then sets its own value.
                    errAt = 0;

                    // 判断实际长度
                    offset = Trim(offset, Language.LangTools.GetString("sBlankComment"), false);
                    // A blank or comment-only line is reported in green as a note, not as an
                    // error, and returns null with errAt -1 so the editor flags nothing.
                    if (offset < 0)
                    {
                        errAt = -1;
                        return null;
                    }
                    // 是否为变量定义
                    if (textWords[offset].Word.Equals("#") && offset < textWords.Count - 1 && textWords[offset + 1].Word.Equals("define"))
                    {
                        // "#" and "define" must be adjacent words. Whitespace between them does
                        // not match this test, and the line is then parsed as a normal statement.
                        offset += 2;
                        offset = Trim(offset, Language.LangTools.GetString("sInvalidDef"), true);
                        if (offset < 0) return null;

                        string defName = textWords[offset].Word;
                        // A name that arrives as the three words $, name and $ is joined, as
                        // joinDefinedName does, and its last word is the one skipped below.
                        string joined = joinDefinedName(textWords, offset);
                        if (joined != "")
                        {
                            defName = joined;
                            // The offset moves to the closing "$" word, so the offset++ below
                            // steps past the whole joined name.
                            offset += 2;
                        }
                        // The name must both start and end with '$'.
                        if (!defName.StartsWith("$") || !defName.EndsWith("$"))
                        {
                            // A name without the surrounding "$" signs is rejected, and errAt
                            // marks the name word.
                            errAt = offset;
                            showMessage(Language.LangTools.GetString("sDeclareVarErr") + " : " + defName, true);
                            return null;
                        }

                        // The value after "=" is parsed as an ordinary parameter and stored as the
                        // variable's value. Later lines that mention the name look it up through
                        // the same list.
                        offset++;
                        offset = Trim(offset, Language.LangTools.GetString("sNoValidVariable"), true);
                        if (offset < 0) return null;
                        if (!textWords[offset].Word.Equals("="))
                        {
                            errAt = offset;
                            showMessage(Language.LangTools.GetString("sSyntaxError") + ", " + Language.LangTools.GetString("sExpectedA") + " '='", true);
                            return null;
                        }
                        offset++;

                        offset = Trim(offset, Language.LangTools.GetString("sNoValidVariable"), true);
                        if (offset < 0) return null;
                        FunctionParameter fp = new FunctionParameter(textWords, offset, defined);
                        if (fp.Error)
                        {
                            errAt = offset;
                            // The error quotes only the first word of the value. The marked
                            // position is the start of the value, not where parsing failed.
                            showMessage(Language.LangTools.GetString("sInvalidVariable") + " : " + textWords[offset].Word, true);
                            return null;
                        }

                        // 变量不能重复定义
                        if (defined.ContainsKey(defName))
                        {
                            // A repeated definition is rejected even if the value is the same,
                            // because the key already exists in the shared list.
                            errAt = offset;
                            showMessage(Language.LangTools.GetString("sVariableHasDef", defName), true);
                            return null;
                        }
                        // The list is shared across lines, so a definition is visible only to
                        // lines compiled after it.
                        defined.Add(defName, fp);
                        showMessage(Language.LangTools.GetString("sDeclaringVariable") + " : " + defName + " = " + fp.Text, false);
                        // A successful definition returns null with errAt -1: the line is valid
                        // but adds no function bytes.
                        errAt = -1;
                        return null;
                    }

                    // 是否设置了初始化密钥
                    if (textWords[offset].Word.Equals("#") && offset < textWords.Count - 1 && textWords[offset + 1].Word.Equals("password"))
                    {
                        // Variable names must start and end with "$", so the plain key "password"
                        // used below can never clash with a user variable in the shared list.
                        offset += 2;
                        offset = Trim(offset, Language.LangTools.GetString("sInvalidPassword"), true);
                        if (offset < 0) return null;

                        // 密钥的定义名
                        string defName = "password";
                        offset = Trim(offset, Language.LangTools.GetString("sNoValidPassword") + "," + Language.LangTools.GetString("sExpectedA") + " '='", true);
                        if (offset < 0) return null;
                        if (!textWords[offset].Word.Equals("="))
                        {
                            errAt = offset;
                            showMessage(Language.LangTools.GetString("sSyntaxError") + ", " + Language.LangTools.GetString("sExpectedA") + " '='", true);
                            return null;
                        }
                        offset++;

                        offset = Trim(offset, Language.LangTools.GetString("sNoValidPassword"), true);
                        if (offset < 0) return null;
                        // The value is parsed with the defined list as well, like any other
                        // parameter.
                        FunctionParameter fp = new FunctionParameter(textWords, offset, defined);
                        // A constant of type const_1, u8 or u16 is accepted as is. A u32 must be
                        // 1..99999999, the same range the decoder accepts when restoring
                        // "#password".
                        if (fp.Error || ((fp.Type != ParameterType.const_u32 && fp.Type != ParameterType.const_u16 && fp.Type != ParameterType.const_u8 && fp.Type != ParameterType.const_1) || (fp.Type == ParameterType.const_u32 && (fp.IntValue > 99999999 || fp.IntValue < 1))))
                        {
                            errAt = offset;
                            showMessage(Language.LangTools.GetString("sPasswordRange") + textWords[offset].Word, true);
                            return null;
                        }

                        // 初始化密钥不能重复设置
                        if (defined.ContainsKey(defName))
                        {
                            errAt = offset;
                            showMessage(Language.LangTools.GetString("sPasswordHasDef"), true);
                            return null;
                        }
                        // Storing the password under a fixed key is what lets a second #password
                        // line on any later line be rejected as a duplicate.
                        defined.Add(defName, fp);
                        showMessage(Language.LangTools.GetString("sPassword") + " = " + fp.Text, false);
                        errAt = -1;
                        return null;
                    }

                    // 处理不需要输出的函数语句
                    if (textWords[offset].Color.Equals(DDC_Const.ColorFunction) && !textWords[offset].Word.Equals("if") && !textWords[offset].Word.Equals("elif"))
                    {
                        ddcFunction = DDC_Utility.getFunctionByString(textWords[offset].Word);
                        if (ddcFunction != null)
                        {
                            // A function that needs inputs must be written with an output in
                            // front, so it cannot start a line.
                            if (ddcFunction.MinFpNb != 0)
                            {
                                errAt = offset;
                                showMessage(Language.LangTools.GetString("SFunNeedOut", ddcFunction.Title), true);
                                return null;
                            }
                            // enumif is set only for else and endif here. Other zero-input
                            // functions leave it unchanged, and so does the start of each read.
                            if (ddcFunction is Func_else || ddcFunction is Func_endif)
                            {
                                if (ddcFunction is Func_else) enumif = EnumIF.ELSE;
                                else enumif = EnumIF.ENDIF;
                                // 判断是否有（函数）没有执行完的剩余代码
                                if (textWords.Count > offset + 1)
                                {
                                    // Any real word after else or endif is an error. Whitespace
                                    // and comment words are allowed.
                                    for (int i = offset + 1; i < textWords.Count; i++)
                                    {
                                        if (textWords[i].IsWhiteSpace || textWords[i].Color == DDC_Const.ColorComment) continue;
                                        errAt = offset;
                                        showMessage(Language.LangTools.GetString("sNoVarAfterEndif"), true);
                                        return null;
                                    }
                                }
                            }

                            showMessage(ddcFunction.Title, false);
                            // Zero-input functions compile to their bytes alone, with no output or
                            // inputs.
                            return ddcFunction.Bytes;
                        }
                        // The word is coloured as a function but the function list has no entry
                        // with that title.
                        errAt = offset;
                        showMessage(Language.LangTools.GetString("sUnrecognizedFunction") + " : " + textWords[offset].Word, true);
                        return null;
                    }

                    // 处理参数
                    FunctionParameter fpOutput = new FunctionParameter(textWords, offset, defined);
                    if (fpOutput.Error)
                    {
                        // The parameter sets its own Offset to where it failed. Its undefined name
                        // or its own message is preferred over the generic text.
                        errAt = fpOutput.Offset;
                        if (fpOutput.ErrDef != null)
                            showMessage(Language.LangTools.GetString("sUndefinedVariable") + " : " + fpOutput.ErrDef, true);
                        else if (fpOutput.ErrMessage != null)
                            showMessage(fpOutput.ErrMessage, true);
                        else showMessage(Language.LangTools.GetString("sUnknowParameter") + " : " + textWords[offset].Word, true);
                        return null;
                    }
                    // From here on offset is the first word after the output parameter.
                    offset = fpOutput.Offset;
                    // 检查是否只读
                    if (fpOutput.IsReadonly)
                    {
                        // The output must be writable. A read-only parameter cannot receive a
                        // function result.
                        errAt = offset;
                        showMessage(Language.LangTools.GetString("sOutputCantReadonly") + " : " + fpOutput.Text, true);
                        return null;
                    }

                    // This overload reports an end of line as an error: an output alone, with no
                    // "=" or expression after it, is not a complete statement.
                    offset = Trim(offset, Language.LangTools.GetString("sNoValidFunction"));
                    if (offset < 0) return null;

                    // 判断
                    if (!fpOutput.IsIf)
                    {
                        // An assignment needs "=" directly after the output, apart from skipped
                        // whitespace and comments. For example, "R1 R2" fails here.
                        if (!textWords[offset].Word.Equals("="))
                        {
                            errAt = offset;
                            showMessage(Language.LangTools.GetString("sSyntaxError") + ", " + Language.LangTools.GetString("sExpectedA") + " '='", true);
                            return null;
                        }
                        offset++;
                    }
                    else
                    {
                        // For if and elif no "=" is expected. The condition follows the keyword
                        // directly, for example "if R1 > R2".
                        if (fpOutput.Text == "if") enumif = EnumIF.IF;
                        else enumif = EnumIF.ELIF;
                    }

                    offset = Trim(offset, Language.LangTools.GetString("sNoValidFunction"));
                    if (offset < 0) return null;

                    // 继续处理混合计算
                    if (textWords[offset].Color.Equals(DDC_Const.ColorFunction) && !textWords[offset].Word.Equals("-"))
                    {
                        ddcFunction = DDC_Utility.getFunctionByString(textWords[offset].Word);
                        if (ddcFunction != null)
                        {
                            // A function with MinFpNb 0 produces nothing to assign, so placing it
                            // after an output is rejected.
                            if (ddcFunction.MinFpNb == 0)
                            {
                                errAt = offset;
                                showMessage(Language.LangTools.GetString("sFunctionNoOutput", ddcFunction.Title), true);
                                return null;
                            }
                            // When Title differs from Name the function is an operator and must be
                            // written infix between its operands, not called by name.
                            if (ddcFunction.Title != ddcFunction.Name)
                            {
                                errAt = offset;
                                showMessage(Language.LangTools.GetString("sNeedParameterBeforeOperation", ddcFunction.Title), true);
                                return null;
                            }
                        }
                        else
                        {
                            errAt = offset;
                            showMessage(Language.LangTools.GetString("sUnrecognizedFunction") + " : " + textWords[offset].Word, true);
                            return null;
                        }
                        // Step past the function name. Only whitespace and comment words may come
                        // between the name and "(".
                        offset++;

                        offset = Trim(offset, Language.LangTools.GetString("sSyntaxError") + ", " + Language.LangTools.GetString("sExpectedA") + " '('");
                        if (offset < 0) return null;
                        if (textWords[offset].Word != "(")
                        {
                            errAt = offset;
                            showMessage(Language.LangTools.GetString("sSyntaxError") + ", " + Language.LangTools.GetString("sExpectedA") + " '('", true);
                            return null;
                        }
                        offset++;

                        // A line that ends right after "(" is reported as a missing ")" and never
                        // reaches the parameter loop.
                        if (offset >= textWords.Count)
                        {
                            errAt = offset;
                            showMessage(Language.LangTools.GetString("sSyntaxError") + ", " + Language.LangTools.GetString("sExpectedA") + " ')'", true);
                            return null;
                        }

                        // 处理公式参数
                        bool hadNull = true;
                        // Worked example: "(a,,b)" reads a (hadNull false), then the first ","
                        // adds nothing, and the second "," adds Null. After that b is read and ")"
                        // adds nothing, giving [a, Null, b]. "()" gives [Null], a count of one.
                        while (offset >= 0 && offset < textWords.Count)
                        {
                            // Trim is silent here. Reaching the end of the line gives -1, which
                            // ends the loop and leads to the missing-bracket report below.
                            offset = Trim(offset, "");
                            if (offset >= 0)
                            {
                                FunctionParameter fp = new FunctionParameter(textWords, offset, defined);
                                if (fp == null || fp.Error)
                                {
                                    // 检查是否会是空参数
                                    if (textWords[offset].Word == ",")
                                    {
                                        // Only a word that fails to parse as a parameter is tested
                                        // for ",". An empty slot keeps its position so later
                                        // arguments are not shifted.
                                        if (hadNull) fpList.Add(new FunctionParameter(ParameterType.const_Null));
                                        offset++;
                                        hadNull = true;
                                        continue;
                                    }
                                    // 检查是否是括号结束
                                    if (textWords[offset].Word == ")")
                                    {
                                        // A ")" straight after "(" or after a "," also records an
                                        // empty last argument before the call is closed.
                                        if (hadNull) fpList.Add(new FunctionParameter(ParameterType.const_Null));
                                        offset++;
                                        offset = Trim(offset, "");
                                        // Trim returns -1 at the end of the line. Any further
                                        // non-comment word after ')' is a bracket error.
                                        if (offset > 0)
                                        {
                                            errAt = offset;
                                            showMessage(Language.LangTools.GetString("sSyntaxErrForBrackets") + " : " + textWords[offset].Word, true);
                                            return null;
                                        }
                                        // Init receives every collected parameter, including the
                                        // null placeholders. Counts outside MinFpNb..MaxFpNb are
                                        // only warned about below.
                                        ddcFunction.Init(fpOutput, fpList);
                                        string strSugg = "";
                                        // A wrong parameter count is shown only as a warning next
                                        // to the line. The bytes are still returned.
                                        if (fpList.Count < ddcFunction.MinFpNb)
                                            strSugg = "(" + Language.LangTools.GetString("sTooFewParameters") + " : " + ddcFunction.MinFpNb + ")";
                                        else if (fpList.Count > ddcFunction.MaxFpNb)
                                            strSugg = "(" + Language.LangTools.GetString("sTooManyParameters") + " : " + ddcFunction.MaxFpNb + ")";
                                        else strSugg = ddcFunction.ParameterSuggestion();
                                        showMessage(ddcFunction.Text, strSugg);
                                        // The line index is stored on the function so later stages
                                        // can point back at the source line.
                                        ddcFunction.Line = lineId;
                                        return ddcFunction.Bytes;
                                    }
                                    // Any other unparsable word inside the brackets is an error at
                                    // the position the parameter reported.
                                    errAt = fp.Offset;
                                    if (fp.ErrDef != null)
                                        showMessage(Language.LangTools.GetString("sUndefinedVariable") + " : " + fp.ErrDef, true);
                                    else if (fp.ErrMessage != null)
                                        showMessage(fp.ErrMessage, true);
                                    else showMessage(Language.LangTools.GetString("sUnknowParameter") + " : " + textWords[offset].Word, true);
                                    return null;
                                }
                                // 处理参数 
                                else
                                {
                                    // A real parameter clears hadNull, so the next "," or ")" does
                                    // not add a placeholder.
                                    hadNull = false;
                                    fpList.Add(fp);
                                    offset = fp.Offset;
                                }
                            }
                        }
                        // 检查是否有右括号，没有是错误
                        if (offset < 0 || offset >= textWords.Count)
                        {
                            if (offset >= 0) errAt = offset;
                            showMessage(Language.LangTools.GetString("sSyntaxErrNeedBrackets"), true);
                            return null;
                        }
                        return null;
                    }
                    else
                    {   // 处理公式参数
                        // Infix form: operand op operand op ... Only one kind of operator is
                        // allowed per line. If there is no operator at all, the line becomes
                        // Func_put, a plain copy.
                        while (offset < textWords.Count)
                        {
                            // Each loop pass reads one operand and then at most one operator word.
                            FunctionParameter fp = new FunctionParameter(textWords, offset, defined);
                            // errAt is set before the error check so that a failing operand is
                            // marked where it failed.
                            errAt = fp.Offset;
                            if (fp == null || fp.Error)
                            {
                                if (fp.ErrDef != null)
                                    showMessage(Language.LangTools.GetString("sUndefinedVariable") + " : " + fp.ErrDef, true);
                                else if (fp.ErrMessage != null)
                                    showMessage(fp.ErrMessage, true);
                                else if (textWords[offset].Word != ";")
                                    showMessage(Language.LangTools.GetString("sUnknowParameter") + " : " + textWords[offset].Word, true);
                                // A ';' is neither reported nor stops the line. Any other
                                // unparsable word ends the line with an error.
                                if (textWords[offset].Word != ";") return null;
                            }
                            else fpList.Add(fp);
                            offset = fp.Offset;
                            // Trim also moves errAt to the operator word, so the operator errors
                            // below mark that word.
                            offset = Trim(offset, "");
                            if (offset < 0)
                            {
                                // No operator was seen, so the line is a plain copy. For example,
                                // "R1 = R2" becomes Func_put with the single input R2.
                                if (ddcFunction == null) ddcFunction = new Func_put();
                                break;
                            }
                            else switch (textWords[offset].Word)
                                {
                                    // The word here is "-", so Func_sub is chosen. Because any
                                    // earlier operator, the same one included, is rejected, "a - b
                                    // - c" fails instead of chaining.
                                    case "-":
                                        if (ddcFunction != null)
                                        {
                                            showMessage(Language.LangTools.GetString("sOnlySupportTheSameOperation"), true);
                                            return null;
                                        }
                                        if (textWords[offset].Word == "-") ddcFunction = new Func_sub();
                                        else if (textWords[offset].Word == "*") ddcFunction = new Func_multi();
                                        else if (textWords[offset].Word == "^") ddcFunction = new Func_xor();
                                        else if (textWords[offset].Word == "%") ddcFunction = new Func_mod();
                                        else ddcFunction = new Func_div();
                                        offset++;
                                        break;
                                    // The word here is "*", so Func_multi is chosen. It accepts
                                    // only one "*" per line, as the subtraction case does.
                                    case "*":
                                        if (ddcFunction != null)
                                        {
                                            showMessage(Language.LangTools.GetString("sOnlySupportTheSameOperation"), true);
                                            return null;
                                        }
                                        if (textWords[offset].Word == "-") ddcFunction = new Func_sub();
                                        else if (textWords[offset].Word == "*") ddcFunction = new Func_multi();
                                        else if (textWords[offset].Word == "^") ddcFunction = new Func_xor();
                                        else if (textWords[offset].Word == "%") ddcFunction = new Func_mod();
                                        else ddcFunction = new Func_div();
                                        offset++;
                                        break;
                                    // "/" matches none of the explicit tests, so the final else
                                    // creates Func_div. Only one "/" is allowed per line.
                                    case "/":
                                        if (ddcFunction != null)
                                        {
                                            showMessage(Language.LangTools.GetString("sOnlySupportTheSameOperation"), true);
                                            return null;
                                        }
                                        if (textWords[offset].Word == "-") ddcFunction = new Func_sub();
                                        else if (textWords[offset].Word == "*") ddcFunction = new Func_multi();
                                        else if (textWords[offset].Word == "^") ddcFunction = new Func_xor();
                                        else if (textWords[offset].Word == "%") ddcFunction = new Func_mod();
                                        else ddcFunction = new Func_div();
                                        offset++;
                                        break;
                                    // The word here is "%", so Func_mod is chosen, with a single
                                    // operator per line.
                                    case "%":
                                        if (ddcFunction != null)
                                        {
                                            showMessage(Language.LangTools.GetString("sOnlySupportTheSameOperation"), true);
                                            return null;
                                        }
                                        if (textWords[offset].Word == "-") ddcFunction = new Func_sub();
                                        else if (textWords[offset].Word == "*") ddcFunction = new Func_multi();
                                        else if (textWords[offset].Word == "^") ddcFunction = new Func_xor();
                                        else if (textWords[offset].Word == "%") ddcFunction = new Func_mod();
                                        else ddcFunction = new Func_div();
                                        offset++;
                                        break;
                                    // The word here is "^", so Func_xor is chosen. A second "^" is
                                    // rejected.
                                    case "^":
                                        if (ddcFunction != null)
                                        {
                                            showMessage(Language.LangTools.GetString("sOnlySupportTheSameOperation"), true);
                                            return null;
                                        }
                                        if (textWords[offset].Word == "-") ddcFunction = new Func_sub();
                                        else if (textWords[offset].Word == "*") ddcFunction = new Func_multi();
                                        else if (textWords[offset].Word == "^") ddcFunction = new Func_xor();
                                        else if (textWords[offset].Word == "%") ddcFunction = new Func_mod();
                                        else ddcFunction = new Func_div();
                                        offset++;
                                        break;
                                    // A word that matches none of these cases leaves offset
                                    // unchanged, and the next pass parses it as another operand.
                                    case ">":
                                        if (ddcFunction != null)
                                        {
                                            showMessage(Language.LangTools.GetString("sOnlySupportTheSameOperation"), true);
                                            return null;
                                        }
                                        else
                                        {
                                            // The two-character operators ">>" and ">=" are tried
                                            // before a plain ">".
                                            if (offset < textWords.Count - 1 && textWords[offset + 1].Word == ">")
                                            {
                                                // ">>" and ">=" arrive as two separate words. offset
                                                // += 2 skips both so the next pass starts at the
                                                // right operand.
                                                ddcFunction = new Func_shiftr();
                                                offset += 2;
                                            }
                                            else if (offset < textWords.Count - 1 && textWords[offset + 1].Word == "=")
                                            {
                                                ddcFunction = new Func_ge();
                                                offset += 2;
                                            }
                                            else
                                            {
                                                // A lone ">" creates Func_gn with one step forward.
                                                // For example, "R1 = R2 > R3" gives Func_gn with
                                                // inputs R2 and R3.
                                                ddcFunction = new Func_gn();
                                                offset++;
                                            }
                                        }
                                        break;
                                    case "<":
                                        if (ddcFunction != null)
                                        {
                                            showMessage(Language.LangTools.GetString("sOnlySupportTheSameOperation"), true);
                                            return null;
                                        }
                                        else
                                        {
                                            // The two-character operators "<<" and "<=" are tried
                                            // before a plain "<".
                                            if (offset < textWords.Count - 1 && textWords[offset + 1].Word == "<")
                                            {
                                                // "<<" creates Func_shiftl, "<=" creates Func_le,
                                                // and a lone "<" creates Func_ln, in the same order
                                                // of tests as for ">".
                                                ddcFunction = new Func_shiftl();
                                                offset += 2;
                                            }
                                            else if (offset < textWords.Count - 1 && textWords[offset + 1].Word == "=")
                                            {
                                                ddcFunction = new Func_le();
                                                offset += 2;
                                            }
                                            else
                                            {
                                                ddcFunction = new Func_ln();
                                                offset++;
                                            }
                                        }
                                        break;
                                    // The assignment "=" was consumed earlier, so an "=" here must
                                    // be the first half of "==". For example, "R1 = R2 == R3"
                                    // gives Func_equ.
                                    case "=":
                                        if (ddcFunction != null)
                                        {
                                            showMessage(Language.LangTools.GetString("sOnlySupportTheSameOperation"), true);
                                            return null;
                                        }
                                        else if (offset < textWords.Count - 1 && textWords[offset + 1].Word == "=")
                                        {
                                            ddcFunction = new Func_equ();
                                            offset += 2;
                                        }
                                        else
                                        {
                                            // A single "=" inside the expression is a syntax
                                            // error.
                                            showMessage(Language.LangTools.GetString("sSyntaxError") + ", " + Language.LangTools.GetString("sExpectedA") + " '='", true);
                                            return null;
                                        }
                                        break;
                                    case "&":
                                        if (ddcFunction != null)
                                        {
                                            // Repeating the same operator is allowed for +, | and
                                            // &, so a+b+c chains three inputs into one function.
                                            // Mixing with another operator is rejected.
                                            if (ddcFunction.Title == textWords[offset].Word) offset++;
                                            else
                                            {
                                                showMessage(Language.LangTools.GetString("sOnlySupportTheSameOperation"), true);
                                                return null;
                                            }
                                        }
                                        else
                                        {
                                            // The word here is "&", so Func_and is created. Later
                                            // "&" words on the line only advance the offset.
                                            if (textWords[offset].Word == "+") ddcFunction = new Func_add();
                                            else if (textWords[offset].Word == "|") ddcFunction = new Func_or();
                                            else if (textWords[offset].Word == "&") ddcFunction = new Func_and();
                                            offset++;
                                        }
                                        break;
                                    case "|":
                                        if (ddcFunction != null)
                                        {
                                            // A repeated "|" whose Title matches the current
                                            // function is skipped, so more operands join the same
                                            // Func_or.
                                            if (ddcFunction.Title == textWords[offset].Word) offset++;
                                            else
                                            {
                                                showMessage(Language.LangTools.GetString("sOnlySupportTheSameOperation"), true);
                                                return null;
                                            }
                                        }
                                        else
                                        {
                                            if (textWords[offset].Word == "+") ddcFunction = new Func_add();
                                            else if (textWords[offset].Word == "|") ddcFunction = new Func_or();
                                            else if (textWords[offset].Word == "&") ddcFunction = new Func_and();
                                            offset++;
                                        }
                                        break;
                                    case "+":
                                        if (ddcFunction != null)
                                        {
                                            if (ddcFunction.Title == textWords[offset].Word) offset++;
                                            else
                                            {
                                                showMessage(Language.LangTools.GetString("sOnlySupportTheSameOperation"), true);
                                                return null;
                                            }
                                        }
                                        else
                                        {
                                            // The first "+" creates Func_add. The same-title test
                                            // above lets "R1 = R2 + R3 + R4" collect three inputs.
                                            if (textWords[offset].Word == "+") ddcFunction = new Func_add();
                                            else if (textWords[offset].Word == "|") ddcFunction = new Func_or();
                                            else if (textWords[offset].Word == "&") ddcFunction = new Func_and();
                                            offset++;
                                        }
                                        break;
                                }
                        }
                    }

                    // Init receives every operand collected, and counts outside MinFpNb..MaxFpNb
                    // are only warned about.
                    if (ddcFunction != null)
                    {
                        // Init gets the output and all operands in source order. For "if R1 > R2"
                        // the output is the if parameter itself.
                        ddcFunction.Init(fpOutput, fpList);
                        string strSugg = "";
                        if (fpList.Count < ddcFunction.MinFpNb)
                            strSugg = "(" + Language.LangTools.GetString("sTooFewParameters") + " : " + ddcFunction.MinFpNb + ")";
                        else if (fpList.Count > ddcFunction.MaxFpNb)
                            strSugg = "(" + Language.LangTools.GetString("sTooManyParameters") + " : " + ddcFunction.MaxFpNb + ")";
                        else strSugg = ddcFunction.ParameterSuggestion();
                        // The rebuilt text of the function is echoed in green, followed by either
                        // the count warning or the function's own parameter suggestion in magenta.
                        showMessage(ddcFunction.Text, strSugg);
                        // The line index is stored on the function, as in the call form branch,
                        // before its bytes are returned.
                        ddcFunction.Line = lineId;
                        return ddcFunction.Bytes;
                    }
                    // Reached when the call-form branch found no function. Nothing is compiled for
                    // the line.
                    showMessage("Null", true);
                }
                // Reached also when textWords is null. In that case errAt keeps its previous value
                // because nothing was parsed.
                return null;
            }
        }
    }

}

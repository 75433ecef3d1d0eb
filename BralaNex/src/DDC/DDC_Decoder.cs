/*
 * Turns a DDC byte image back into script text, puts it in the editor and writes progress and
 * errors to the message box. The constructor stores the controls and the code, then blanks both
 * boxes. Decode reads a 4-byte password at offset 7. It then walks function records until a 0xFF
 * record start or the array end. Each record is a code byte followed by either a lone terminator
 * or an output parameter and input parameters. listIF holds the if/elif/else nesting, which is
 * used both for indentation and for placement checks. Any error returns early and leaves the
 * editor blank; on success any trailing bytes go to DDC_CommentDecoder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.TextEditor;

namespace BralaNex.DDC
{

    // -----------------------------------------------处理DDC的指令过程--------------------------------------------------
    /// <summary>
    /// 实现DDC的解码过程，并将解码过程中获得的文本放到TEXTBOX中。
    /// </summary>
    public class DDC_Decoder
    {
        // DDC处理流程从第7个字节开始
        const int DDC_Start = 7;

        // 显示解码过程中信息的文本框
        RichTextBox rtbMessage;

        // 显示DDC代码的文本框
        TextEditorControl txtEditor;

        // 在此用于处理的DDC代码
        byte[] DDC_Code;


        // 在消息区显示信息。
        // 如果是异常，用暗红色显示，否则用绿色显示。
        // 显示完成后换一行。
        void showMessage(string message, bool isError)
        {
            // SelectionColor is set before SelectedText so the line inserted through SelectedText
            // takes that colour.
            if (isError) rtbMessage.SelectionColor = System.Drawing.Color.DarkRed;
            else rtbMessage.SelectionColor = System.Drawing.Color.DarkGreen;
            rtbMessage.SelectedText = message + "\n";
        }

        // if的类型管理
        List<EnumIF> listIF = new List<EnumIF>();

        // 构造函数
        // 参数1：显示DDC代码的文本框
        // 参数2：DDC代码
        // 参数3：显示解码过程中信息的文本框
        public DDC_Decoder(TextEditorControl TxtEditor, byte[] bCode, RichTextBox RtbMessage)
        {
            txtEditor = TxtEditor;
            rtbMessage = RtbMessage;
            DDC_Code = bCode;

            rtbMessage.Text = "";
            // A single space is passed instead of "" because Clipboard.SetText throws on an empty
            // string.
            replaceEditor(" ");

            // On null code only the message is shown. Decode indexes DDC_Code without a check, so
            // it needs a non-null array of at least 11 bytes.
            if (DDC_Code == null)
            {
                showMessage(Language.LangTools.GetString("sBlankDDC"), true);
                return;
            }
            showMessage(Language.LangTools.GetString("sCodeLength") + "[" + DDC_Code.Length.ToString() + "]", false);

        }

        // 检查IF的类型
        bool CheckIf(string txt, int offset)
        {
            // "if" always pushes a new level. Any other text is treated as elif and is allowed
            // only when the innermost level is IF or ELIF, which it turns into ELIF. So [IF]
            // becomes [ELIF], while [ELSE] fails. Only elif can fail, which is why the message
            // names elif.
            if (txt.Equals("if"))
            {
                listIF.Add(EnumIF.IF);
                return true;
            }
            if (listIF.Count > 0)
                if (listIF[listIF.Count - 1] == EnumIF.IF || listIF[listIF.Count - 1] == EnumIF.ELIF)
                {
                    listIF[listIF.Count - 1] = EnumIF.ELIF;
                    return true;
                }
            showMessage("Byte[" + offset + "] = 0x" + DDC_Code[offset].ToString("X").PadLeft(2, '0') + " \"elif\" " + Language.LangTools.GetString("sPositionError"), true);
            return false;
        }

        // 检查Else的类型
        bool CheckElse(int offset)
        {
            // An else turns an innermost IF or ELIF into ELSE. A second else, or an else with
            // nothing open, fails.
            if (listIF.Count > 0)
                if (listIF[listIF.Count - 1] == EnumIF.IF || listIF[listIF.Count - 1] == EnumIF.ELIF)
                {
                    listIF[listIF.Count - 1] = EnumIF.ELSE;
                    return true;
                }
            showMessage("Byte[" + offset + "] = 0x" + DDC_Code[offset].ToString("X").PadLeft(2, '0') + " \"else\" " + Language.LangTools.GetString("sPositionError"), true);
            return false;
        }

        // 检查Endif的类型
        bool CheckEndif(int offset)
        {
            // Endif pops the innermost level whatever its state, so an if can be closed without
            // elif or else.
            if (listIF.Count > 0)
            {
                listIF.RemoveAt(listIF.Count - 1);
                return true;
            }
            showMessage("Byte[" + offset + "] = 0x" + DDC_Code[offset].ToString("X").PadLeft(2, '0') + " \"endif\" " + Language.LangTools.GetString("sPositionError"), true);
            return false;
        }

        // 取Tab
        string ifTAB(bool tabShift)
        {
            // The indent is one tab per open level, minus one when tabShift is false. An "if" line
            // is pushed before this call, so at depth 1 it gets 0 tabs and its body gets 1. An
            // endif is popped first, so with tabShift true it lands at the outer depth.
            int tabnb = listIF.Count;
            if (!tabShift) tabnb--;
            if (tabnb == 0) return "";
            string strTAB = "";
            for (int N = 0; N < tabnb; N++)
            {
                strTAB += "\t";
            }
            return strTAB;
        }

        // 用新文本替代当前编辑窗口中的文本
        void replaceEditor(string Text)
        {
            // The text goes in through the editor's select-all and paste handlers. Only a
            // non-empty text clipboard is put back afterwards, since SetText rejects empty
            // strings.
            string sSave = Clipboard.GetText();
            Clipboard.SetText(Text);
            txtEditor.ActiveTextAreaControl.TextArea.ClipboardHandler.SelectAll(txtEditor, null);
            txtEditor.ActiveTextAreaControl.TextArea.ClipboardHandler.Paste(txtEditor, null);
            if (sSave != null && sSave != "") Clipboard.SetText(sSave);
        }

        // 开始解码
        public void Decode()
        {
            string resultTXT = "";
            // 处理DDC_Code的起始点
            int offset = DDC_Start;

            // 读WorkPassword
            UInt32 PW = (UInt32)DDC_Code[offset] << 24 |
                (UInt32)DDC_Code[offset + 1] << 16 |
                (UInt32)DDC_Code[offset + 2] << 8 |
                DDC_Code[offset + 3];
            PW ^= DDC_Const.passwordXor;
            if (PW != 0 && PW <= 99999999) resultTXT += "#password = " + PW.ToString() + "\n";
            offset += 4;

            // 循环处理函数
            while (offset < DDC_Code.Length)
            {
                // 取出函数包
                if (DDC_Code[offset] == 0xFF) break;

                // Only else, if and elif lines clear tabShift, so they print one level further out
                // than the body they open.
                bool tabShift = true;
                // offset++ consumes the function code byte. An unknown code yields null, and
                // decoding stops with an error, as the bytes after it cannot be read in step.
                FunctionBaseClass ddcfun = DDC_Utility.getFunctionByCode(DDC_Code[offset++]);
                if (ddcfun != null)
                {
                    // A function needing no inputs is just its code byte and one 0xFF terminator.
                    // Else and endif update listIF before the indent is taken.
                    if (ddcfun.MinFpNb == 0)
                    {
                        // 不需要输入的函数处理完成
                        if (!DDC_Code[offset].Equals((byte)0xFF))
                        {
                            showMessage("Byte[" + offset + "] = 0x" + DDC_Code[offset].ToString("X").PadLeft(2, '0') + ", " +
                                Language.LangTools.GetString("sExpectedA") + " const_End", true);
                            return;
                        }
                        if (ddcfun is Func_else)
                        {
                            tabShift = false;
                            if (!CheckElse(offset)) return;
                        }
                        else if (ddcfun is Func_endif)
                        {
                            if (!CheckEndif(offset)) return;
                        }
                        // Skips the terminator byte checked above.
                        offset++;
                        resultTXT += ifTAB(tabShift) + ddcfun.Text + "\n";
                        continue;
                    }
                    // 读取函数的输出
                    FunctionParameter fpOutput = new FunctionParameter(DDC_Code, offset);
                    if (fpOutput.Error)
                    {
                        showMessage("Byte[" + offset + "] = 0x" + DDC_Code[offset].ToString("X").PadLeft(2, '0') + Language.LangTools.GetString("sDecodeFailure") + " : " +
                            Language.LangTools.GetString("sFunctionOUT"), true);
                        return;
                    }
                    // An output parameter flagged IsIf starts an if or elif line. The error offset
                    // points at that parameter's first byte.
                    if (fpOutput.IsIf)
                    {
                        tabShift = false;
                        if (!CheckIf(fpOutput.Text, offset)) return;
                    }
                    offset = fpOutput.Offset;

                    // Input parameters are read up to and including a const_End parameter. Beyond
                    // MaxFpNb they are still parsed to advance offset, but dropped. For example,
                    // with MaxFpNb 2, the inputs a, b, c, End keep only [a, b]. If the array ends
                    // first, Init gets whatever was read.
                    List<FunctionParameter> inputFP = new List<FunctionParameter>();
                    // 读取函数的输入参数
                    while (offset < DDC_Code.Length)
                    {
                        FunctionParameter fp = new FunctionParameter(DDC_Code, offset);
                        if (fp.Error)
                        {
                            showMessage("Byte[" + offset + "] = 0x" + DDC_Code[offset].ToString("X").PadLeft(2, '0') + Language.LangTools.GetString("sDecodeFailure") + " : " +
                            Language.LangTools.GetString("sFunctionIN"), true);
                            return;
                        }
                        offset = fp.Offset;
                        if (inputFP.Count < ddcfun.MaxFpNb) inputFP.Add(fp);
                        if (fp.Type == FunctionEnum.ParameterType.const_End) break;
                    }
                    // Init builds the function's Text from its output and inputs.
                    ddcfun.Init(fpOutput, inputFP);
                    resultTXT += ifTAB(tabShift) + ddcfun.Text + "\n";
                }
                else
                {
                    // offset - 1 points back at the code byte already consumed by offset++.
                    showMessage("Byte[" + (offset - 1) + "] = 0x" + DDC_Code[offset - 1].ToString("X").PadLeft(2, '0') + Language.LangTools.GetString("sDecodeFailure"), true);
                    return;
                }
            }

            // 解码注释
            DDC_CommentDecoder cd = new DDC_CommentDecoder(DDC_Code, offset, resultTXT);
            // After the loop, offset sits at the 0xFF end mark or past the array. The trailing
            // space keeps the clipboard text non-empty when no function was decoded.
            if (!cd.HadComment) replaceEditor(resultTXT + " ");
            else replaceEditor(cd.Text);
            // 清空撤销栈
            txtEditor.Document.UndoStack.ClearAll();
            // 刷新文本框
            txtEditor.Refresh();

        }
    }
}

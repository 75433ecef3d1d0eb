using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Language;

using BralaNex.HelperFunction;

using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Document;


namespace BralaNex.DDC
{
    /// <summary>
    /// Description résumée de DDC_Coder.
    /// </summary>
    public class DDC_Coder
	{
        #region membres privés
        private RichTextBox rtbMessage;
        private TextEditorControl txtEditor;

		/// <summary>
		/// Stays at -1 until Code has run once; Code then sets it to 0 and counts up for each
		/// marked error.
		/// </summary>
		private int errorCnt  = -1;  // -1 si pas de compilation
		/// <summary>
		/// Values defined while coding are shared with every Function_Coder; Code reads the
		/// "password" entry from here.
		/// </summary>
		private SortedList<string,FunctionParameter> defined = new SortedList<string,FunctionParameter>();
		
		/// <summary>
		/// Holds one entry per editor line, in line order, with null for a line that failed to
		/// code. Code starts it anew on each call.
		/// </summary>
		private List<FunctionBaseClass> functions = new List<FunctionBaseClass>();
		private string password = "unknow";
		
		/// <summary>
		/// Used as a stack: the last entry is the innermost open if block, and its state is IF,
		/// ELIF or ELSE.
		/// </summary>
		private List<EnumIF> listIF = new List<EnumIF>();   // listIF is a stack
		#endregion

		#region propriété publique
		/// <summary>
        /// Returns the number of temporary registers used
        /// </summary>
        public int TempRegNb
        {
            get 
            {
				// Null entries stand for lines that failed to code and are skipped, so they add no
				// registers.
				int cnt = 0;
                for (int i = 0; i < functions.Count; i++)
                    if (functions[i] != null)
                        cnt += functions[i].TempNb;
                return cnt; 
            }
        }

		/// <summary>
        /// Returns coded functions
        /// </summary>
        public List<FunctionBaseClass> Functions { get { return functions; } }
		#endregion

		#region constructeurs
		/// <summary>
		/// TxtEditor is the editor to code, RtbMessage is the rich textbox to show function code and message
		/// </summary>
		/// <param name="TxtEditor"></param>
		/// <param name="RtbMessage"></param>
		public DDC_Coder(TextEditorControl TxtEditor, RichTextBox  RtbMessage)
		{
			txtEditor = TxtEditor;
			rtbMessage = RtbMessage;
			// The message pane is emptied here because showMessage later reads its text to find
			// where the last line starts.
			rtbMessage.Text = "";   // efface rtbMessage
		}
		#endregion

        #region propriété publique
		/// <summary>
		/// Returns number of error
		/// </summary>
		public int ErrorCount { get { return errorCnt; } }

		/// <summary>
		/// Returns password
		/// </summary>
		public string Password { get { return password; } }
		#endregion
		
		#region Méthodes privées et protegées
		/// <summary>
		/// check wether the If Order is a valid one
		/// </summary>
		/// <param name="enumif"></param>
		/// <param name="lineId"></param>
		/// <returns></returns>
		private bool CheckIf(EnumIF enumif, int lineId)
		{
			// Only the top of the stack is checked or changed. An error message is written to the
			// pane and false is returned, but the stack is left as it was.
			switch (enumif)
			{
				case EnumIF.IF:
					listIF.Add(EnumIF.IF);
					return true;
            	case EnumIF.ELIF:
					// elif is only allowed right after an if or another elif; after an else it is
					// rejected.
					if ((listIF.Count > 0) && (
						(listIF[listIF.Count-1] == EnumIF.IF) || (listIF[listIF.Count-1] == EnumIF.ELIF)) )
					{
						// The top is replaced rather than pushed, so the nesting depth stays the
						// same.
						listIF[listIF.Count-1] = EnumIF.ELIF;
						return true;
					}
					else
					{
						showMessage (LangTools.GetString("sElseNeedIf"), true, lineId);
						return false;
					}
            	case EnumIF.ELSE:
					if ((listIF.Count > 0) && (
						(listIF[listIF.Count-1] == EnumIF.IF) || (listIF[listIF.Count-1] == EnumIF.ELIF)) )
					{
						// After this the top is ELSE, so any further elif or else in the same
						// block fails.
						listIF[listIF.Count-1] = EnumIF.ELSE;
						return true;
					}
					else
					{
						showMessage (LangTools.GetString("sElseNeedIf"), true, lineId);
						return false;
					}
            	case EnumIF.ENDIF:
					// endif pops whatever state is on top, so it closes an if, elif or else block
					// alike.
					if (listIF.Count > 0)
					{
						listIF.RemoveAt (listIF.Count-1);
						return true;
					}
					else
					{
						showMessage (LangTools.GetString("sEndifNeedIf"), true, lineId);
						return false;
					}
            	default:
					return true;
			
			}	
		}

		/// <summary>
		/// show Message in red or green (error or information)
		/// </summary>
		/// <param name="message"></param>
		/// <param name="isError"></param>
		/// <param name="lineId"></param>
		private void showMessage(string message, bool isError, int lineId)
		{
			int i;
			// This assumes the pane text is not empty: on empty text Length-1 is -1 and Substring
			// throws. The last character is left out so a trailing newline is not found as the
			// last line break.
			i = rtbMessage.Text.Substring(0,rtbMessage.Text.Length-1).LastIndexOf ("\n");
			// With no line break found, i is -1, so the selection starts at 0.
			rtbMessage.SelectionStart = i + 1;
			rtbMessage.SelectionLength = rtbMessage.Text.Length - i;
            if (isError)
                rtbMessage.SelectionColor = Color.DarkRed;
            else
                rtbMessage.SelectionColor = Color.DarkGreen;
			// Line numbers are shown one-based; lineId is zero-based.
			rtbMessage.SelectedText = LangTools.GetString("sLine") + (lineId+1).ToString() + " : " + message + "\n";
		}
		#endregion

        #region Accesseur public
		/// <summary>
		/// return code
		/// </summary>
		public byte[] Code
		{
			get
			{
				// One byte block per line that coded correctly; the password block goes in front
				// of them at the end.
				List<byte[]> function = new List<byte[]>();
				
				int count = txtEditor.Document.TotalNumberOfLines;
				
				int offset = 0;
				int i;
				byte[] function_code;
				
				// Errors, functions, definitions and the if nesting start anew on each call; error
				// markers are only added and never cleared here.
				errorCnt = 0;
				functions.Clear();
				defined.Clear();
				listIF.Clear();
				
				for (int line_cnt = 0; line_cnt < count; line_cnt++)
				{
					List<TextWord> words = txtEditor.Document.GetLineSegment(line_cnt).Words;
					Function_Coder fc = new Function_Coder(words, rtbMessage, line_cnt, defined);
					function_code = fc.Code;
					// Each line is coded on its own; an error on one line does not stop the lines
					// after it.
					if (function_code == null) // function_code == null indique une erreur
					{
						// ErrAt is a word index. A negative value means there is nothing to mark
						// and the line is not counted as an error.
						i = fc.ErrAt;                // indique l'endroit ou le caractere est un erreur
						if (i >= 0)
						{
							errorCnt ++;
							// An index past the last word is moved back to the last word, and an
							// empty word is moved back one, so the wave line lands on visible
							// text.
							if (i >= words.Count)
								i = words.Count - 1;
							else if ((i > 0) && (words[i].Word.Length == 0))
								i --;
							// Word offsets are relative to the line, so offset adds the document
							// position where the line starts.
							TextMarker tm = new TextMarker (offset + words[i].Offset, words[i].Word.Length, TextMarkerType.WaveLine, Color.Blue, Color.Blue);
							txtEditor.Document.MarkerStrategy.AddMarker(tm);
						}
						functions.Add(null); // there is no DDC Function
					}
					else  // pas d'erreur
					{
						// A bad if nesting gets a marker and a message and counts as an error;
						// the line's code is still kept.
						if (fc.EnumIf != EnumIF.NONE)
							if (CheckIf(fc.EnumIf, line_cnt) == false)
							{
								errorCnt ++;
								TextMarker tm = new TextMarker (offset + words[0].Offset, words[0].Word.Length, TextMarkerType.WaveLine, Color.Blue, Color.Blue);
								txtEditor.Document.MarkerStrategy.AddMarker(tm);
							}
						function.Add(function_code);
						functions.Add(fc.DdcFunction);
					}
					// TotalLength includes the line break, so offset stays in step with document
					// positions.
					offset += txtEditor.Document.GetLineSegment(line_cnt).TotalLength;
				}
				// An if block still open at the end is reported on the last line.
				if (listIF.Count > 0)
				{
					errorCnt ++;
					showMessage (LangTools.GetString("sIfNeedEndif"), true, count-1);
				}
				// revoi la passe + mot de passe avant
				// calcul le mot de passe
				uint passwd_value = 0;
				// Without a "password" definition, Password is empty, not "unknow", and the value
				// before the xor is 0.
				password = "";
				if (defined.ContainsKey ("password"))
				{
					FunctionParameter passwd_param = defined.Values[defined.IndexOfKey("password")];
					passwd_value = (uint)passwd_param.IntValue;
					// Zero padded to at least four digits; for example 42 becomes "0042".
					password = passwd_value.ToString().PadLeft(4,'0');
				}
					
				// The xor is always applied, so a block is written even when no password is
				// defined.
				passwd_value ^= DDC_Const.passwordXor;
				byte[] psswd_code = new byte[4];
				// Big-endian: the most significant byte comes first, so 0x01020304 gives 01 02 03
				// 04.
				psswd_code[0] = (byte) ((passwd_value>>24)&0x00FF);
				psswd_code[1] = (byte) ((passwd_value>>16)&0x00FF);
				psswd_code[2] = (byte) ((passwd_value>>8)&0x00FF);
				psswd_code[3] = (byte) ((passwd_value)&0x00FF);
				
				// The four password bytes always come first in the output, ahead of the code of
				// the first line.
				function.Insert(0, psswd_code);
				
				txtEditor.Refresh();
				
				return DDC_Utility.listToBytes(function);
			}
		}
        #endregion

	}
}

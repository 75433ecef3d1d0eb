using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BralaNex.DDC;
using ICSharpCode.TextEditor;

namespace BralaNex
{
	/// <summary>
	/// Offers completions while typing: after '=' the DDC functions (DDC_Const.FunctionList),
	/// after ' ' the operands. The list opens at the caret; Enter or a double click inserts the
	/// chosen text, Escape or leaving the list closes it, and any other character closes it and
	/// is typed. The key itself is always typed.
	/// </summary>
	public sealed class CodeCompletionKeyHandler
	{
		/// <summary>
		/// The first of each kind of operand and the system names with their suffixes
		/// (FunctionParameter.getParameterByString).
		/// </summary>
		private static readonly string[] operands =
		{
			"R0", "C0", "B0", "P0", "U1R0", "U1C0",
			"INIT.p", "SEC", "SEC.p", "MIN", "MIN.p", "HOUR", "HOUR.p", "DAY", "DAY.p",
			"MON", "YEAR", "DOW", "DMIN", "ADDR"
		};

		private Form mainForm;
		private TextEditorControl editor;
		private ListBox list;
		private ToolTip tip;

		private CodeCompletionKeyHandler(Form mainForm, TextEditorControl editor)
		{
			this.mainForm = mainForm;
			this.editor = editor;
		}

		/// <summary>
		/// Hooks the editor's key path (typing and TextArea.SimulateKeyPress).
		/// </summary>
		public static CodeCompletionKeyHandler Attach(Form mainForm, TextEditorControl editor)
		{
			CodeCompletionKeyHandler h = new CodeCompletionKeyHandler(mainForm, editor);
			editor.ActiveTextAreaControl.TextArea.KeyEventHandler += h.TextAreaKeyEventHandler;
			editor.Disposed += delegate { h.close(false); };
			return h;
		}

		/// <summary>
		/// Returns false, so the editor still types the key.
		/// </summary>
		private bool TextAreaKeyEventHandler(char key)
		{
			if (editor.Document.ReadOnly)
				return false;
			if (key == '=')
				show(functionData());
			else if (key == ' ')
				show(operandData());
			return false;
		}

		/// <summary>
		/// One entry per function that can follow '=' (called by name, with parameters; the
		/// compiler refuses an operator or a statement there): its name, the call text to insert
		/// and its description.
		/// </summary>
		private static List<CodeCompletionData> functionData()
		{
			List<CodeCompletionData> data = new List<CodeCompletionData>();
			foreach (FunctionBaseClass f in DDC_Const.FunctionList)
			{
				if (f.Title == f.Name && f.MinFpNb > 0)
					data.Add(new CodeCompletionData(f.Title, f.Show, f.Description));
			}
			return data;
		}

		private static List<CodeCompletionData> operandData()
		{
			List<CodeCompletionData> data = new List<CodeCompletionData>();
			foreach (string o in operands)
			{
				data.Add(new CodeCompletionData(o, o, DDC_Const.getToolTip(o.Split('.')[0])));
			}
			return data;
		}

		/// <summary>
		/// The key is typed after this handler returns, so the list is shown once the editor is
		/// idle again, at the caret that then follows the key.
		/// </summary>
		private void show(List<CodeCompletionData> data)
		{
			close(false);
			if (data.Count == 0)
				return;
			list = new ListBox();
			list.IntegralHeight = false;
			list.Font = editor.Font;
			foreach (CodeCompletionData d in data)
				list.Items.Add(d);
			list.SelectedIndex = 0;
			list.Size = new Size(200, Math.Min(data.Count, 10) * list.ItemHeight + 6);
			list.KeyDown += list_KeyDown;
			list.KeyPress += list_KeyPress;
			list.DoubleClick += delegate { insertSelected(); };
			list.SelectedIndexChanged += list_SelectedIndexChanged;
			tip = new ToolTip();
			ListBox shown = list;
			// Focus went elsewhere (a click in the text, a menu): close once that has settled.
			list.Leave += delegate
			{
				mainForm.BeginInvoke((MethodInvoker)delegate
				{
					if (list == shown)
						close(false);
				});
			};
			mainForm.BeginInvoke((MethodInvoker)delegate
			{
				if (list != shown)
					return;
				list.Location = caretPoint();
				editor.Controls.Add(list);
				list.BringToFront();
				list.Focus();
				list_SelectedIndexChanged(null, null);
			});
		}

		/// <summary>
		/// Below the caret, in the editor's client coordinates, kept inside the editor.
		/// </summary>
		private Point caretPoint()
		{
			TextArea ta = editor.ActiveTextAreaControl.TextArea;
			int fontHeight = ta.TextView.FontHeight;
			Point caret = ta.Caret.ScreenPosition;
			Point p = editor.PointToClient(ta.PointToScreen(new Point(caret.X, caret.Y + fontHeight)));
			p.X = Math.Max(0, Math.Min(p.X, editor.ClientSize.Width - list.Width));
			if (p.Y + list.Height > editor.ClientSize.Height)
				p.Y = Math.Max(0, p.Y - fontHeight - list.Height);
			return p;
		}

		private void list_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
			{
				e.Handled = true;
				insertSelected();
			}
			else if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Back)
			{
				e.Handled = true;
				close(true);
			}
		}

		/// <summary>
		/// Typing on closes the list and goes on in the editor, through its key path.
		/// </summary>
		private void list_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar < ' ')
				return;
			e.Handled = true;
			close(true);
			editor.ActiveTextAreaControl.TextArea.SimulateKeyPress(e.KeyChar);
		}

		private void list_SelectedIndexChanged(object sender, EventArgs e)
		{
			CodeCompletionData d = list == null ? null : list.SelectedItem as CodeCompletionData;
			if (d == null || !list.Visible || string.IsNullOrEmpty(d.Description))
				return;
			tip.Show(d.Description, list, list.Width + 4, 0, 5000);
		}

		/// <summary>
		/// Inserts at the caret; a call's caret goes inside its parentheses.
		/// </summary>
		private void insertSelected()
		{
			CodeCompletionData d = list == null ? null : list.SelectedItem as CodeCompletionData;
			close(true);
			if (d == null || editor.Document.ReadOnly)
				return;
			TextArea ta = editor.ActiveTextAreaControl.TextArea;
			int offset = ta.Caret.Offset;
			string text = d.Text;
			if (offset > 0 && !char.IsWhiteSpace(editor.Document.TextContent[offset - 1]))
				text = " " + text;
			ta.InsertString(text);
			int paren = text.IndexOf('(');
			if (paren >= 0)
				ta.Caret.Position = editor.Document.OffsetToPosition(ta.Caret.Offset - text.Length + paren + 1);
			editor.Refresh();
			editor.Focus();
		}

		/// <summary>
		/// Removes the list; focusEditor gives the keyboard back to the text.
		/// </summary>
		private void close(bool focusEditor)
		{
			if (tip != null)
			{
				tip.Dispose();
				tip = null;
			}
			if (list != null)
			{
				ListBox l = list;
				list = null;
				if (l.Parent != null)
					l.Parent.Controls.Remove(l);
				l.Dispose();
				if (focusEditor)
					editor.Focus();
			}
		}
	}

	/// <summary>
	/// One completion entry: the shown title, the inserted text and its description.
	/// </summary>
	public class CodeCompletionData
	{
		private string title;
		private string text;
		private string description;

		public CodeCompletionData(string title, string text, string description)
		{
			this.title = title;
			this.text = text;
			this.description = description;
		}

		public string Text
		{
			get { return text; }
		}

		public string Description
		{
			get { return description; }
		}

		public override string ToString()
		{
			return title;
		}

		/// <summary>
		/// Turns XML documentation (summary, param, returns, see, ...) into plain text.
		/// </summary>
		public static string XmlDocumentationToText(string xmlDoc)
		{
			StringBuilder b = new StringBuilder();
			try
			{
				using (XmlTextReader reader = new XmlTextReader(new System.IO.StringReader("<root>" + xmlDoc + "</root>")))
				{
					reader.XmlResolver = null;
					while (reader.Read())
					{
						switch (reader.NodeType)
						{
							case XmlNodeType.Text:
								b.Append(reader.Value);
								break;
							case XmlNodeType.Element:
								switch (reader.Name)
								{
									case "filterpriority":
										reader.Skip();
										break;
									case "returns":
										b.AppendLine();
										b.Append("Returns: ");
										break;
									case "param":
										b.AppendLine();
										b.Append(reader.GetAttribute("name") + ": ");
										break;
									case "remarks":
										b.AppendLine();
										b.Append("Remarks: ");
										break;
									case "exception":
										b.AppendLine();
										b.Append(crefName(reader.GetAttribute("cref")) + ": ");
										break;
									case "see":
									case "seealso":
										if (reader.GetAttribute("cref") != null)
											b.Append(crefName(reader.GetAttribute("cref")));
										else if (reader.GetAttribute("langword") != null)
											b.Append(reader.GetAttribute("langword"));
										break;
									case "paramref":
									case "typeparamref":
										b.Append(reader.GetAttribute("name"));
										break;
									case "para":
									case "br":
										b.AppendLine();
										break;
								}
								break;
						}
					}
				}
				return b.ToString().Trim();
			}
			catch (XmlException)
			{
				return xmlDoc;
			}
		}

		/// <summary>
		/// "T:System.String" → "System.String".
		/// </summary>
		private static string crefName(string cref)
		{
			if (cref == null)
				return "";
			if (cref.Length > 2 && cref[1] == ':')
				return cref.Substring(2);
			return cref;
		}
	}
}

/*
 * Checks the DDC compiler from both ends: source text goes into a TextEditorControl under a
 * registered syntax mode, DDC_Coder codes it into bytes, the bytes are wrapped in an image, and
 * DDC_Decoder turns the image back into text. Coding tests compare hex from byte 4 on, after the
 * four-byte password header; decoding tests compare the rebuilt text. Errors are read from the
 * RichTextBox the coder writes to. Comment coding, re-indentation, word finding and tooltips are
 * checked too. Editor sets the global highlighting mode, so the class runs in a collection with
 * parallel runs turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BralaNex.DDC;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using Language;
using Xunit;

namespace BralaNex.Tests
{
	// DDC_Const.DDCHighlighting is global: tests that set it run apart from every other test.
	[CollectionDefinition("DDC mode", DisableParallelization = true)]
	public class DdcModeCollection
	{
	}

	// The compiler, decoder and comment coding, driven as MainForm.compileDDC and the upload do:
	// text in the editor under a registered syntax mode, DDC_Coder, the image, DDC_Decoder.
	[Collection("DDC mode")]
	public class DdcCompilerTests
	{
		static DdcCompilerTests()
		{
			// Runs once before any editor is built; SetHighlighting finds a mode by name only
			// after its syntax files have been registered.
			HighlightingManager.AddSyntaxModeFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyntaxModes"));
		}

		static TextEditorControl Editor(string text, DDC_Mode mode = DDC_Mode.DDC8)
		{
			// Set before the editor is made, so the coder and decoder work in the same mode as the
			// highlighting.
			DDC_Const.DDCHighlighting = mode;
			TextEditorControl editor = new TextEditorControl();
			editor.SetHighlighting(mode.ToString());
			editor.Text = text;
			return editor;
		}

		static byte[] Compile(TextEditorControl editor, RichTextBox rtb, out DDC_Coder coder)
		{
			// Coding happens in the DDC_Coder constructor; errors go to rtb, and Code holds the
			// coded bytes.
			coder = new DDC_Coder(editor, rtb);
			return coder.Code;
		}

		static byte[] Compile(string text, DDC_Mode mode = DDC_Mode.DDC8)
		{
			// This overload also asserts that no error was reported.
			DDC_Coder coder;
			byte[] code = Compile(Editor(text, mode), new RichTextBox(), out coder);
			Assert.Equal(0, coder.ErrorCount);
			return code;
		}

		// The image as CommControl.SendDDC lays it out: [ver][len][date][code][comments][FF][FF][CRC].
		static string Decode(byte[] code, byte[] comments, RichTextBox rtb)
		{
			// 11 is the 7 header bytes (version, two length bytes, four date bytes) plus the two
			// 0xFF bytes and two CRC bytes at the end. For 10 code bytes and no comments, len is
			// 21, the code sits at 7..16 and the 0xFF bytes at 17 and 18. Date and CRC stay zero.
			int len = code.Length + 11 + (comments == null ? 0 : comments.Length);
			byte[] image = new byte[len];
			image[0] = DDC_Const.DDC_Ver;
			image[1] = (byte)(len >> 8);
			image[2] = (byte)(len & 0xff);
			code.CopyTo(image, 7);
			if (comments != null) comments.CopyTo(image, 7 + code.Length);
			image[len - 4] = 0xFF;
			image[len - 3] = 0xFF;
			// The decoder writes into a fresh editor under whatever mode is set now.
			TextEditorControl editor = Editor("", DDC_Const.DDCHighlighting);
			new DDC_Decoder(editor, image, rtb).Decode();
			return editor.Text;
		}

		static string Hex(byte[] bytes, int start)
		{
			return BitConverter.ToString(bytes, start).Replace("-", " ");
		}

		/// <summary>
		/// Holds every operator the coder knows, plus an if/elif/else with a nested if.
		/// </summary>
		const string Program =
			"#password = 1234\n" +
			"C1 = C2 & C3 & !C4\n" +
			"C5 = C6 | C7\n" +
			"C8 = C9 ^ C10\n" +
			"R1 = R2 + R3 + 5\n" +
			"R4 = R5 - R6\n" +
			"R7 = R8 * 2\n" +
			"R9 = R10 / 3\n" +
			"R11 = R12 % 4\n" +
			"R13 = R14 >> 1\n" +
			"R15 = R16 << 2\n" +
			"C11 = R1 > 100\n" +
			"C12 = R1 < 10\n" +
			"C13 = R1 >= 10\n" +
			"C14 = R1 <= 10\n" +
			"C15 = R1 == 10\n" +
			"if C1\n" +
			"\tR20 = linear(R1, 0, 100)\n" +
			"elif C2 & C3\n" +
			"\tR21 = within(R1, 10, 20)\n" +
			"else\n" +
			"\tif C5\n" +
			"\t\tR22 = 0\n" +
			"\tendif\n" +
			"endif\n" +
			"return\n";

		[Fact]
		public void BuiltProgramDecodesToItsText()
		{
			// The defined name is replaced by its value when coding, so the decoded text is
			// Program again with 100 in place, and coding it once more gives the same bytes.
			string source = Program.Replace("C11 = R1 > 100", "#define $max$ = 100\nC11 = R1 > $max$");
			byte[] code = Compile(source);
			RichTextBox rtb = new RichTextBox();
			string text = Decode(code, null, rtb);
			Assert.Equal(Program + " ", text);
			Assert.Equal(code, Compile(text));

			// Where "$" is a delimiter, the defined name comes as the three words $, max and $.
			string folder = Path.Combine(Path.GetTempPath(), "syn_" + Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			string ddc8 = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyntaxModes", "DDC8.syn"));
			// A copy of DDC8.syn is registered as mode DDC8$ with "$" added to its delimiters;
			// under it, the same source has to code to the same bytes without errors.
			File.WriteAllText(Path.Combine(folder, "dollar.syn"), ddc8.Replace("Name=DDC8", "Name=DDC8$").Replace(";#", ";$#"));
			HighlightingManager.AddSyntaxModeFolder(folder);
			Directory.Delete(folder, true);
			TextEditorControl editor = new TextEditorControl();
			editor.SetHighlighting("DDC8$");
			editor.Text = source;
			DDC_Coder coder;
			Assert.Equal(code, Compile(editor, new RichTextBox(), out coder));
			Assert.Equal(0, coder.ErrorCount);
		}

		[Theory]
		[InlineData("C1 = C2 & C3", "01 01 02 03 FF")]
		[InlineData("C1 = C2 | C3 | C4", "02 01 02 03 04 FF")]
		[InlineData("R1 = R2 ^ R3", "03 81 82 83 FF")]
		[InlineData("R1 = R2", "04 81 82 FF")]
		[InlineData("C1 = R2 > R3", "05 01 82 83 FF")]
		[InlineData("C1 = R2 < R3", "06 01 82 83 FF")]
		[InlineData("C1 = R2 >= R3", "07 01 82 83 FF")]
		[InlineData("C1 = R2 <= R3", "08 01 82 83 FF")]
		[InlineData("C1 = R2 == R3", "09 01 82 83 FF")]
		[InlineData("R1 = R2 >> R3", "0B 81 82 83 FF")]
		[InlineData("R1 = R2 << R3", "0C 81 82 83 FF")]
		[InlineData("R1 = R2 + R3 + R4", "17 81 82 83 84 FF")]
		[InlineData("R1 = R2 - R3", "18 81 82 83 FF")]
		[InlineData("R1 = R2 * R3", "19 81 82 83 FF")]
		[InlineData("R1 = R2 / R3", "1A 81 82 83 FF")]
		[InlineData("R1 = R2 % R3", "1B 81 82 83 FF")]
		[InlineData("if R2 > R3\nendif", "05 D7 C8 82 83 FF 3B FF")]
		public void EachOperatorCodesItsFunction(string line, string record)
		{
			// Each record is the function code, the destination, the operands and an FF
			// terminator; C registers are coded as their number and R registers as 0x80 plus it,
			// so R1 is 81.
			Assert.Equal(record, Hex(Compile(line), 4));
		}

		[Fact]
		public void MixedOperatorsAndCallFormOperatorsAreErrors()
		{
			// Each case gives exactly one error, whose message must appear in the RichTextBox.
			string[][] cases =
			{
				new[] { "R1 = R2 + R3 - R4", LangTools.GetString("sOnlySupportTheSameOperation") },
				new[] { "C1 = |(C2, C3)", LangTools.GetString("sNeedParameterBeforeOperation", "|") },
				new[] { "R1 = within(R2, 1, 2 ", LangTools.GetString("sSyntaxErrNeedBrackets") },
			};
			foreach (string[] c in cases)
			{
				DDC_Coder coder;
				RichTextBox rtb = new RichTextBox();
				Compile(Editor(c[0]), rtb, out coder);
				Assert.Equal(1, coder.ErrorCount);
				Assert.Contains(c[1], rtb.Text);
			}
		}

		[Theory]
		[InlineData("C5", "05", "C5")]
		[InlineData("!C5", "45", "!C5")]
		[InlineData("C100", "DE 24 01", "C100")]
		[InlineData("~C100", "DE A4 01", "~C100")]
		[InlineData("C5.h", "D4 05", "C5.h")]
		[InlineData("C5.o", "D5 05", "C5.o")]
		[InlineData("R5", "85", "R5")]
		[InlineData("~R5", "C0 85", "~R5")]
		[InlineData("R100", "C8 24 01", "R100")]
		[InlineData("R5.s", "C1 05", "R5.s")]
		[InlineData("R5.d1", "C2 05", "R5.d1")]
		[InlineData("R5.d2", "C3 05", "R5.d2")]
		[InlineData("R5.S", "C4 05", "R5.S")]
		[InlineData("R5.U", "C5 05", "R5.U")]
		[InlineData("@R5.F", "C6 C5", "@R5.F")]
		[InlineData("B3", "E3", "B3")]
		[InlineData("!B3", "D0 43", "!B3")]
		[InlineData("B3.U", "D1 03", "B3.U")]
		[InlineData("B3.S", "D2 03", "B3.S")]
		[InlineData("B3.F", "D3 03", "B3.F")]
		[InlineData("INIT.p", "D7 00", "INIT.p")]
		[InlineData("SEC", "D7 05", "SEC")]
		[InlineData("DMIN", "D7 0C", "DMIN")]
		[InlineData("P3", "D7 13", "P3")]
		[InlineData("0", "F0", "0")]
		[InlineData("1", "F1", "1")]
		[InlineData("0x1F", "F2 1F", "31")]
		[InlineData("-5", "F3 FB", "-5")]
		[InlineData("1000", "F4 03 E8", "1000")]
		[InlineData("-1000", "F5 FC 18", "-1000")]
		[InlineData("100000", "F6 00 01 86 A0", "100000")]
		[InlineData("-100000", "F7 FF FE 79 60", "-100000")]
		[InlineData("1.5f", "F8 3F C0 00 00", "1.5")]
		public void OperandsCodeAndDecode(string operand, string bytes, string decoded)
		{
			// The operand is the source of R1 = ..., so each record is 04 81, the operand's bytes,
			// then FF. Constants are coded by size: -5 is the signed byte FB, 1000 is 03 E8 in two
			// bytes, 100000 is four bytes, and 1.5f is its float bits 3F C0 00 00. They decode in
			// decimal, so 0x1F comes back as 31.
			byte[] code = Compile("R1 = " + operand);
			Assert.Equal("04 81 " + bytes + " FF", Hex(code, 4));
			Assert.Equal("R1 = " + decoded + "\n ", Decode(code, null, new RichTextBox()));
		}

		[Fact]
		public void SlaveOperandsOnlyInDdc32Mode()
		{
			byte[] code = Compile("U2R5 = U1C0", DDC_Mode.DDC32);
			// UuRr/UuCr are SlaveCoilRegId + (u-1)*64 + r: 4165 and 4096.
			Assert.Equal("04 C8 05 41 DE 00 40 FF", Hex(code, 4));
			Assert.Equal("U2R5 = U1C0\n ", Decode(code, null, new RichTextBox()));

			DDC_Coder coder;
			RichTextBox rtb = new RichTextBox();
			// Under DDC8 the same slave operand is an unknown name: one error.
			Compile(Editor("R1 = U2R5", DDC_Mode.DDC8), rtb, out coder);
			Assert.Equal(1, coder.ErrorCount);
			Assert.Contains(LangTools.GetString("sUnknowParameter") + " : U2R5", rtb.Text);
		}

		[Fact]
		public void PasswordHeader()
		{
			DDC_Coder coder;
			byte[] code = Compile(Editor("#password = 1234\nC1 = C2"), new RichTextBox(), out coder);
			// The password is XORed with passwordXor and stored high byte first in the first four
			// bytes.
			uint stored = 1234 ^ DDC_Const.passwordXor;
			Assert.Equal(new byte[] { (byte)(stored >> 24), (byte)(stored >> 16), (byte)(stored >> 8), (byte)stored }, code.Take(4));
			Assert.Equal("1234", coder.Password);
			// Coding again (a recompile after an edit) gives the same image and one entry a line.
			Assert.Equal(code, coder.Code);
			Assert.Equal(0, coder.ErrorCount);
			// One Functions entry for each of the two lines.
			Assert.Equal(2, coder.Functions.Count);

			code = Compile(Editor("C1 = C2"), new RichTextBox(), out coder);
			// With no password the header holds passwordXor itself, which is 0 XORed with it.
			Assert.Equal(DDC_Const.passwordXor, (uint)(code[0] << 24 | code[1] << 16 | code[2] << 8 | code[3]));
			Assert.Equal("", coder.Password);

			RichTextBox rtb = new RichTextBox();
			// 100000000 is out of the password range: one error.
			Compile(Editor("#password = 100000000"), rtb, out coder);
			Assert.Equal(1, coder.ErrorCount);
			Assert.Contains(LangTools.GetString("sPasswordRange"), rtb.Text);
		}

		[Fact]
		public void UnknownFunctionIsReportedOnItsLine()
		{
			DDC_Coder coder;
			RichTextBox rtb = new RichTextBox();
			byte[] code = Compile(Editor("C1 = C2\nR1 = linaer(R2, 0, 100)\nC3 = C4\n"), rtb, out coder);
			Assert.Equal(1, coder.ErrorCount);
			Assert.Contains(LangTools.GetString("sLine") + " 2 : " + LangTools.GetString("sUnknowParameter") + " : linaer", rtb.Text);
			// The failing line has a null entry, and no bytes of its own appear between the
			// records of the lines around it.
			Assert.Null(coder.Functions[1]);
			// The lines around it are still coded.
			Assert.Equal("04 01 02 FF 04 03 04 FF", Hex(code, 4));
		}

		[Fact]
		public void IfNestingErrors()
		{
			string[][] cases =
			{
				new[] { "C1 = C2\nelse\n", "2 : " + LangTools.GetString("sElseNeedIf") },
				new[] { "endif\n", "1 : " + LangTools.GetString("sEndifNeedIf") },
				new[] { "if C1\nelse\nelif C2\nendif\n", "3 : " + LangTools.GetString("sElseNeedIf") },
				new[] { "if C1\nC2 = C3\n", "3 : " + LangTools.GetString("sIfNeedEndif") },
			};
			foreach (string[] c in cases)
			{
				DDC_Coder coder;
				RichTextBox rtb = new RichTextBox();
				Compile(Editor(c[0]), rtb, out coder);
				Assert.Contains(LangTools.GetString("sLine") + c[1], rtb.Text);
				Assert.Equal(1, coder.ErrorCount);
			}

			DDC_Coder coder2;
			RichTextBox rtb2 = new RichTextBox();
			Compile(Editor("if C1\nendif C2\n"), rtb2, out coder2);
			// The endif line is an error, so the if is left open too.
			Assert.Equal(2, coder2.ErrorCount);
			Assert.Contains(LangTools.GetString("sNoVarAfterEndif"), rtb2.Text);
			Assert.Contains(LangTools.GetString("sIfNeedEndif"), rtb2.Text);
		}

		[Fact]
		public void DecoderStopsAtWhatItCannotRead()
		{
			// An else outside an if block, as the coder still codes it.
			DDC_Coder coder;
			byte[] code = Compile(Editor("C1 = C2\nelse\n"), new RichTextBox(), out coder);
			RichTextBox rtb = new RichTextBox();
			// The decoder stops at the misplaced else and returns only the trailing " ", naming
			// the else in its message.
			Assert.Equal(" ", Decode(code, null, rtb));
			Assert.Contains("\"else\" " + LangTools.GetString("sPositionError"), rtb.Text);

			// An unknown function code.
			code = Compile("C1 = C2\nC3 = C4");
			// The first record, 04 01 02 FF, fills code bytes 4..7, so code[8] is the second
			// record's function code; code starts at image byte 7, which puts it at image byte 15,
			// as the message says.
			code[8] = 0x70;
			rtb = new RichTextBox();
			Assert.Equal(" ", Decode(code, null, rtb));
			Assert.Contains("Byte[15] = 0x70" + LangTools.GetString("sDecodeFailure"), rtb.Text);
		}

		[Fact]
		public void CommentsComeBackWithTheDecodedProgram()
		{
			string source =
				"/* heading\n" +
				"   second line */\n" +
				"#define $t$ = 5 // a define\n" +
				"C1 = C2 // trailing\n" +
				"if C1 /* why $http://x.y$ */\n" +
				"\tR1 = R2 + $t$\n" +
				"\t/* start */ R3 = 0 /* a\n" +
				"b */ C4 = 1\n" +
				"endif\n" +
				"// the end 終\n";
			TextEditorControl editor = Editor(source);
			DDC_Coder coder;
			byte[] code = Compile(editor, new RichTextBox(), out coder);
			// Comments are coded apart from the program into bytes starting with 0xFF; a program
			// without comments gives null.
			byte[] comments = new DDC_Comment(editor).Code;
			Assert.Equal(0xFF, comments[0]);
			// The #define line keeps only its comment, $t$ comes back as 5, and the second line of
			// the block comment inside the if is indented like the code there; non-ASCII text
			// survives.
			string expected =
				"/* heading\n" +
				"   second line */\n" +
				"// a define\n" +
				"C1 = C2 // trailing\n" +
				"if C1 /* why $http://x.y$ */\n" +
				"\tR1 = R2 + 5\n" +
				"\t/* start */ R3 = 0 /* a\n" +
				"\tb */ C4 = 1\n" +
				"endif\n" +
				"// the end 終\n";
			Assert.Equal(expected, Decode(code, comments, new RichTextBox()));
			Assert.Null(new DDC_Comment(Editor("C1 = C2\n")).Code);
		}

		[Fact]
		public void IndentFollowsTheIfNesting()
		{
			TextEditorControl editor = Editor("if C1\nR1 = 1\n  elif C2\n    if C3\nR2 = 2\n      else // x\nR3 = 3\nendif\n    endif\n\n/* if */ C4 = C5\n");
			// Each open if adds one tab; elif, else and endif sit at their if's level. Blank lines
			// stay empty, and a line whose comment mentions if is not taken as one.
			Assert.Equal("if C1\n\tR1 = 1\nelif C2\n\tif C3\n\t\tR2 = 2\n\telse // x\n\t\tR3 = 3\n\tendif\nendif\n\n/* if */ C4 = C5\n", new DDC_Indent(editor).Text);
		}

		[Fact]
		public void ToolTipOfTheWordUnderTheMouse()
		{
			string text = "R1 = linear(U2R12, 0, 1)";
			DDCExpressionFinder finder = new DDCExpressionFinder();
			// "R1 = linear(" is 12 characters, so offset 14 falls inside U2R12 and offset 5 on
			// linear; offset 3 is the "=" and gives no expression.
			Assert.Equal("U2R12", finder.FindFullExpression(text, 14).Expression);
			Assert.Equal("linear", finder.FindFullExpression(text, 5).Expression);
			Assert.Null(finder.FindFullExpression(text, 3).Expression);

			// Tooltips and register checks follow the global mode: U2R12 is known under DDC32 and
			// not under DDC8, which is also put back for the tests after this one.
			DDC_Const.DDCHighlighting = DDC_Mode.DDC32;
			Assert.StartsWith("linear(,,)\n", DDC_Const.getToolTip("linear"));
			Assert.Equal("U2R12 : " + LangTools.GetString("hlpRegister"), DDC_Const.getToolTip("U2R12"));
			Assert.Null(DDC_Const.getToolTip("R1x"));
			Assert.Null(DDC_Const.getToolTip("C1x"));
			Assert.Null(DDC_Const.getToolTip("B1x"));
			Assert.True(DDC_Const.isCoilRegBranch("U2R12"));
			Assert.False(DDC_Const.isCoilRegBranch("SEC"));
			DDC_Const.DDCHighlighting = DDC_Mode.DDC8;
			Assert.False(DDC_Const.isCoilRegBranch("U2R12"));
		}
	}
}

// Stand-in for ICSharpCode.TextEditor.Document.HighlightingManager: the registry of syntax
// modes, read from the project's own plain-text "*.syn" definitions (format below), and the
// splitting of a line into coloured TextWords.
//
// Registration: HighlightingManager.AddSyntaxModeFolder(folder) loads every *.syn file of the
// folder (a later file with the same Name replaces the earlier one);
// TextEditorControl.SetHighlighting(name) selects a mode by its Name.
//
// .syn format: UTF-8 text, one setting per line; blank lines and lines starting with ';' are
// ignored; anything else must be one of:
//   Name=DDC8                         the name SetHighlighting selects
//   Default=Black                     colour of a word that matches nothing
//   Digits=Red                        colour of a number word: 12, 0x1F, 1.5, 1.5f, 2f
//   Delimiters==.-!~@+*/%^|&<>(),;$#  each char is a word of its own
//   Span=Green /* */                  begin and end marker; the text between has that colour
//   Span=Green // EOL                 EOL: the span ends at the end of the line
//   Keywords=Blue if elif else        whole-word, case-sensitive (the line may repeat)
//   Pattern=Purple ^R[0-9]+$          .NET regex matched against a whole word (may repeat)
// A colour is a known colour name (Color.FromName) or #RRGGBB (Color.FromArgb(r, g, b)).
//
// Splitting a line (Words; Offset is the column of the word's first character):
// - a space is a TextWord.SpaceTextWord, a tab a TextWord.TabTextWord (IsWhiteSpace true);
// - outside a span, a span's begin marker starts the span and is a word of its own; inside a
//   span, the words are split at blanks only, have the span's colour, and the end marker is a
//   word of its own (so "/*$http://a.b$*/" gives "/*", "$http://a.b$", "*/"); a span without
//   end marker on its line goes on to the next lines (EOL spans end with the line);
// - outside a span, each delimiter char is a one-char word ("<<" gives "<", "<"), except a '.'
//   between digits inside a number ("1.5f" is one word);
// - a word's colour is, in this order: its keyword colour, the colour of the first pattern it
//   matches, Digits when it is a number, else Default.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ICSharpCode.TextEditor.Document
{
	public static class HighlightingManager
	{
		static readonly Dictionary<string, SyntaxMode> modes = new Dictionary<string, SyntaxMode>();

		/// <summary>
		/// Loads every *.syn file of the folder. A file that breaks the format raises a
		/// FormatException naming the file and the line.
		/// </summary>
		public static void AddSyntaxModeFolder(string folder)
		{
			string[] files = Directory.GetFiles(folder, "*.syn");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
			{
				SyntaxMode mode = SyntaxMode.Load(file);
				lock (modes)
				{
					modes[mode.Name] = mode;
				}
			}
		}

		internal static SyntaxMode FindSyntaxMode(string name)
		{
			lock (modes)
			{
				SyntaxMode mode;
				if (modes.TryGetValue(name, out mode))
				{
					return mode;
				}
			}
			throw new ArgumentException("Syntax mode '" + name + "' is not registered (HighlightingManager.AddSyntaxModeFolder loads the *.syn files)", "name");
		}
	}

	/// <summary>One syntax definition read from a .syn file.</summary>
	internal sealed class SyntaxMode
	{
		internal sealed class Span
		{
			public Color Color;
			public string Begin;
			public string End;		// null: to the end of the line
		}

		static readonly Regex numberRegex = new Regex(@"^(0[xX][0-9A-Fa-f]+|[0-9]+(\.[0-9]+)?[fF]?)$", RegexOptions.CultureInvariant);

		/// <summary>The mode of a document before SetHighlighting: black words split at blanks.</summary>
		internal static readonly SyntaxMode Plain = new SyntaxMode { Name = "Plain" };

		public string Name;
		public Color Default = Color.Black;
		public Color? Digits;
		readonly HashSet<char> delimiters = new HashSet<char>();
		readonly List<Span> spans = new List<Span>();
		readonly Dictionary<string, Color> keywords = new Dictionary<string, Color>(StringComparer.Ordinal);
		readonly List<KeyValuePair<Regex, Color>> patterns = new List<KeyValuePair<Regex, Color>>();

		internal static SyntaxMode Load(string file)
		{
			SyntaxMode mode = new SyntaxMode();
			string[] lines = File.ReadAllLines(file, Encoding.UTF8);
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length == 0 || line[0] == ';')
				{
					continue;
				}
				try
				{
					mode.ReadSetting(line);
				}
				catch (FormatException ex)
				{
					throw new FormatException(file + "(" + (i + 1) + "): " + ex.Message, ex);
				}
			}
			if (string.IsNullOrEmpty(mode.Name))
			{
				throw new FormatException(file + ": no Name= line");
			}
			return mode;
		}

		void ReadSetting(string line)
		{
			int eq = line.IndexOf('=');
			if (eq <= 0)
			{
				throw new FormatException("expected Key=value: " + line);
			}
			string key = line.Substring(0, eq).Trim();
			string value = line.Substring(eq + 1).Trim();
			string[] parts = value.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			switch (key)
			{
				case "Name":
					Name = value;
					break;
				case "Default":
					Default = ParseColor(value);
					break;
				case "Digits":
					Digits = ParseColor(value);
					break;
				case "Delimiters":
					foreach (char ch in value)
					{
						if (ch != ' ' && ch != '\t')
						{
							delimiters.Add(ch);
						}
					}
					break;
				case "Span":
					if (parts.Length != 3)
					{
						throw new FormatException("expected Span=colour begin end: " + line);
					}
					spans.Add(new Span { Color = ParseColor(parts[0]), Begin = parts[1], End = parts[2] == "EOL" ? null : parts[2] });
					break;
				case "Keywords":
					if (parts.Length < 1)
					{
						throw new FormatException("expected Keywords=colour word ...: " + line);
					}
					Color color = ParseColor(parts[0]);
					for (int i = 1; i < parts.Length; i++)
					{
						if (!keywords.ContainsKey(parts[i]))
						{
							keywords.Add(parts[i], color);
						}
					}
					break;
				case "Pattern":
					if (parts.Length < 2)
					{
						throw new FormatException("expected Pattern=colour regex: " + line);
					}
					string pattern = value.Substring(value.IndexOf(parts[0], StringComparison.Ordinal) + parts[0].Length).Trim();
					Regex regex;
					try
					{
						regex = new Regex("^(?:" + pattern + ")$", RegexOptions.CultureInvariant);
					}
					catch (ArgumentException ex)
					{
						throw new FormatException("bad regex: " + ex.Message);
					}
					patterns.Add(new KeyValuePair<Regex, Color>(regex, ParseColor(parts[0])));
					break;
				default:
					throw new FormatException("unknown setting: " + key);
			}
		}

		static Color ParseColor(string text)
		{
			if (text.Length == 7 && text[0] == '#')
			{
				int rgb;
				if (int.TryParse(text.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
				{
					return Color.FromArgb((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
				}
			}
			Color color = Color.FromName(text);
			if (!color.IsKnownColor)
			{
				throw new FormatException("unknown colour: " + text);
			}
			return color;
		}

		Color ColorOf(string word)
		{
			Color color;
			if (keywords.TryGetValue(word, out color))
			{
				return color;
			}
			foreach (KeyValuePair<Regex, Color> pattern in patterns)
			{
				if (pattern.Key.IsMatch(word))
				{
					return pattern.Value;
				}
			}
			if (Digits.HasValue && numberRegex.IsMatch(word))
			{
				return Digits.Value;
			}
			return Default;
		}

		static bool IsDigits(StringBuilder word)
		{
			if (word.Length == 0)
			{
				return false;
			}
			for (int i = 0; i < word.Length; i++)
			{
				if (word[i] < '0' || word[i] > '9')
				{
					return false;
				}
			}
			return true;
		}

		static bool At(string text, int index, int end, string marker)
		{
			return index + marker.Length <= end && string.CompareOrdinal(text, index, marker, 0, marker.Length) == 0;
		}

		/// <summary>
		/// Splits text[start, start + length) (one line without its break) into words. span is
		/// the span still open from the line before (null if none) and, on return, the span
		/// still open at the end of this line.
		/// </summary>
		internal List<TextWord> Split(string text, int start, int length, ref Span span)
		{
			List<TextWord> words = new List<TextWord>();
			int end = start + length;
			StringBuilder word = new StringBuilder();
			int wordStart = 0;
			int i = start;
			while (i < end)
			{
				char ch = text[i];
				if (ch == ' ' || ch == '\t')
				{
					Flush(words, word, wordStart, span);
					Color blank = span != null ? span.Color : Default;
					if (ch == ' ')
					{
						words.Add(new TextWord.SpaceTextWord(i - start, blank));
					}
					else
					{
						words.Add(new TextWord.TabTextWord(i - start, blank));
					}
					i++;
					continue;
				}
				if (span != null)
				{
					if (span.End != null && At(text, i, end, span.End))
					{
						Flush(words, word, wordStart, span);
						words.Add(new TextWord(span.End, i - start, span.Color));
						i += span.End.Length;
						span = null;
						continue;
					}
				}
				else
				{
					Span begun = null;
					foreach (Span s in spans)
					{
						if (At(text, i, end, s.Begin))
						{
							begun = s;
							break;
						}
					}
					if (begun != null)
					{
						Flush(words, word, wordStart, null);
						words.Add(new TextWord(begun.Begin, i - start, begun.Color));
						i += begun.Begin.Length;
						span = begun;
						continue;
					}
					if (delimiters.Contains(ch) && !(ch == '.' && IsDigits(word) && i + 1 < end && char.IsDigit(text[i + 1])))
					{
						Flush(words, word, wordStart, null);
						words.Add(new TextWord(ch.ToString(), i - start, ColorOf(ch.ToString())));
						i++;
						continue;
					}
				}
				if (word.Length == 0)
				{
					wordStart = i - start;
				}
				word.Append(ch);
				i++;
			}
			Flush(words, word, wordStart, span);
			if (span != null && span.End == null)
			{
				span = null;
			}
			return words;
		}

		void Flush(List<TextWord> words, StringBuilder word, int wordStart, Span span)
		{
			if (word.Length == 0)
			{
				return;
			}
			string text = word.ToString();
			words.Add(new TextWord(text, wordStart, span != null ? span.Color : ColorOf(text)));
			word.Length = 0;
		}
	}
}

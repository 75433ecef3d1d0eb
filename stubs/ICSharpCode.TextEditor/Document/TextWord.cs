// Stand-in for ICSharpCode.TextEditor.Document.TextWord and its nested SpaceTextWord and
// TabTextWord: one highlighted word of a line.
using System.Drawing;

namespace ICSharpCode.TextEditor.Document
{
	public class TextWord
	{
		/// <summary>A single space; IsWhiteSpace is true.</summary>
		public sealed class SpaceTextWord : TextWord
		{
			internal SpaceTextWord(int offset, Color color) : base(" ", offset, color)
			{
			}

			public override bool IsWhiteSpace
			{
				get { return true; }
			}
		}

		/// <summary>A single tab; IsWhiteSpace is true.</summary>
		public sealed class TabTextWord : TextWord
		{
			internal TabTextWord(int offset, Color color) : base("\t", offset, color)
			{
			}

			public override bool IsWhiteSpace
			{
				get { return true; }
			}
		}

		internal TextWord(string word, int offset, Color color)
		{
			Word = word;
			Offset = offset;
			Color = color;
		}

		/// <summary>The text of the word.</summary>
		public string Word { get; private set; }

		/// <summary>The column of the word's first character in its line.</summary>
		public int Offset { get; private set; }

		public int Length
		{
			get { return Word.Length; }
		}

		/// <summary>The colour the active syntax mode gives the word.</summary>
		public Color Color { get; private set; }

		public virtual bool IsWhiteSpace
		{
			get { return false; }
		}

		public override string ToString()
		{
			return "[TextWord: Word = " + Word + ", Offset = " + Offset + ", Color = " + Color + "]";
		}
	}
}

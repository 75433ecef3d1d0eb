// Stand-in for ICSharpCode.TextEditor.TextLocation: a (column, line) position in a document,
// both zero-based; the column counts characters (a tab is one column).
using System;

namespace ICSharpCode.TextEditor
{
	public struct TextLocation : IEquatable<TextLocation>
	{
		int column;
		int line;

		public TextLocation(int column, int line)
		{
			this.column = column;
			this.line = line;
		}

		public int Column
		{
			get { return column; }
			set { column = value; }
		}

		public int Line
		{
			get { return line; }
			set { line = value; }
		}

		public bool Equals(TextLocation other)
		{
			return column == other.column && line == other.line;
		}

		public override bool Equals(object obj)
		{
			return obj is TextLocation && Equals((TextLocation)obj);
		}

		public override int GetHashCode()
		{
			return (line << 10) ^ column;
		}

		public static bool operator ==(TextLocation a, TextLocation b)
		{
			return a.Equals(b);
		}

		public static bool operator !=(TextLocation a, TextLocation b)
		{
			return !a.Equals(b);
		}

		public override string ToString()
		{
			return "(Line " + line + ", Col " + column + ")";
		}
	}
}

// Stand-in for ICSharpCode.TextEditor.Document.TextMarker, TextMarkerType and MarkerStrategy:
// coloured ranges drawn over the text (a SolidBlock background or a WaveLine underline).
using System.Collections.Generic;
using System.Drawing;

namespace ICSharpCode.TextEditor.Document
{
	public enum TextMarkerType
	{
		SolidBlock,
		WaveLine
	}

	public class TextMarker
	{
		public TextMarker(int offset, int length, TextMarkerType textMarkerType, Color color)
		{
			Offset = offset;
			Length = length;
			TextMarkerType = textMarkerType;
			Color = color;
		}

		/// <summary>foreColor is the colour the marked text is drawn in.</summary>
		public TextMarker(int offset, int length, TextMarkerType textMarkerType, Color color, Color foreColor) : this(offset, length, textMarkerType, color)
		{
			ForeColor = foreColor;
			OverrideForeColor = true;
		}

		public int Offset { get; internal set; }

		public int Length { get; private set; }

		public TextMarkerType TextMarkerType { get; private set; }

		public Color Color { get; private set; }

		public Color ForeColor { get; private set; }

		public bool OverrideForeColor { get; private set; }
	}

	/// <summary>The markers of a document; they move with the text after them.</summary>
	public sealed class MarkerStrategy
	{
		readonly List<TextMarker> markers = new List<TextMarker>();

		internal MarkerStrategy()
		{
		}

		internal IList<TextMarker> Markers
		{
			get { return markers; }
		}

		public void AddMarker(TextMarker marker)
		{
			markers.Add(marker);
		}

		public void RemoveAllMarker()
		{
			markers.Clear();
		}

		internal void Moved(int offset, int removed, int inserted)
		{
			foreach (TextMarker marker in markers)
			{
				if (marker.Offset >= offset + removed)
				{
					marker.Offset += inserted - removed;
				}
				else if (marker.Offset > offset)
				{
					marker.Offset = offset;
				}
			}
		}
	}
}

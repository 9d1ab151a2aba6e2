/*
 * The layout of a text mesh as it was made: the length of its longest line, its number of lines and
 * its scale. Taken by TextMeshFormatter.GetTemplate before any text is written to the mesh.
 */
using UnityEngine;

namespace peldador.Utils.Text
{
	public class TextMeshFormatTemplate
	{
		public TextMeshFormatTemplate(int lineLength, int lineCount, Vector3 scale)
		{
			LineLength = lineLength;
			LineCount = lineCount;
			Scale = scale;
		}

		public int LineLength { get; private set; }

		public int LineCount { get; private set; }

		public Vector3 Scale { get; private set; }
	}
}

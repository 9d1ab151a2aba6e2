/*
 * Fits texts into the box of a text mesh as it was laid out. GetTemplate reads that box from the
 * mesh's text (longest line in characters by number of lines). FormatTextMeshFollowingTemplate breaks
 * a text into lines at spaces (and at its own line breaks); when it does not fit in the box (too many
 * lines, or a word longer than a line), the lines are made longer and the mesh smaller, just enough
 * for them to fit. The result is written to the mesh and returned.
 */
using System.Collections.Generic;
using peldador.tk2d;

namespace peldador.Utils.Text
{
	public static class TextMeshFormatter
	{
		public static TextMeshFormatTemplate GetTemplate(Tk2dTextMeshContainer container)
		{
			string[] lines = container.Text.Split('\n');
			return new TextMeshFormatTemplate(Longest(lines), lines.Length, container.Scale);
		}

		public static string FormatTextMeshFollowingTemplate(Tk2dTextMeshContainer container, string text, TextMeshFormatTemplate template)
		{
			string formatted = text;
			float shrink = 1f;
			if (template.LineLength > 0)
			{
				// Shrinking the mesh by LineLength / width makes room for width characters a line
				// and LineCount * width / LineLength lines.
				int width = template.LineLength;
				List<string> lines = Wrap(text, width);
				while (lines.Count * template.LineLength > template.LineCount * width || Longest(lines) > width)
				{
					lines = Wrap(text, ++width);
				}
				formatted = string.Join("\n", lines);
				shrink = (float)template.LineLength / width;
			}
			container.Scale = template.Scale * shrink;
			container.Text = formatted;
			return formatted;
		}

		private static int Longest(IEnumerable<string> lines)
		{
			int longest = 0;
			foreach (string line in lines)
			{
				longest = System.Math.Max(longest, line.Length);
			}
			return longest;
		}

		private static List<string> Wrap(string text, int width)
		{
			var lines = new List<string>();
			foreach (string paragraph in text.Split('\n'))
			{
				string line = string.Empty;
				foreach (string word in paragraph.Split(' '))
				{
					if (line.Length > 0 && line.Length + 1 + word.Length > width)
					{
						lines.Add(line);
						line = word;
					}
					else
					{
						line = line.Length > 0 ? line + " " + word : word;
					}
				}
				lines.Add(line);
			}
			return lines;
		}
	}
}

/*
 * Writes the lines to a file, creating its folder first; the FileMode decides whether the file is
 * created, truncated or appended to.
 */
using System.IO;

public class CSVParser
{
	public static void SaveFile(string path, string[] lines, FileMode mode)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using (FileStream Stream = new FileStream(path, mode, FileAccess.Write))
		using (StreamWriter Writer = new StreamWriter(Stream))
		{
			for (int i = 0; i < lines.Length; i++)
			{
				Writer.WriteLine(lines[i]);
			}
		}
	}
}

// Stand-in for the MAT-file library the suite used: writes MAT-file level 5 files (little endian)
// holding real double matrices, written from the published format description.
using System;
using System.IO;
using System.Text;

namespace MatFileIO
{
	/// <summary>
	/// Creates a MAT-file (level 5): the constructor writes the 128-byte header, WriteVar adds a
	/// double matrix. Each call opens and closes the file, so nothing is left to flush.
	/// </summary>
	public class MatFileWriter
	{
		private string mFileName;

		/// <summary>
		/// Creates (or empties) the file and writes its header with the given descriptive text.
		/// </summary>
		public MatFileWriter(string fileName, string headerText)
		{
			mFileName = fileName;
			byte[] header = new byte[128];
			for (int i = 0; i < 116; i++)
				header[i] = (byte)' ';
			byte[] text = Encoding.ASCII.GetBytes(headerText ?? "");
			Array.Copy(text, header, Math.Min(text.Length, 116));
			// Bytes 116-123: no subsystem data. Version 0x0100, then the endian indicator "IM".
			header[124] = 0x00;
			header[125] = 0x01;
			header[126] = (byte)'I';
			header[127] = (byte)'M';
			File.WriteAllBytes(fileName, header);
		}

		/// <summary>
		/// Adds the matrix rows x cols whose values are given column by column.
		/// </summary>
		public void WriteVar(string name, double[] data, int rows, int cols)
		{
			MatElement.Append(mFileName, name, data, rows, cols);
		}
	}

	/// <summary>
	/// Adds double matrices to the end of an existing MAT-file (level 5, little endian).
	/// </summary>
	public class MatFileAppender
	{
		private string mFileName;

		public MatFileAppender(string fileName)
		{
			mFileName = fileName;
		}

		/// <summary>
		/// Adds the matrix rows x cols whose values are given column by column.
		/// </summary>
		public void AppendVar(string name, double[] data, int rows, int cols)
		{
			MatElement.Append(mFileName, name, data, rows, cols);
		}
	}

	/// <summary>
	/// Codes of the MAT-file level 5 format shared by the writer and the reader.
	/// </summary>
	internal static class MatElement
	{
		public const int miINT8 = 1, miUINT8 = 2, miINT16 = 3, miUINT16 = 4, miINT32 = 5, miUINT32 = 6,
			miSINGLE = 7, miDOUBLE = 9, miINT64 = 12, miUINT64 = 13, miMATRIX = 14, miCOMPRESSED = 15;
		public const int mxDOUBLE_CLASS = 6;

		/// <summary>
		/// Writes one miMATRIX element (flags, dimensions, name, real part) at the end of the file.
		/// </summary>
		public static void Append(string fileName, string name, double[] data, int rows, int cols)
		{
			byte[] nameBytes = Encoding.ASCII.GetBytes(name ?? "");
			int count = rows * cols;
			int size = 16 + 16 + 8 + Padded(nameBytes.Length) + 8 + 8 * count;
			using (FileStream stream = new FileStream(fileName, FileMode.Append, FileAccess.Write))
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write(miMATRIX);
				writer.Write(size);
				writer.Write(miUINT32);
				writer.Write(8);
				writer.Write(mxDOUBLE_CLASS);
				writer.Write(0);
				writer.Write(miINT32);
				writer.Write(8);
				writer.Write(rows);
				writer.Write(cols);
				writer.Write(miINT8);
				writer.Write(nameBytes.Length);
				writer.Write(nameBytes);
				writer.Write(new byte[Padded(nameBytes.Length) - nameBytes.Length]);
				writer.Write(miDOUBLE);
				writer.Write(8 * count);
				for (int i = 0; i < count; i++)
					writer.Write(data[i]);
			}
		}

		/// <summary>
		/// Length rounded up to the 8-byte boundary every element ends on.
		/// </summary>
		public static int Padded(int length)
		{
			return (length + 7) & ~7;
		}
	}
}

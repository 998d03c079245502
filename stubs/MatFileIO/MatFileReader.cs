// Stand-in for the MAT-file library the suite used: reads the numeric matrices of a MAT-file
// level 5 (little endian, plain or compressed elements), written from the published format
// description.
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace MatFileIO
{
	/// <summary>
	/// One numeric matrix of a MAT-file: its name, size and where it lies in the file.
	/// </summary>
	public class VarInfo
	{
		internal string mName;
		internal int mRows;
		internal int mCols;
		internal long mOffset;

		/// <summary>
		/// The name and size, e.g. "data (1 x 256)", as a list of variables shows them.
		/// </summary>
		public override string ToString()
		{
			return mName + " (" + mRows + " x " + mCols + ")";
		}
	}

	/// <summary>
	/// Lists and reads the two-dimensional numeric matrices of a MAT-file (level 5). Other
	/// variables (text, cells, structures, sparse or more than two dimensions) are passed over.
	/// </summary>
	public class MatFileReader
	{
		private string mFileName;

		public MatFileReader(string fileName)
		{
			mFileName = fileName;
		}

		/// <summary>
		/// The matrices of the file, in file order.
		/// </summary>
		public VarInfo[] GetVarInfoList()
		{
			ArrayList list = new ArrayList();
			using (FileStream stream = File.OpenRead(mFileName))
			{
				long offset = 128;
				while (offset + 8 <= stream.Length)
				{
					VarInfo info = new VarInfo();
					info.mOffset = offset;
					byte[] element = ReadElement(stream, ref offset);
					if (Parse(element, info, false) != null)
						list.Add(info);
				}
			}
			return (VarInfo[])list.ToArray(typeof(VarInfo));
		}

		/// <summary>
		/// The values of the matrix as [row, column], or null if it cannot be read.
		/// </summary>
		public double[,] VarRead(VarInfo v)
		{
			using (FileStream stream = File.OpenRead(mFileName))
			{
				long offset = v.mOffset;
				return Parse(ReadElement(stream, ref offset), new VarInfo(), true);
			}
		}

		/// <summary>
		/// Reads the element at offset (inflating a compressed one) and moves offset past it.
		/// The result starts with the element's own tag.
		/// </summary>
		private static byte[] ReadElement(FileStream stream, ref long offset)
		{
			stream.Position = offset;
			BinaryReader reader = new BinaryReader(stream);
			int type = reader.ReadInt32();
			int size = reader.ReadInt32();
			byte[] data = reader.ReadBytes(size);
			offset += 8 + (type == MatElement.miCOMPRESSED ? size : MatElement.Padded(size));
			if (type != MatElement.miCOMPRESSED)
			{
				byte[] element = new byte[8 + data.Length];
				Array.Copy(BitConverter.GetBytes(type), 0, element, 0, 4);
				Array.Copy(BitConverter.GetBytes(size), 0, element, 4, 4);
				Array.Copy(data, 0, element, 8, data.Length);
				return element;
			}
			// A zlib stream: 2 bytes of header before the deflate data.
			using (DeflateStream inflater = new DeflateStream(new MemoryStream(data, 2, data.Length - 2), CompressionMode.Decompress))
			using (MemoryStream plain = new MemoryStream())
			{
				inflater.CopyTo(plain);
				return plain.ToArray();
			}
		}

		/// <summary>
		/// Fills info from a miMATRIX element; returns its values (or, with readData false, an
		/// empty array) if it is a two-dimensional numeric matrix, else null.
		/// </summary>
		private static double[,] Parse(byte[] element, VarInfo info, bool readData)
		{
			int pos = 0;
			int type, size, dataPos;
			NextTag(element, ref pos, out type, out size, out dataPos);
			if (type != MatElement.miMATRIX)
				return null;
			NextTag(element, ref pos, out type, out size, out dataPos);
			int mxClass = element[dataPos];
			// Numeric classes run from mxDOUBLE_CLASS (6) to mxUINT64_CLASS (15).
			if (mxClass < MatElement.mxDOUBLE_CLASS || mxClass > 15)
				return null;
			NextTag(element, ref pos, out type, out size, out dataPos);
			if (size != 8)
				return null;
			info.mRows = BitConverter.ToInt32(element, dataPos);
			info.mCols = BitConverter.ToInt32(element, dataPos + 4);
			NextTag(element, ref pos, out type, out size, out dataPos);
			info.mName = Encoding.ASCII.GetString(element, dataPos, size);
			if (!readData)
				return new double[0, 0];
			NextTag(element, ref pos, out type, out size, out dataPos);
			double[,] values = new double[info.mRows, info.mCols];
			for (int i = 0; i < info.mRows * info.mCols; i++)
				values[i % info.mRows, i / info.mRows] = ReadNumber(element, dataPos, type, i);
			return values;
		}

		/// <summary>
		/// Reads the tag at pos (full or small format) and moves pos to the next element.
		/// </summary>
		private static void NextTag(byte[] element, ref int pos, out int type, out int size, out int dataPos)
		{
			type = BitConverter.ToInt32(element, pos);
			if ((type >> 16) != 0)
			{
				// Small data element: size in the upper 16 bits, up to 4 bytes of data in the tag.
				size = type >> 16;
				type &= 0xFFFF;
				dataPos = pos + 4;
				pos += 8;
				return;
			}
			size = BitConverter.ToInt32(element, pos + 4);
			dataPos = pos + 8;
			// The matrix element holds the others: step into it rather than over it.
			pos += type == MatElement.miMATRIX ? 8 : 8 + MatElement.Padded(size);
		}

		/// <summary>
		/// The index-th value of an array of the given MAT data type, as a double.
		/// </summary>
		private static double ReadNumber(byte[] data, int start, int type, int index)
		{
			switch (type)
			{
				case MatElement.miINT8: return (sbyte)data[start + index];
				case MatElement.miUINT8: return data[start + index];
				case MatElement.miINT16: return BitConverter.ToInt16(data, start + 2 * index);
				case MatElement.miUINT16: return BitConverter.ToUInt16(data, start + 2 * index);
				case MatElement.miINT32: return BitConverter.ToInt32(data, start + 4 * index);
				case MatElement.miUINT32: return BitConverter.ToUInt32(data, start + 4 * index);
				case MatElement.miSINGLE: return BitConverter.ToSingle(data, start + 4 * index);
				case MatElement.miINT64: return BitConverter.ToInt64(data, start + 8 * index);
				case MatElement.miUINT64: return BitConverter.ToUInt64(data, start + 8 * index);
				default: return BitConverter.ToDouble(data, start + 8 * index);
			}
		}
	}
}

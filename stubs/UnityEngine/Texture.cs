// Stand-in for Unity's textures: a Texture has a size and sampling settings and no pixels; a Texture2D
// "encodes" as a blank PNG of its size and takes its size from a PNG it loads; nothing is drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture : Object
	{
		internal int widthValue;
		internal int heightValue;

		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;

		public int width
		{
			get { return widthValue; }
		}

		public int height
		{
			get { return heightValue; }
		}
	}

	public class Texture2D : Texture
	{
		// A blank placeholder (as Resources makes for missing art) is Unity's smallest size.
		public Texture2D() : this(4, 4)
		{
		}

		public Texture2D(int width, int height)
		{
			widthValue = width;
			heightValue = height;
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
		{
		}

		// Reads from the active render target: nothing was drawn, so no pixel changes.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		// A PNG of the texture's size, every pixel blank (black, opaque).
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteBigEndian(header, 0, (uint)widthValue);
			WriteBigEndian(header, 4, (uint)heightValue);
			header[8] = 8;
			header[9] = 2;
			WriteChunk(png, "IHDR", header);
			MemoryStream packed = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(packed, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + widthValue * 3];
				for (int y = 0; y < heightValue; y++)
				{
					zlib.Write(row, 0, row.Length);
				}
			}
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// Takes the size from a PNG's header; false (the texture unchanged) for other data.
		public bool LoadImage(byte[] data)
		{
			byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data == null || data.Length < 24)
			{
				return false;
			}
			for (int i = 0; i < signature.Length; i++)
			{
				if (data[i] != signature[i])
				{
					return false;
				}
			}
			widthValue = (int)ReadBigEndian(data, 16);
			heightValue = (int)ReadBigEndian(data, 20);
			return true;
		}

		static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] length = new byte[4];
			WriteBigEndian(length, 0, (uint)data.Length);
			png.Write(length, 0, 4);
			byte[] typed = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++)
			{
				typed[i] = (byte)type[i];
			}
			Array.Copy(data, 0, typed, 4, data.Length);
			png.Write(typed, 0, typed.Length);
			byte[] crc = new byte[4];
			WriteBigEndian(crc, 0, Crc32(typed));
			png.Write(crc, 0, 4);
		}

		internal static uint Crc32(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			return ~crc;
		}

		static void WriteBigEndian(byte[] buffer, int offset, uint value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		static uint ReadBigEndian(byte[] buffer, int offset)
		{
			return (uint)(buffer[offset] << 24 | buffer[offset + 1] << 16 | buffer[offset + 2] << 8 | buffer[offset + 3]);
		}
	}

	// A render target a camera can draw into; nothing is drawn, so it only has a size.
	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture()
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
			widthValue = width;
			heightValue = height;
		}
	}
}

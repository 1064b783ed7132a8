// Stand-in for UnityEngine (Unity engine): Texture and Texture2D with real pixels (Get/SetPixels, ReadPixels from a blank screen),
// PNG encoding (EncodeToPNG) and decoding of 8-bit PNGs (LoadImage; other images only give their size).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		internal int m_Width, m_Height;

		public int width => m_Width;
		public int height => m_Height;
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D() { }
		public Texture2D(int width, int height) { Fill(width, height, Color.clear); }
		/// <summary>
		/// format and mipmap are ignored, so every texture keeps four float channels, while in
		/// Unity an RGB24 texture has no alpha and an Alpha8 texture has no color.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		internal void Fill(int w, int h, Color c)
		{
			m_Width = Math.Max(0, w);
			m_Height = Math.Max(0, h);
			m_Pixels = new Color[m_Width * m_Height];
			Array.Fill(m_Pixels, c);
		}

		Color[] Pixels => m_Pixels ??= new Color[m_Width * m_Height];

		/// <summary>
		/// Coordinates are always clamped to the edge here, while Unity clamps or repeats them
		/// according to the texture's wrap mode.
		/// </summary>
		internal Color GetPixel(int x, int y) => Pixels[Mathf.Clamp(y, 0, m_Height - 1) * m_Width + Mathf.Clamp(x, 0, m_Width - 1)];
		void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) Pixels[y * m_Width + x] = c; }

		public Color[] GetPixels() => (Color[])Pixels.Clone();

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors.Length != m_Width * m_Height)
				throw new ArgumentException("Texture2D.SetPixels: array size does not match the texture.");
			m_Pixels = (Color[])colors.Clone();
		}

		// The screen is never drawn, so what is read is a blank (clear) area.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int j = 0; j < (int)source.height; j++)
				for (int i = 0; i < (int)source.width; i++)
					SetPixel(destX + i, destY + j, Color.clear);
		}

		/// <summary>
		/// Does nothing here, while Unity uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }

		/// <summary>
		/// Always writes an 8-bit RGBA PNG (color type 6), whatever format was asked for, while
		/// Unity leaves out the alpha channel for RGB24 textures.
		/// </summary>
		public byte[] EncodeToPNG()
		{
			Color[] px = Pixels;
			var raw = new MemoryStream();
			for (int y = m_Height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < m_Width; x++)
				{
					Color32 c = px[y * m_Width + x];
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
				}
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true))
				raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
			var ihdr = new byte[13];
			WriteBE(ihdr, 0, m_Width);
			WriteBE(ihdr, 4, m_Height);
			ihdr[8] = 8;
			ihdr[9] = 6;
			WriteChunk(png, "IHDR", ihdr);
			WriteChunk(png, "IDAT", z.ToArray());
			WriteChunk(png, "IEND", Array.Empty<byte>());
			return png.ToArray();
		}

		// PNG: 8-bit gray, RGB, palette, gray+alpha or RGBA, not interlaced, decoded to pixels; other PNGs and JPEGs: size only.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24)
				return false;
			if (data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
			{
				int w = ReadBE(data, 16), h = ReadBE(data, 20);
				Fill(w, h, Color.white);
				DecodePng(data);
				return true;
			}
			if (data[0] == 0xFF && data[1] == 0xD8)
				for (int i = 2; i + 8 < data.Length;)
				{
					if (data[i] != 0xFF) { i++; continue; }
					byte marker = data[i + 1];
					if (marker >= 0xC0 && marker <= 0xC3)
					{
						Fill((data[i + 7] << 8) | data[i + 8], (data[i + 5] << 8) | data[i + 6], Color.white);
						return true;
					}
					i += 2 + ((data[i + 2] << 8) | data[i + 3]);
				}
			return false;
		}

		void DecodePng(byte[] data)
		{
			int depth = data[24], colorType = data[25], interlace = data[28];
			if (depth != 8 || interlace != 0)
				return;
			int channels = colorType == 0 ? 1 : colorType == 2 ? 3 : colorType == 3 ? 1 : colorType == 4 ? 2 : colorType == 6 ? 4 : 0;
			if (channels == 0)
				return;
			var idat = new MemoryStream();
			byte[] palette = null, trns = null;
			for (int pos = 8; pos + 8 <= data.Length;)
			{
				int len = ReadBE(data, pos);
				string type = Encoding.ASCII.GetString(data, pos + 4, 4);
				if (type == "IDAT") idat.Write(data, pos + 8, len);
				else if (type == "PLTE") palette = data.AsSpan(pos + 8, len).ToArray();
				else if (type == "tRNS") trns = data.AsSpan(pos + 8, len).ToArray();
				pos += 12 + len;
			}
			idat.Position = 0;
			var raw = new MemoryStream();
			using (var zs = new ZLibStream(idat, CompressionMode.Decompress))
				zs.CopyTo(raw);
			byte[] buf = raw.ToArray();
			int stride = m_Width * channels;
			var prev = new byte[stride];
			var cur = new byte[stride];
			for (int y = 0, p = 0; y < m_Height && p + 1 + stride <= buf.Length; y++, p += 1 + stride)
			{
				byte filter = buf[p];
				for (int i = 0; i < stride; i++)
				{
					int a = i >= channels ? cur[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
					int v = buf[p + 1 + i];
					switch (filter)
					{
						case 1: v += a; break;
						case 2: v += b; break;
						case 3: v += (a + b) / 2; break;
						case 4: { int pa = Math.Abs(b - c), pb = Math.Abs(a - c), pc = Math.Abs(a + b - 2 * c); v += pa <= pb && pa <= pc ? a : pb <= pc ? b : c; break; }
					}
					cur[i] = (byte)v;
				}
				for (int x = 0; x < m_Width; x++)
				{
					int o = x * channels;
					Color32 col;
					switch (colorType)
					{
						case 0: col = new Color32(cur[o], cur[o], cur[o], 255); break;
						case 2: col = new Color32(cur[o], cur[o + 1], cur[o + 2], 255); break;
						case 3:
						{
							int idx = cur[o];
							col = palette != null && idx * 3 + 2 < palette.Length
								? new Color32(palette[idx * 3], palette[idx * 3 + 1], palette[idx * 3 + 2], trns != null && idx < trns.Length ? trns[idx] : (byte)255)
								: new Color32(0, 0, 0, 255);
							break;
						}
						case 4: col = new Color32(cur[o], cur[o], cur[o], cur[o + 1]); break;
						default: col = new Color32(cur[o], cur[o + 1], cur[o + 2], cur[o + 3]); break;
					}
					m_Pixels[(m_Height - 1 - y) * m_Width + x] = col;
				}
				(prev, cur) = (cur, prev);
			}
		}

		static int ReadBE(byte[] d, int o) => (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3];

		static void WriteBE(byte[] d, int o, int v)
		{
			d[o] = (byte)(v >> 24); d[o + 1] = (byte)(v >> 16); d[o + 2] = (byte)(v >> 8); d[o + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] body)
		{
			var len = new byte[4];
			WriteBE(len, 0, body.Length);
			s.Write(len);
			byte[] t = Encoding.ASCII.GetBytes(type);
			s.Write(t);
			s.Write(body);
			uint crc = Crc(Crc(0xFFFFFFFFu, t), body) ^ 0xFFFFFFFFu;
			var c = new byte[4];
			WriteBE(c, 0, (int)crc);
			s.Write(c);
		}

		static uint Crc(uint crc, byte[] bytes)
		{
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
			}
			return crc;
		}
	}
}

// Stand-in for Unity's textures and sprites with real pixels: Texture2D keeps its colours row by row from
// the bottom (index y × width + x) and writes real PNG files; RenderTexture holds its own pixels.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal Color[] pixels;
		public int width { get; protected set; }
		public int height { get; protected set; }

		protected Texture (int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture (int width, int height, int depth) : base (width, height) { }
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) : base (width, height) { }
		/// <summary>
		/// The format and mipmap arguments are ignored, so the texture always holds a single level
		/// of Color values. Unity builds a mip chain when mipmap is true.
		/// </summary>
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) : base (width, height) { }

		// Reads outside the texture clamp to its edge; writes outside it are dropped.
		public Color GetPixel (int x, int y)
		{
			return pixels [Mathf.Clamp (y, 0, height - 1) * width + Mathf.Clamp (x, 0, width - 1)];
		}

		public void SetPixel (int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) {
				pixels [y * width + x] = color;
			}
		}

		public Color[] GetPixels () { return (Color[])pixels.Clone (); }

		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight) { return GetPixels (x, y, blockWidth, blockHeight, 0); }

		// As in Unity, a block that does not lie inside the texture is an error.
		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight, int miplevel)
		{
			// miplevel is ignored and level 0 is always read, whereas Unity reads the requested
			// mip level.
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height) {
				throw new ArgumentException ("Texture rectangle is out of bounds");
			}
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) {
				for (int i = 0; i < blockWidth; i++) {
					block [j * blockWidth + i] = GetPixel (x + i, y + j);
				}
			}
			return block;
		}

		public void SetPixels (Color[] colors) { Array.Copy (colors, pixels, Math.Min (colors.Length, pixels.Length)); }

		public void SetPixels (int x, int y, int blockWidth, int blockHeight, Color[] colors) { SetPixels (x, y, blockWidth, blockHeight, colors, 0); }

		public void SetPixels (int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
		{
			for (int j = 0; j < blockHeight; j++) {
				for (int i = 0; i < blockWidth; i++) {
					SetPixel (x + i, y + j, colors [j * blockWidth + i]);
				}
			}
		}

		public void Apply () { }

		// Copies the rectangle of RenderTexture.active to (x, y) of this texture.
		public void ReadPixels (Rect source, int x, int y)
		{
			Texture from = RenderTexture.active;
			for (int j = 0; j < (int)source.height; j++) {
				for (int i = 0; i < (int)source.width; i++) {
					int sx = (int)source.x + i, sy = (int)source.y + j;
					if (sx < from.width && sy < from.height) {
						SetPixel (x + i, y + j, from.pixels [sy * from.width + sx]);
					}
				}
			}
		}

		// An 8-bit RGBA PNG, top row first as the format wants.
		public byte[] EncodeToPNG ()
		{
			MemoryStream raw = new MemoryStream ();
			for (int y = height - 1; y >= 0; y--) {
				raw.WriteByte (0);
				for (int x = 0; x < width; x++) {
					Color c = pixels [y * width + x];
					foreach (float v in new[] { c.r, c.g, c.b, c.a }) {
						raw.WriteByte ((byte)Math.Round (Mathf.Clamp01 (v) * 255));
					}
				}
			}
			MemoryStream idat = new MemoryStream ();
			using (ZLibStream z = new ZLibStream (idat, CompressionLevel.Optimal, true)) {
				raw.WriteTo (z);
			}
			MemoryStream png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian (header, 0, (uint)width);
			BigEndian (header, 4, (uint)height);
			header [8] = 8;
			header [9] = 6;
			Chunk (png, "IHDR", header);
			Chunk (png, "IDAT", idat.ToArray ());
			Chunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}

		static void BigEndian (byte[] buffer, int at, uint value)
		{
			for (int i = 0; i < 4; i++) {
				buffer [at + i] = (byte)(value >> (24 - 8 * i));
			}
		}

		static void Chunk (Stream png, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) {
				body [i] = (byte)type [i];
			}
			data.CopyTo (body, 4);
			byte[] word = new byte[4];
			BigEndian (word, 0, (uint)data.Length);
			png.Write (word, 0, 4);
			png.Write (body, 0, body.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			BigEndian (word, 0, ~crc);
			png.Write (word, 0, 4);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The pivot argument is not kept, unlike Unity's Sprite, which stores it.
			return new Sprite { texture = texture, rect = rect };
		}
	}
}

// Stand-in for the Unity engine's Texture2D (not the engine's code): an image whose pixels stay blank (opaque
// black); nothing is ever drawn into it, but EncodeToPNG writes a real PNG file of them.
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	public class Texture2D : Texture {
		private static uint[] crcTable;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}

		// Nothing is rendered, so the pixels read from the screen are blank: they stay as they are.
		public void ReadPixels(Rect source, int destX, int destY) {
		}

		// An 8-bit RGB PNG of the (black) pixels.
		public byte[] EncodeToPNG() {
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A });
			var header = new MemoryStream();
			WriteBigEndian(header, (uint)width);
			WriteBigEndian(header, (uint)height);
			header.Write(new byte[] { 8, 2, 0, 0, 0 }); // bit depth 8, colour type RGB, deflate, no filter, no interlace
			WriteChunk(png, "IHDR", header.ToArray());
			var data = new MemoryStream();
			using (var zlib = new ZLibStream(data, CompressionLevel.Optimal, true)) {
				var row = new byte[1 + width * 3]; // filter type 0, then the black pixels
				for (int y = 0; y < height; y++) {
					zlib.Write(row);
				}
			}
			WriteChunk(png, "IDAT", data.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteChunk(Stream s, string type, byte[] data) {
			var body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) {
				body[i] = (byte)type[i];
			}
			data.CopyTo(body, 4);
			WriteBigEndian(s, (uint)data.Length);
			s.Write(body);
			WriteBigEndian(s, Crc32(body));
		}

		private static void WriteBigEndian(Stream s, uint v) {
			s.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
		}

		private static uint Crc32(byte[] bytes) {
			if (crcTable == null) {
				var table = new uint[256];
				for (uint n = 0; n < 256; n++) {
					uint c = n;
					for (int k = 0; k < 8; k++) {
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					}
					table[n] = c;
				}
				crcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in bytes) {
				crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			}
			return crc ^ 0xFFFFFFFFu;
		}
	}
}

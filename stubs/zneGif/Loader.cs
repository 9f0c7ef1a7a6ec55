// Stand-in for the zneGif GIF decoder: a real decoder written from the GIF89a format, with the members the game reads.
using System;
using System.IO;
using System.Collections.Generic;

namespace zneGif {
	public struct Color { public byte r, g, b; }

	public class LogicalScreenDesc { public int image_width, image_height; }

	public class GraphicControlExtension { public bool transparent_color_flag; public int transparent_color; }

	public class ImageDesc {
		public int image_left, image_top, image_width, image_height;
		public bool local_color_table_flag;
		public Color[] local_color_table;
	}

	public class Image { public ImageDesc desc; public byte[] data; }

	public class Frame { public Image _image; public GraphicControlExtension _GCE_data; }

	public class Loader {
		public LogicalScreenDesc _logical_screen_desc;
		public Color[] _global_color_table;
		public List<Frame> _frames = new List<Frame>();
		BinaryReader r;

		public bool Load(Stream stream) {
			r = new BinaryReader(stream);
			try {
				return Read();
			} catch (Exception e) when (e is IOException || e is InvalidDataException || e is OverflowException) {
				return false;
			}
		}

		bool Read() {
			string sig = new string(Array.ConvertAll(Bytes(6), b => (char)b));
			if (sig != "GIF87a" && sig != "GIF89a") return false;
			_logical_screen_desc = new LogicalScreenDesc { image_width = r.ReadUInt16(), image_height = r.ReadUInt16() };
			int packed = r.ReadByte();
			Bytes(2);
			if ((packed & 0x80) != 0) _global_color_table = Table(packed);
			GraphicControlExtension gce = new GraphicControlExtension();
			while (true) {
				int block = r.ReadByte();
				if (block == 0x3B) break;
				if (block == 0x21) {
					int label = r.ReadByte();
					byte[] ext = SubBlocks();
					if (label == 0xF9 && ext.Length >= 4)
						gce = new GraphicControlExtension { transparent_color_flag = (ext[0] & 1) != 0, transparent_color = ext[3] };
					else if (label == 0x01)
						gce = new GraphicControlExtension();
				} else if (block == 0x2C) {
					ImageDesc d = new ImageDesc { image_left = r.ReadUInt16(), image_top = r.ReadUInt16(), image_width = r.ReadUInt16(), image_height = r.ReadUInt16() };
					packed = r.ReadByte();
					d.local_color_table_flag = (packed & 0x80) != 0;
					if (d.local_color_table_flag) d.local_color_table = Table(packed);
					byte[] data = Decode(d.image_width * d.image_height);
					if ((packed & 0x40) != 0) data = Deinterlace(data, d.image_width, d.image_height);
					_frames.Add(new Frame { _image = new Image { desc = d, data = data }, _GCE_data = gce });
					gce = new GraphicControlExtension();
				} else {
					return false;
				}
			}
			return _frames.Count > 0;
		}

		byte[] Bytes(int n) {
			byte[] b = r.ReadBytes(n);
			if (b.Length < n) throw new EndOfStreamException();
			return b;
		}

		Color[] Table(int packed) {
			Color[] t = new Color[2 << (packed & 7)];
			byte[] b = Bytes(t.Length * 3);
			for (int i = 0; i < t.Length; i++) t[i] = new Color { r = b[i * 3], g = b[i * 3 + 1], b = b[i * 3 + 2] };
			return t;
		}

		byte[] SubBlocks() {
			MemoryStream ms = new MemoryStream();
			for (int n = r.ReadByte(); n > 0; n = r.ReadByte()) ms.Write(Bytes(n), 0, n);
			return ms.ToArray();
		}

		byte[] Decode(int count) {
			int min = r.ReadByte();
			if (min < 1 || min > 11) throw new InvalidDataException();
			byte[] input = SubBlocks(), output = new byte[count];
			int clear = 1 << min, size = min + 1, next = clear + 2, prev = -1, acc = 0, bits = 0, o = 0;
			int[] prefix = new int[4096];
			byte[] suffix = new byte[4096], stack = new byte[4097];
			byte first = 0;
			for (int i = 0; i < clear; i++) suffix[i] = (byte)i;
			foreach (byte b in input) {
				acc |= b << bits;
				bits += 8;
				while (bits >= size) {
					int code = acc & ((1 << size) - 1);
					acc >>= size;
					bits -= size;
					if (code == clear) { size = min + 1; next = clear + 2; prev = -1; continue; }
					if (code == clear + 1) return output;
					if (code > next || (code == next && prev < 0)) throw new InvalidDataException();
					int c = code, sp = 0;
					// KwKwK: the code being defined right now is prev + first char of prev
					if (code == next) { stack[sp++] = first; c = prev; }
					while (c >= clear) { stack[sp++] = suffix[c]; c = prefix[c]; }
					stack[sp++] = first = (byte)c;
					if (prev >= 0 && next < 4096) {
						prefix[next] = prev;
						suffix[next] = first;
						if (++next == 1 << size && size < 12) size++;
					}
					prev = code;
					while (sp > 0 && o < count) output[o++] = stack[--sp];
				}
			}
			return output;
		}

		static byte[] Deinterlace(byte[] data, int w, int h) {
			byte[] rows = new byte[data.Length];
			int src = 0;
			int[] start = { 0, 4, 2, 1 }, step = { 8, 8, 4, 2 };
			for (int p = 0; p < 4; p++)
				for (int y = start[p]; y < h; y += step[p], src++)
					Array.Copy(data, src * w, rows, y * w, w);
			return rows;
		}
	}
}

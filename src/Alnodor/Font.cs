/*
 * Draws a string one character at a time, each as a sprite tile placed through the shared
 * Peldaria. Characters in the alternates table, which all fonts share, use that sprite. Other
 * characters are rendered once into a white, size-by-size bitmap and kept per font. Shadowed fonts
 * draw the string again one pixel down-right in the shadow color first. Dispose frees this font's
 * glyphs and GDI font, but not the alternates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

namespace Alnodor {
	/// <summary>
	/// 文字を一文字ずつスプライトにして描くフォント
	/// </summary>
	public class Font : IDisposable {
		/// <summary>
		/// Set by Init and used by every Write, so Init must run before the first Draw.
		/// </summary>
		private static Peldaria
			peldaria;

		/// <summary>
		/// 全フォント共通の差し替え文字
		/// </summary>
		private static Dictionary<char, Sprite>
			alternates = new Dictionary<char, Sprite>();

		private System.Drawing.Font
			font;
		private int
			size;
		private Dictionary<char, Sprite>
			glyphs = new Dictionary<char, Sprite>();
		private Color
			shadow;

		public float
			XRatio = 1, YRatio = 1;

		/// <summary>
		/// 半角文字を全角で描く
		/// </summary>
		public bool
			ConvertWide;

		/// <summary>
		/// 影を付ける
		/// </summary>
		public bool
			Shadowed;

		public static void Init(Peldaria peldaria) {
			Font.peldaria = peldaria;
		}

		/// <summary>
		/// c を spr で描く
		/// </summary>
		public static void Alternate(char c, Sprite spr) {
			alternates[c] = spr;
		}

		public Font(string name, int size, FontStyle style) {
			this.size = size;
			font = new System.Drawing.Font(name, size, (System.Drawing.FontStyle)style, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// 影の色 (設定すると影が付く)
		/// </summary>
		public Color Shadow {
			get {
				return shadow;
			}
			set {
				shadow = value;
				// Setting the color also turns the shadow on; clearing Shadowed later keeps the
				// color.
				Shadowed = true;
			}
		}

		public void Draw(float x, float y, Color color, string s) {
			if (Shadowed) {
				Write(x + 1, y + 1, shadow, s);
			}
			Write(x, y, color, s);
		}

		private void Write(float x, float y, Color color, string s) {
			// Every character gets a fixed cell of size times the ratio, whatever the glyph's
			// width: size 16 with XRatio 0.5 steps 8 pixels.
			float w = size * XRatio, h = size * YRatio;
			foreach (char c in s) {
				Sprite spr;
				// Alternates are matched on the original character, before ConvertWide.
				if (!alternates.TryGetValue(c, out spr)) {
					spr = Glyph(ConvertWide ? Wide(c) : c);
				}
				peldaria.DrawTile(spr, x, y, w, h, 0, 0, 1, 1, color);
				x += w;
			}
		}

		private Sprite Glyph(char c) {
			Sprite spr;
			if (!glyphs.TryGetValue(c, out spr)) {
				// The bitmap is size by size pixels, so anything drawn past its edges is lost; the
				// draw color is passed to DrawTile separately.
				using (Bitmap bmp = new Bitmap(size, size)) {
					using (Graphics g = Graphics.FromImage(bmp)) {
						g.TextRenderingHint = TextRenderingHint.AntiAlias;
						g.DrawString(c.ToString(), font, Brushes.White, 0, 0, StringFormat.GenericTypographic);
					}
					spr = new Sprite(bmp, 0, 0, size, size);
				}
				// Keyed by the character after conversion.
				glyphs[c] = spr;
			}
			return spr;
		}

		private static char Wide(char c) {
			if (c == ' ') {
				return '\u3000';
			}
			// Printable ASCII moves to the fullwidth block, e.g. 'A' (0x41) becomes U+FF21; other
			// characters pass through unchanged.
			if (c > ' ' && c < '\u007f') {
				return (char)(c + 0xFEE0);
			}
			return c;
		}

		public void Dispose() {
			foreach (Sprite spr in glyphs.Values) {
				spr.Dispose();
			}
			glyphs.Clear();
			font.Dispose();
		}
	}
}

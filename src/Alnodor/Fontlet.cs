/*
 * Lays text out on a grid of cells, each unitX by unitY pixels, measured from an origin that is
 * stored in pixels. All drawing goes through the shared Font. The formatted Draw takes cell
 * coordinates, with each line two cells tall. Draw(params string[]) stacks lines down from the
 * origin, linePitch pixels apart, and its line counter carries over between calls. Relation copies
 * the Fontlet with a shifted origin and a reset counter. Dispose releases nothing; the Font is not
 * owned.
 */
using System;
using System.Drawing;

namespace Alnodor {
	/// <summary>
	/// 原点と升目を持ってフォントで書く
	/// 一行は縦に二升
	/// </summary>
	public class Fontlet : IDisposable {
		private Font
			font;
		private Color
			color;
		private float
			x, y;	// 原点(ピクセル)
		private float
			linePitch;
		private int
			line;	// Draw(params string[]) で次に書く行

		public float
			unitX, unitY;

		/// <summary>
		/// Fontlet は Font を通して描くので、デバイスごとに用意する物はない
		/// </summary>
		public static void Init(Peldaria peldaria) {
		}

		/// <param name="x">原点(升)</param>
		/// <param name="y">原点(升)</param>
		/// <param name="linePitch">Draw(params string[]) の行間(ピクセル)</param>
		public Fontlet(Font font, float unitX, float unitY, float x, float y, float reserved, float linePitch, Color color) {
			this.font = font;
			this.unitX = unitX;
			this.unitY = unitY;
			// The origin arrives in cells and is stored in pixels: x 3 with unitX 8 gives 24.
			this.x = x * unitX;
			this.y = y * unitY;
			this.linePitch = linePitch;
			this.color = color;
		}

		public float X {
			get {
				return x / unitX;
			}
			set {
				x = value * unitX;
			}
		}

		public float Y {
			get {
				return y / unitY;
			}
			set {
				y = value * unitY;
			}
		}

		/// <summary>
		/// 升の大きさだけ変える (原点はそのまま)
		/// </summary>
		public void SetUnit(float unitX, float unitY) {
			// x and y are not rescaled, so X changes meaning: a pixel x of 24 reads as 3 at unit 8
			// but 2 at unit 12.
			this.unitX = unitX;
			this.unitY = unitY;
		}

		public float RelativeX(float n) {
			return x + n * unitX;
		}

		public float RelativeY(float n) {
			return y + n * unitY;
		}

		public Fontlet Relation(float x, float y) {
			// The clone shares the same Font.
			Fontlet f = (Fontlet)MemberwiseClone();
			f.x = RelativeX(x);
			f.y = RelativeY(y);
			f.line = 0;
			return f;
		}

		public void Draw(float x, float y, string format, params object[] args) {
			Draw(x, y, color, format, args);
		}

		public void Draw(float x, float y, Color color, string format, params object[] args) {
			// y is doubled because a line is two cells: y 1 with unitY 8 draws 16 pixels below the
			// origin.
			font.Draw(RelativeX(x), RelativeY(2 * y), color, string.Format(format, args));
		}

		/// <summary>
		/// 原点から一行ずつ下へ書いていく
		/// </summary>
		public void Draw(params string[] lines) {
			foreach (string s in lines) {
				// line only goes up; repeated calls keep moving down until a Relation copy starts
				// again at 0.
				font.Draw(x, y + linePitch * line++, color, s);
			}
		}

		public void DrawFormat(string format, params object[] args) {
			Draw(string.Format(format, args));
		}

		public void Dispose() {
		}
	}
}

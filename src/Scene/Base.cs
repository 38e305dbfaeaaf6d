/*
 * Holds the shared drawing state for every scene. Init takes the form, caches its Peldaria and
 * input objects, builds the fonts and fontlets, cuts the two sheet images into sprite tables,
 * pairs characters with sprites and hooks CommonPaint into the form. Instance helpers then draw
 * framed boxes, cursors and pulsing menu colours from those static tables, so Init must run before
 * any scene paints. Dispose releases the input, images and fonts, and Init calls it first.
 */
using System;
using System.Windows.Forms;

namespace Scene
{
	// ベースシーンの基底クラス
	public class Base : Party
	{
		protected static Alnodor.Peldaria peldaria;
		protected static Alnodor.Form form;
		protected static Alnodor.Input inp;
		protected static Alnodor.Sprite[] war;
		protected static Alnodor.Sprite[] chip;
		protected static Alnodor.Sprite[] chip8;
		protected static Alnodor.Font arial;
		protected static Alnodor.Font times;
		protected static Alnodor.Fontlet text;
		protected static Alnodor.Fontlet emp;  // Empasis
		protected static Alnodor.Fontlet fx;  // EffectFont
		protected static Alnodor.Fontlet smallfont;
		protected static Alnodor.Image bmp2;
		protected static Alnodor.Image bmp3;
		protected static Alnodor.Peldaria.Image2 image2;
		protected static Alnodor.Sprite offscreen;

		/// <summary>
		/// Acts only once Init has set inp; any exception is shown in a message box instead of
		/// propagating.
		/// </summary>
		public static void Dispose()
		{
			try
			{
				if(inp != null)
				{
					inp.Dispose();
					bmp2.Dispose();
					bmp3.Dispose();
					arial.Dispose();
					times.Dispose();
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		// Call Init only once
		public static void Init(Alnodor.Form form)
		{
			// Releases whatever a previous Init created before the fields are overwritten.
			Dispose();
			Base.form = form;
			Base.peldaria = form.Peldaria;
			Base.inp = form.Input;

			offscreen = new Alnodor.Sprite(640, 480);

			form.CommonPaint = new Alnodor.PaintProc(CommonPaint);

			arial = new Alnodor.Font("ＭＳ ゴシック", 32, Alnodor.FontStyle.Bold);
			arial.ConvertWide = true;
			arial.XRatio = 0.5F;
			arial.YRatio = 0.5F;
			arial.Shadow = System.Drawing.Color.FromArgb(128, 0x00, 0x40, 0x40);
			times = new Alnodor.Font("ＭＳ ゴシック", 32, Alnodor.FontStyle.Regular);
			times.ConvertWide = true;
			times.XRatio = 0.5F;
			times.YRatio = 0.5F;

			Base.text = new Alnodor.Fontlet(times, 8, 8 + 2, 0.0F, 0.0F, 0.0F, 20.0F, System.Drawing.Color.FromArgb(240, 240, 240));
			Base.fx = Base.text.Relation(11.0F, 2.0F);
			Alnodor.Font smallfont0 = new Alnodor.Font("Arial", 32, Alnodor.FontStyle.Regular);
			smallfont0.XRatio = 0.5F;
			smallfont0.YRatio = 0.5F;
			smallfont = new Alnodor.Fontlet(smallfont0, 1, 1, 0.0F, 0.0F, 0.0F, 16.0F, System.Drawing.Color.FromArgb(0xFF, 0xFF, 0xFF));
			Base.emp = new Alnodor.Fontlet(arial, 8, 8 + 2, 0.0F, 0.0F, 0.0F, 20.0F, System.Drawing.Color.FromArgb(64, 224, 128));
			// emp is replaced by its own Relation(11, 2) result, the same offsets used to derive
			// fx from text.
			Base.emp = Base.emp.Relation(11.0F, 2.0F);

			Base.bmp2 = new Alnodor.Image("ff1jobs.png", Alnodor.ImageType.Colorkey);
			Base.bmp3 = new Alnodor.Image("chips.png", Alnodor.ImageType.Colorkey);
			// war is 12 rows by 11 columns of 32-pixel cells, and cell (x, y) sits at index x +
			// y*11. Battle's war[ch.num*11 + pattern] therefore selects row ch.num and column
			// pattern.
			Base.war = new Alnodor.Sprite[12 * 11];
			for(int y = 0; y < 12; y++)
				for(int x = 0; x < 11; x++) Base.war[x + y * 11] = new Alnodor.Sprite(Base.bmp2, x * 32, y * 32, 32, 32);

			// chip covers the top 128x128 pixels of chips.png as an 8x8 grid of 16-pixel tiles.
			Base.chip = new Alnodor.Sprite[8 * 8];
			for(int y = 0; y < 8; y++)
				for(int x = 0; x < 8; x++) Base.chip[x + y * 8] = new Alnodor.Sprite(Base.bmp3, x * 16, y * 16, 16, 16);

			// chip8 reads 8-pixel tiles from y = 128 downward, 16 per row; e.g. index 42 is row 2,
			// column 10, at pixel (80, 144).
			Base.chip8 = new Alnodor.Sprite[128];
			for(int y = 0; y < 8; y++)
				for(int x = 0; x < 16; x++) Base.chip8[x + y * 16] = new Alnodor.Sprite(Base.bmp3, x * 8, y * 8 + 128, 8, 8);

			// Pairs each of these characters with a chip8 tile through Font.Alternate.
			Alnodor.Font.Alternate('○', Base.chip8[0]);
			Alnodor.Font.Alternate('●', Base.chip8[1]);
			Alnodor.Font.Alternate('◎', Base.chip8[2]);
			Alnodor.Font.Alternate(':', Base.chip8[42]);
			Alnodor.Font.Alternate('/', Base.chip8[43]);
			// Digits '0' to '9' go to chip8[32] to chip8[41], and '@' plus 'A' to 'Z' go to
			// chip8[48] onward, so 'Z' lands on chip8[74].
			for(int i = 0; i < 10; i++) Alnodor.Font.Alternate(i.ToString()[0], Base.chip8[32 + i]);
			string str = "@ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			for(int i = 0; i < str.Length; i++) Alnodor.Font.Alternate(str[i], Base.chip8[48 + i]);
			Base.image2 = Base.peldaria.CreateImage("Resource/Background/cave.png");
		}

		protected bool RootScene { get { return form.RootScene(this); } }

		/// <summary>
		/// Converts a fontlet's character-unit origin and a size in characters and lines to pixels.
		/// Each line spans two vertical units, matching DrawCursor's 2*c. DrawChipBoxF allows
		/// fractional lines.
		/// </summary>
		protected void DrawChipBox(Alnodor.Fontlet f, int chars, int lines)
		{
			this.DrawChipBoxPixel(
				(int)(f.X * f.unitX),
				(int)(f.Y * f.unitY),
				(int)(chars * f.unitX),
				(int)(2 * lines * f.unitY));
		}
		protected void DrawChipBoxF(Alnodor.Fontlet f, int chars, float lines)
		{
			this.DrawChipBoxPixel(
				(int)(f.X * f.unitX),
				(int)(f.Y * f.unitY),
				(int)(chars * f.unitX),
				(int)(2 * lines * f.unitY));
		}
		protected void DrawChipBox2(Alnodor.Fontlet f, int chars, int lines)
		{
			this.DrawChipBoxPixel((int)f.X, (int)f.Y, 2 * chars, 5 * lines - 1);
		}
		/// <summary>
		/// Nine-slice frame: chip 5-7, 13-15 and 21-23 are the top, middle and bottom tile rows.
		/// The 16-pixel edges are drawn 12 pixels outside the origin, with stretched centres
		/// between them. Shrinking w by 4 and h by 8 places the right and bottom edges; e.g. w =
		/// 100 puts the right edge at x + 96.
		/// </summary>
		protected void DrawChipBoxPixel(int x, int y, int w, int h)
		{
			w -= 4;
			h -= 8;
			chip[5].Draw(x - 12, y - 12, 16, 16);
			chip[6].Draw(x + 0, y - 12, w, 16);
			chip[7].Draw(x + w, y - 12, 16, 16);
			
			chip[13].Draw(x - 12, y + 0, 16, h);
			chip[14].Draw(x + 0, y + 0, w, h);
			chip[15].Draw(x + w, y + 0, 16, h);
			
			chip[21].Draw(x - 12, y + h, 16, 16);
			chip[22].Draw(x + 0, y + h, w, 16);
			chip[23].Draw(x + w, y + h, 16, 16);
		}

		/// <summary>
		/// Coordinates are in 4-pixel units, and the 32-pixel cursor chip ends at the left of the
		/// given point.
		/// </summary>
		protected void DrawCursor(float x, float y)
		{
			chip[1].Draw(4 * x - 32, 4 * y, 32, 32);
		}

		protected void DrawCursor(Alnodor.Fontlet f, int c)
		{
			// Places the cursor four units left of line c of the fontlet.
			chip[1].Draw(f.RelativeX(-4), f.RelativeY(2 * c), 32, 32);
		}

		protected void DrawCursor(Alnodor.Fontlet f, Alnodor.Cursor cursor)
		{
			this.DrawCursor(f, cursor.Pos);
		}

		/// <summary>
		/// Column X is in character units, and row Y is doubled into line units as in DrawChipBox.
		/// </summary>
		protected void DrawCursor(Alnodor.Fontlet f, Alnodor.Cursor2D cursor)
		{
			chip[1].Draw(
				f.RelativeX(0) + f.unitX * (int)cursor.X - 32,
				f.RelativeY(0) + f.unitY * ((int)cursor.Y * 2), 32, 32);
		}

		protected void DrawBattleCurrentCursor(float x, float y)
		{
			// Cycles chip 24 to 31, one step per 4 frames; e.g. frame 37 gives 37/4 = 9, and 9 % 8
			// = 1, so chip 25 is drawn. The cursor is centred horizontally on x and drawn 56
			// pixels above y.
			chip[24 + form.Frames / 4 % 8].Draw(x - 16, y - 24 - 32, 32, 32);
		}

		static void _Button(int x, Alnodor.Button button, string s)
		{
			bool p = inp.Pressed.buttons[(int)button];
			bool d = inp.Down.buttons[(int)button];
			// Red when Pressed, yellow when only Down, grey otherwise; each slot is 16 pixels
			// wide.
			System.Drawing.Color c = p ? System.Drawing.Color.Red : d ? System.Drawing.Color.Yellow : System.Drawing.Color.Gray;
			times.Draw(4 + Alnodor.Peldaria.DebugLeft + 16 * x, Alnodor.Peldaria.DebugTop, c, s);
		}

		static void CommonPaint()
		{
			// Translucent grey guide grid over the 640x480 screen: vertical lines every 16 pixels
			// starting at -8, horizontal lines every 20 pixels raised by 2.
			for(int i = -8; i < 640; i += 16)
				peldaria.DrawBoxFill(i, 0, 1, 480, System.Drawing.Color.FromArgb(64, 160, 160, 160));
			for(int i = 0; i <= 480; i += 20)
				peldaria.DrawBoxFill(0, i - 2, 640, 1, System.Drawing.Color.FromArgb(64, 160, 160, 160));
		}
		static void DebugPaint()
		{
			// The shadow is switched off for the labels and is not restored here.
			times.Shadowed = false;

			_Button(0, Alnodor.Button.A, "Ⓐ");
			_Button(1, Alnodor.Button.B, "Ⓑ");
			_Button(3, Alnodor.Button.X, "Ⓧ");
			_Button(4, Alnodor.Button.Y, "Ⓨ");
			_Button(6, Alnodor.Button.L, "Ⓛ");
			_Button(7, Alnodor.Button.R, "Ⓡ");

			_Button(8, Alnodor.Button.Up, "↑");
			_Button(9, Alnodor.Button.Left, "←");
			_Button(10, Alnodor.Button.Right, "→");
			_Button(11, Alnodor.Button.Down, "↓");
			_Button(12, Alnodor.Button.Start, "[START]");
			_Button(18, Alnodor.Button.Select, "[SELECT]");
		}

		public static string Format(string format, params object[] arg0)
		{
			return string.Format(format, arg0);
		}

		protected System.Drawing.Color selectedColor(bool selected, int index)
		{
			// Selected items are white. Others pulse in alpha between 150 and 250 as a cosine of
			// the frame count, with each index shifted by 0.72 radians so neighbours wave in
			// sequence.
			if(selected)
				return System.Drawing.Color.White;
			else
				return System.Drawing.Color.FromArgb((int)(200.0 + Math.Cos((double)index * 0.72 + (double)form.Frames * 0.05) * 50.0), 128, 128, 255);
		}

		protected int selectedAnim(bool selected, int index)
		{
			// Only selected items animate, and the 13-frame offset per index keeps them out of
			// step.
			if(!selected)
				return 0;
			else
				return AnimPatterns.ワッショイSlow[form.Frames + 13 * index];
		}
	}
}

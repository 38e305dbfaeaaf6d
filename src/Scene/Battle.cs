/*
 * Runs a demo battle scene. Each frame, User reads the input, spawns magic or screen effects and
 * advances both effect lists. Paint draws the background, the party sprites with status tints, the
 * magic effects, and the command and status windows. While a screen effect is active, the frame is
 * drawn to the shared offscreen sprite first, and the screen effects then copy it to the real
 * surface in distorted form. Eff1 and RasterScroll are such screen effects, each a per-frame
 * iterator plus a Paint, and CharDraw repeats one sprite at one position under different blend
 * modes.
 */
namespace Scene
{
	using Effect;
	using Alnodor;
	using System;
	using System.Drawing;

	internal class Battle : Scene.Base, IScene
	{
		public Battle() { }

		public bool User()
		{
			Random rand = new Random();
			// Pressing A and B together returns false before any effect is spawned or advanced.
			if(inp.Pressed.A && inp.Pressed.B)
			{
				// "折角なのでプログラムを終了します"
				return false;
			}

			switch(inp.Pressed.Button)
			{
				// キーにより様々な処理を…
				case Button.A:
					// rand.Next() is non-negative, so effects appear at x 160 to 479 and y 200 to
					// 359.
					magicEffects.Add(new Effect.アルテマ(rand.Next() % 320 + 160, rand.Next() % 160 + 200));
					break;
				case Button.B:
					magicEffects.Add(new Effect.アルテマ2(rand.Next() % 320 + 160, rand.Next() % 160 + 200));
					break;

				case Button.Start:
				{
					// Over 100 steps the wave length grows by 0.5 pixels per step, and the alpha
					// fades from a start of 128.
					RasterScroll.Param param;
					param.Alpha = 0x80;
					param.Steps = 100;
					param.Wave = 0.125;
					param.Length = 0.5;
					param.SpeedY = 0.025;
					param.SpeedF = 0.55;
					param.Ydiff = 0;
					param.Height = 8;
					param.YStep = 1;
					screenEffects.Add(new RasterScroll(param));
				} break;

				case Button.Select:
				{
					screenEffects.Add(new Eff1());
				}
				break;
			}
			
			// Effects advance once per User call, after any new effect has been added.
			magicEffects.Process();
			screenEffects.Process();
			return true;
		}

		Effects screenEffects = new Effects();
		Effects magicEffects = new Effects();


		// 描画…
		void Draw(Character ch, Sprite ss, int chx, int chy)
		{
			// Only the first active status in this order is drawn; e.g. a character with both ブリンク
			// and シェル flickers but gets no シェル tint. The value a swings between -1 and 1 and
			// drives the pulsing tints.
			int Frames = form.Frames;

			Status s = ch.status;

			CharDraw c = new CharDraw(ss, chx, chy);

			double a = Math.Sin(Frames*0.025);

			if(s.ブリンク > 0)
			{
				// A tinted copy sits behind the normal sprite and jumps between 8 and 12 pixels
				// right every 4 frames.
				c.Draw(8 + (Frames/4)%2 * 4, AlphaBrendType.Normal, Color.FromArgb(80, 100, 100, 250));
				c.Draw(0, AlphaBrendType.Normal, Color.White);
			}
			else if(s.インビジ > 0)
			{
				c.Draw(AlphaBrendType.AddSigned2X, Color.FromArgb((int)(a*40 + 100), 250, 250, 250));
				c.Draw(AlphaBrendType.AddSigned, Color.FromArgb(80, 255, 255, 255));
			}
			else if(s.ゴースト > 0)
			{
				c.Draw(AlphaBrendType.Subtract, Color.FromArgb(32, 255, 255, 255));
				
				Color[] alpha = {
					Color.FromArgb(255, 64, 255, 255),
					Color.FromArgb(64, 64, 255, 255),
					Color.FromArgb(32, 64, 255, 255),
					Color.FromArgb(0, 255, 255, 255),
				};
				float ratio = 0.75f;
				peldaria.AlphaBrend(AlphaBrendType.AddSigned);
				// Drawn at 75% height and shifted down 8 pixels (64 * 0.25 / 2) to stay centred,
				// with four per-corner colours of falling alpha.
				peldaria.DrawSprite(ss, chx, chy - 64 * (1-ratio) / 2, 64, 64 * ratio, 0, 0, 1, ratio, alpha);
			}
			else if(s.狂戦士 > 0)
			{
				var b = (int)(a*80 + 160);
				c.Draw(AlphaBrendType.Normal, Color.White);
				c.Draw(AlphaBrendType.AddSigned, Color.FromArgb(128, b, 0, 0));
			}
			else if(s.こおり > 0)
			{
				c.Draw(AlphaBrendType.Brightness, Color.White);
				c.Draw(AlphaBrendType.AddSigned, Color.FromArgb(200, 40, 240, 200));
			}
			else if(s.プロテス > 0)
			{
				// b runs from 1 to 255 as a goes from -1 to 1.
				int b = (int)(a * 127 + 128);
				c.Draw(AlphaBrendType.Normal, Color.White);
				c.Draw(AlphaBrendType.AddSigned, Color.FromArgb(b, 60, 100, 220));
			}
			else if(s.シェル > 0)
			{
				int b = (int)(a * 127 + 128);
				c.Draw(AlphaBrendType.Normal, Color.White);
				c.Draw(AlphaBrendType.AddSigned, Color.FromArgb(b, 220, 180, 80));
			}
			else if(s.ストーン > 0)
			{
				c.Draw(AlphaBrendType.Subtract, Color.FromArgb(100, 255, 255, 255));
				c.Draw(AlphaBrendType.Brightness, Color.White);
			}
			else
			{
				c.Draw(AlphaBrendType.Normal, Color.White);
			}

			// Resets blending so later drawing is not affected by the last mode used.
			peldaria.AlphaBrend(AlphaBrendType.Normal);
		}

		/// <summary>
		/// Draws war[0] under each of the ten blend modes in columns 64 pixels apart. There are
		/// four rows: alone, over a Subtract pass, over white with a cyan tint, and with half-alpha
		/// cyan.
		/// </summary>
		void BrendTest()
		{
			peldaria.DrawImage2(image2, 640, 340);

			for(int i=0; i!=10; ++i)
			{
				int x = i*64 + 32, y = 100;
				AlphaBrendType brend;
				switch(i)
				{
					case 0: brend = AlphaBrendType.Normal; break;
					case 1: brend = AlphaBrendType.Invert; break;
					case 2: brend = AlphaBrendType.AddSigned; break;
					case 3: brend = AlphaBrendType.AddSigned2X; break;
					case 4: brend = AlphaBrendType.Brightness; break;
					case 5: brend = AlphaBrendType.SoftBrend; break;
					case 6: brend = AlphaBrendType.Reverse; break;
					case 7: brend = AlphaBrendType.Reverse2; break;
					case 8: brend = AlphaBrendType.Subtract; break;
					case 9: brend = AlphaBrendType.A; break;
					default: brend = AlphaBrendType.Normal; break;
				}

				peldaria.AlphaBrend(brend);
				peldaria.DrawSprite(war[0], x, y, 64, Color.FromArgb(255, 255, 255));
				y += 64;

				peldaria.AlphaBrend(AlphaBrendType.Subtract);
				peldaria.DrawSprite(war[0], x, y, 64, Color.FromArgb(255, 255, 255));
				peldaria.AlphaBrend(brend);
				peldaria.DrawSprite(war[0], x, y, 64, Color.FromArgb(255, 255, 255));
				y += 64;

				peldaria.AlphaBrend(AlphaBrendType.Normal);
				peldaria.DrawSprite(war[0], x, y, 64, Color.White);
				peldaria.AlphaBrend(brend);
				peldaria.DrawSprite(war[0], x, y, 64, Color.Cyan);
				peldaria.AlphaBrend(AlphaBrendType.Normal);
				y += 64;
				
				peldaria.AlphaBrend(AlphaBrendType.Normal);
				peldaria.DrawSprite(war[0], x, y, 64, Color.White);
				peldaria.AlphaBrend(brend);
				peldaria.DrawSprite(war[0], x, y, 64, Color.FromArgb(128, 0, 255, 255));
				peldaria.AlphaBrend(AlphaBrendType.Normal);
			}
		}

		public void Paint()
		{
			// With a screen effect active, everything up to the help text is rendered to offscreen
			// for the effect to redistort; otherwise drawing goes straight to the primary surface.
			if(screenEffects.Exist) peldaria.SetPrimarySurface(offscreen.GetSurface());
			else                    peldaria.RestorePrimarySurface();

			// 背景
			peldaria.DrawImage2(image2, 640, 340);

			// キャラ
			for(int i=0; i!=Party.chars.Count; ++i)
			{
				Character ch = Party.chars[i];

				// Each party member's animation is offset by 13 frames.
				int Frames = form.Frames + 13 * i;

				// e.g. i = 2 with posi 1 gives x = 480 + 32 + 48 - 32 = 528 and y = 224.
				int chx = 480 + 16 * i + ch.posi * 48 - (i == 2 ? 32 : 0); // 描画座標
				int chy = 144 + 40 * i;

				// Selects row ch.num of war, with the column taken from the pattern table for slot
				// i.
				Sprite ss = war[ch.num*11 + AnimPattern(i, Frames)];

				Draw(ch, ss, chx, chy);
			}

			magicEffects.Paint();

			peldaria.DrawBoxFill(0, 340, 640, 160, Color.Black);
			using(Fontlet f = text.Relation(3, 36))
			{
				DrawChipBox(f, 20, 5);
				for(int i = 0; i != 2; ++i)
					f.Draw(0, i, "{0,-9}{1}", "エーギル", 3);
			}

			using(Fontlet f2 = text.Relation(26, 36))
			{
				DrawChipBox(f2, 50, 5);
				for(int i = 0; i != Party.chars.Count; ++i)
				{
					Character chr = Party.chars[i];
					f2.Draw(0, i, "{0}", chr.name);
					f2.Draw(14, i, "{0,4}/{1,4} {2,3}", chr.Hitpoint, chr.MaxHitpoint, chr.Magicpoint);
					f2.Draw(42, i, "----");
				}
			}

			string[] listBattle = { "こうげき", "しろまほう", "くろまほう", "ぜんたいぎり", "アイテム" };
			using(Fontlet f = text.Relation(9, 36))
			{
				DrawChipBox(f, 12, 5);
				for(int i=0; i != listBattle.Length; ++i)
				{
					f.Draw(0, i, "{0,-6}", listBattle[i]);
				}

				DrawCursor(f, 2);
			}

			// Tints the scene with the form's background colour when its alpha is non-zero. This
			// happens inside the offscreen pass, so screen effects distort it too.
			if(form.BackgroundAlpha != 0)
			{
				var color = Color.FromArgb(form.BackgroundAlpha, form.BackgroundColor);
				peldaria.DrawBoxFill(0, 0, peldaria.Width, peldaria.Height, color);
			}

			if(screenEffects.Exist)
			{
				// The surface is restored before the effects paint, so they copy offscreen onto
				// the real surface; the help text below stays undistorted.
				peldaria.RestorePrimarySurface();
				screenEffects.Paint();
			}
			text.Draw(0f, 0f, "Z+X で戦闘を終了します。");
			text.Draw(0f, 1f, "Z 魔法エフェクト1");
			text.Draw(0f, 2f, "X 魔法エフェクト2");
			text.Draw(0f, 3f, "Tab 画面エフェクト1");
			text.Draw(0f, 4f, "Enter 画面エフェクト2");
		}

		int AnimPattern(int index, int fr)
		{
			// Slots 0 to 4 each read a pattern table at frame fr; any other slot uses column 0.
			switch(index)
			{
				case 0: // 画面端
					return AnimPatterns.待機[fr];
				case 1: // 画面中
					return AnimPatterns.待機[fr];
				case 2: // 中央
					return AnimPatterns.素手攻撃[fr];
				case 3:
					return AnimPatterns.瀕死[fr];
				case 4:
					return AnimPatterns.防御[fr];
			}
			return 0;
		}

		class Eff1 : IEffect
		{
			public Eff1()
			{
				// Splits the 640x480 screen into a 20x15 grid of 32-pixel tiles. Each tile keeps
				// its source rectangle as fractions of the screen and a random factor in [0, 1).
				var a = 32;
				var c = 640 / a;
				var b = 32;
				var r = 480 / b;
				var rand = new Random();

				for(int y = 0; y != r; ++y)
				{
					for(int x = 0; x != c; ++x)
					{
						int dx = x * a;
						int dy = y * b;

						Point4F p = new Point4F();
						p.type = (x ^ y) & 1;
						p.srcPoint = new PointF((float)(x) / c, (float)(y) / r);
						p.srcSize = new SizeF((float)(a) / 640, (float)(b) / 480);
						p.destCenter = new PointF(dx + a / 2, dy + b / 2);
						p.destRegion = new PointF[] {
							new PointF(), new PointF(), new PointF(), new PointF()
						};

						p.rad = 0;
						p.rand = (float)rand.NextDouble();
						p.alpha = 255;
						this.regions.Add(p);
					}
				}
			}

			private class Point4F
			{
				public int type;
				public int alpha;
				public float rad, rand;
				public SizeF srcSize;
				public PointF
					srcPoint,
					destCenter;
				public PointF[] destRegion;
			}

			public System.Collections.IEnumerator GetIterator()
			{
				// Runs for 120 frames. Each tile turns by a small random amount per frame. Tiles
				// whose centre is above y = 240 rise and the others fall, with speed growing as
				// count squared. The half-size shrinks from 16 to 4 pixels, and alpha fades from
				// 255 toward 0.
				for(int count = 0; count < 120; ++count)
				{
					foreach(var p in this.regions)
					{
						p.rad += 0.035f * (p.rand - 0.5f);
						float d = p.rad + (float)Math.PI * 5 / 4;
						float a = p.rad + (float)Math.PI * 7 / 4;
						float b = p.rad + (float)Math.PI * 3 / 4;
						float c = p.rad + (float)Math.PI / 4;

						if(p.destCenter.Y < 240)
							p.destCenter.Y -= (0.25f + p.rand) * count * count / 400;
						else
							p.destCenter.Y += (0.25f + p.rand) * count * count / 400;

						var r = p.destRegion;
						double cx = p.destCenter.X, cy = p.destCenter.Y;
						double r0 = 16.0 * (1 - 0.75 * count / 120);
						// Corners lie at 45-degree offsets at distance r0 * sqrt(2), so at count 0
						// each tile is an unrotated 32-pixel square matching its source.
						double rv = r0 * Math.Sqrt(2), ru = r0 * Math.Sqrt(2);

						r[0].X = (float)(cx + Math.Cos(d) * rv);
						r[1].X = (float)(cx + Math.Cos(a) * rv);
						r[2].X = (float)(cx + Math.Cos(b) * ru);
						r[3].X = (float)(cx + Math.Cos(c) * ru);

						r[0].Y = (float)(cy + Math.Sin(d) * rv);
						r[1].Y = (float)(cy + Math.Sin(a) * rv);
						r[2].Y = (float)(cy + Math.Sin(b) * ru);
						r[3].Y = (float)(cy + Math.Sin(c) * ru);

						// e.g. count 60 gives alpha 127.
						p.alpha = (int)(255.0 * (120-count) / 120);
					}
					yield return true;
				}
			}
			public void Paint()
			{
				
				foreach(var p in this.regions)
				{
					// Draws the offscreen capture piece by piece, mapping each source rectangle
					// onto its moved quad.
					offscreen.Draw(p.destRegion, p.srcPoint.X, p.srcPoint.Y, p.srcSize.Width, p.srcSize.Height, Color.FromArgb(p.alpha, Color.White));
				}
			}

			private System.Collections.Generic.List<Point4F> regions = new System.Collections.Generic.List<Point4F>();

		}

		/// <summary>
		/// Wavy horizontal distortion of the offscreen capture that fades out over Param.Steps
		/// frames.
		/// </summary>
		class RasterScroll : IEffect
		{
			public struct Param
			{
				public int Steps;
				public int Alpha;
				public int Height;
				public int YStep;
				public double Wave;
				public double Length;
				public double SpeedY, SpeedF;
				public float Ydiff;
			};

			private int alpha;
			private Param curr;
			private Param init;

			public RasterScroll(Param param)
			{
				this.init = param;
			}

			public System.Collections.IEnumerator GetIterator()
			{
				// Step i scales Wave, Length and SpeedY by i and fades alpha linearly from
				// init.Alpha; e.g. Steps 100 and Alpha 128 give alpha 64 at i = 50. A Steps value
				// of 0 or less ends the effect at once.
				for(int i=0; i<init.Steps; ++i)
				{
					alpha = (int)((double)(init.Steps - i) / init.Steps * init.Alpha);
					curr.Steps = i;
					curr.Wave = i * init.Wave;
					curr.Length = i * init.Length;
					curr.SpeedY = i * init.SpeedY;
					curr.SpeedF = init.SpeedF;
					yield return true;
				}
			}
			public void Paint()
			{
				Color a = Color.FromArgb(alpha, Color.White);

				double ang = Math.Sin(form.Frames*0.025);

				// Each band of Height pixels is one source row (v = y/480, height 1/480), shifted
				// sideways by a sine of y and the frame count. YStep must be positive, or the loop
				// never ends.
				for(int y=0; y<480; y += init.YStep)
				{
					// y が 340 以上のところは揺らさないことにしてみた。
					float ydiff = (y >= 340) ? 0 : (float)(Math.Sin(y*curr.SpeedY + form.Frames*curr.SpeedF)*curr.Length);
					offscreen.Draw(ydiff, y + init.Ydiff, 640, init.Height, 0, (float)y / 480, 1, 1 / 480.0f, a);
				}
			}
		}
		/// <summary>
		/// Keeps one sprite and position so several blend passes can redraw it at 64 pixels; each
		/// Draw leaves its blend mode set.
		/// </summary>
		private class CharDraw
		{
			int x, y;
			Sprite spr;

			public CharDraw(Sprite spr, int x, int y)
			{
				this.spr = spr;
				this.x = x;
				this.y = y;
			}
			public void Draw(AlphaBrendType brend, Color color)
			{
				peldaria.AlphaBrend(brend);
				peldaria.DrawSprite(spr, x, y, 64, color);
			}
			public void Draw(int xdiff, AlphaBrendType brend, Color color)
			{
				peldaria.AlphaBrend(brend);
				peldaria.DrawSprite(spr, x + xdiff, y, 64, color);
			}
		}
	}
}

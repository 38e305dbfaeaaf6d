/*
 * Wraps one Direct3D texture, either cut from part of a bitmap or made blank as a render target,
 * and draws it through the shared Peldaria. Init must have stored the device and Peldaria before
 * any Sprite is built or drawn, because the constructors use the static device and every Draw
 * passes this sprite to peldaria.DrawTile.
 */
using System;
using System.Drawing;
using Microsoft.DirectX.Direct3D;

namespace Alnodor {
	/// <summary>
	/// テクスチャ一枚分の画像
	/// </summary>
	public class Sprite : IDisposable {
		private static Device
			dev;
		private static Peldaria
			peldaria;

		private NSurface
			surface = new NSurface();

		/// <summary>
		/// デバイスを作り直すたびに Peldaria から呼ばれる
		/// </summary>
		public static void Init(Device dev, Peldaria peldaria) {
			Sprite.dev = dev;
			Sprite.peldaria = peldaria;
		}

		/// <summary>
		/// bmp の一部をテクスチャにする
		/// </summary>
		public Sprite(Bitmap bmp, int x, int y, int w, int h) {
			using (Bitmap part = bmp.Clone(new Rectangle(x, y, w, h), bmp.PixelFormat)) {
				surface.Texture = new Texture(dev, part, Usage.None, Pool.Managed);
			}
		}

		/// <summary>
		/// 描画先にできるオフスクリーン
		/// </summary>
		public Sprite(int w, int h) {
			using (Bitmap bmp = new Bitmap(w, h)) {
				surface.Texture = new Texture(dev, bmp, Usage.RenderTarget, Pool.Default);
			}
			// Only this constructor sets Surface, so GetSurface gives null for bitmap sprites and
			// Dispose checks for it.
			surface.Surface = surface.Texture.GetSurfaceLevel(0);
		}

		public Surface GetSurface() {
			return surface.Surface;
		}

		public static implicit operator Texture(Sprite spr) {
			// A null sprite converts to a null texture.
			return spr == null ? null : spr.surface.Texture;
		}

		public void Draw(float x, float y, float w, float h) {
			peldaria.DrawTile(this, x, y, w, h, 0, 0, 1, 1, Color.White);
		}

		public void Draw(PointF[] region, float tu, float tv, float tw, float th, Color color) {
			peldaria.DrawTile(this, region, tu, tv, tw, th, color);
		}

		public void Draw(float x, float y, float w, float h, float tu, float tv, float tw, float th, Color color) {
			peldaria.DrawTile(this, x, y, w, h, tu, tv, tw, th, color);
		}

		public void Dispose() {
			if (surface.Surface != null) {
				surface.Surface.Dispose();
			}
			surface.Texture.Dispose();
		}
	}
}

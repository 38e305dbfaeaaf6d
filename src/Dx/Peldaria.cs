/*
 * Wraps a Direct3D device bound to a Windows Form for 2D drawing. The constructor widens the
 * window and back buffer by the debug margins, then InitDevice creates the device, sets render
 * states and builds a single four-vertex buffer. Every draw method writes its corners into the
 * shared verts array, and drawRect or drawTriangle uploads that array and draws it. Begin and End
 * bracket each frame, with End presenting it. When the device is lost, End may rebuild everything
 * through Reset, which recreates the device and then calls the initResource callback. Dispose
 * calls freeResource before releasing the device.
 */
using DInput = Microsoft.DirectX.DirectInput;
using D3D = Microsoft.DirectX.Direct3D;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Alnodor {
	public class Peldaria : IDisposable {
		#region シンボル値定義
		//--- 画像表示系
		private float
			Sin45Degree = (float)(Math.Sin (Math.PI / 4.0));

		//--- 処理系変数の初期値
		public float
			LastX, LastY;
		/// <summary>
		/// Set by the constructor to userWidth+5 and userHeight+5 when the matching debug margin is
		/// non-zero, otherwise 0.
		/// </summary>
		public static int
			DebugLeft, DebugTop;
		public static bool 
			DebugMode;

		//--- 座標値
		public float
			OriginX = 0, OriginY = 0;
		#endregion

		#region 変数定義
		//--- Dx関連 --------------
		/// <summary>
		/// Dx用のデバイスを扱う
		/// </summary>
		private D3D.Device
			dev;

		/// <summary>
		/// Dx用パラメータ
		/// </summary>
		private D3D.PresentParameters
			param;

		/// <summary>
		/// 対象とするウィンドの参照
		/// </summary>
		private System.Windows.Forms.Form
			window;

		/// <summary>
		/// vramのサイズ
		/// </summary>
		private Size
			vramSize;

		/// <summary>
		/// Dxリセット時に再初期化させるための関数
		/// </summary>
		private InitResource
			initResource;


		/// <summary>
		/// 解放系関数
		/// </summary>
		private FreeResource
			freeResource;

		/// <summary>
		/// 現在選択しているデバイス
		/// </summary>
		private D3D.DeviceType
			deviceType;

		/// <summary>
		/// 現在選択しているフラグ
		/// </summary>
		private D3D.CreateFlags
			createFlags;

		/// <summary>
		/// ウィンドの元のボーダーデータ
		/// </summary>
		private FormBorderStyle
			windowBorderStyle;

		//--- 描画バッファ -------
		public class Image2 : IDisposable {
			private Bitmap
				bmp;
			/// <summary>
			/// Created in Pool.Default on the device passed to the constructor.
			/// </summary>
			public D3D.Surface
				surface;

			/// <summary>
			/// Falls back to Dispose if the owner never called it.
			/// </summary>
			~Image2() {
				Dispose();
			}

			public void Dispose() {
				if (surface != null) {
					surface.Dispose();
				}
				if (bmp != null) {
					bmp.Dispose();
				}
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// If the surface cannot be created, the bitmap is disposed and the error is rethrown
			/// as a new Exception that carries only the message.
			/// </summary>
			public Image2(D3D.Device dev, string filename) {
				bmp = new Bitmap(filename);
				try {
					surface = new D3D.Surface(dev, bmp, D3D.Pool.Default);
				} catch (System.Exception e) {
					bmp.Dispose();
					throw new System.Exception("Image2のエラー:" + e.Message);
				}
			}
		}

		/// <summary>
		/// The requested drawing size without the debug margins. Width and Height report these
		/// values.
		/// </summary>
		private int
			userWidth, userHeight;
		#endregion

		#region 描画系
		/// <summary>
		/// Scratch corners shared by every draw call, which overwrites them, so drawing must not be
		/// reentrant. The order is top-left, top-right, bottom-left, bottom-right, which makes the
		/// TriangleStrip in drawRect form two triangles.
		/// </summary>
		private D3D.CustomVertex.TransformedColoredTextured[]
			verts;
		/// <summary>
		/// Holds exactly four vertices. InitDevice binds it once as stream 0.
		/// </summary>
		private D3D.VertexBuffer
			vertexBuffer;
		private D3D.Surface
			currentSurface;

		/// <summary>
		/// Stretches the whole image into the rectangle (0,0,w,h) of the current render target
		/// using linear filtering.
		/// </summary>
		public void DrawImage2(Image2 image, int w, int h) {
			D3D.Surface srcSurface = image.surface;
			Rectangle srcRect = new Rectangle(0, 0, srcSurface.Description.Width, srcSurface.Description.Height);

			D3D.Surface dstSurface = CurrentSurface;
			Rectangle dstRect = new Rectangle(0, 0, w, h);

			dev.StretchRectangle(srcSurface, srcRect, dstSurface, dstRect, D3D.TextureFilter.Linear);
		}

		public Image2 CreateImage(string filename) {
			return new Image2(dev, filename);
		}

		/// <summary>
		/// Draws with no texture bound, so only the vertex colour shows. Only position, texture
		/// coordinates, Z and colour are written here; Rhw keeps whatever an earlier Vert call
		/// left.
		/// </summary>
		public void DrawBoxFill(float x, float y, float w, float h, Color color) {
			verts[0].X = x;
			verts[0].Y = y;
			verts[0].Tu = 0;
			verts[0].Tv = 0;
			verts[1].X = x + w;
			verts[1].Y = y;
			verts[1].Tu = 1;
			verts[1].Tv = 0;
			verts[2].X = x;
			verts[2].Y = y + h;
			verts[2].Tu = 0;
			verts[2].Tv = 1;
			verts[3].X = x + w;
			verts[3].Y = y + h;
			verts[3].Tu = 1;
			verts[3].Tv = 1;
			for (int i = 0; i < 4; ++i) {
				verts[i].Z = 0;
				verts[i].Color = color.ToArgb ();
			}
			drawRect (verts, null);
		}

		/// <summary>
		/// Needs at least four colours, in corner order top-left, top-right, bottom-left,
		/// bottom-right, which yields a gradient.
		/// </summary>
		public void DrawBoxFill(float x, float y, float w, float h, Color[] color) {
			verts[0].X = x;
			verts[0].Y = y;
			verts[0].Tu = 0;
			verts[0].Tv = 0;
			verts[1].X = x + w;
			verts[1].Y = y;
			verts[1].Tu = 1;
			verts[1].Tv = 0;
			verts[2].X = x;
			verts[2].Y = y + h;
			verts[2].Tu = 0;
			verts[2].Tv = 1;
			verts[3].X = x + w;
			verts[3].Y = y + h;
			verts[3].Tu = 1;
			verts[3].Tv = 1;
			for (int i = 0; i < 4; ++i) {
				verts[i].Z = 0;
				verts[i].Color = color[i].ToArgb();
			}
			drawRect(verts, null);
		}

		/// <summary>
		/// points supplies the four corners in verts order. Each corner is shifted by half a pixel,
		/// the usual Direct3D 9 offset that lines texels up with pixels.
		/// </summary>
		public void DrawTile(Sprite spr, PointF[] points, float tu, float tv, float tw, float th, Color color) {
			int argb = color.ToArgb();
			float u2 = tu + tw, v2 = tv + th;
			Vert(0, points[0].X - 0.5f, points[0].Y - 0.5f, tu, tv, argb);
			Vert(1, points[1].X - 0.5f, points[1].Y - 0.5f, u2, tv, argb);
			Vert(2, points[2].X - 0.5f, points[2].Y - 0.5f, tu, v2, argb);
			Vert(3, points[3].X - 0.5f, points[3].Y - 0.5f, u2, v2, argb);
			drawRect(verts, spr);
		}

		/// <summary>
		/// Here u2 and v2 hold the right and bottom screen coordinates, while tu2 and tv2 are the
		/// texture edges. No half-pixel shift is applied.
		/// </summary>
		public void DrawTile(Sprite spr, float x, float y, float w, float h, float tu, float tv, float tw, float th, Color color) {
			int argb = color.ToArgb();
			float u2 = x + w, v2 = y + h;
			float tu2 = tu + tw, tv2 = tv + th;
			Vert(0, x, y, tu, tv, argb);
			Vert(1, u2, y, tu2, tv, argb);
			Vert(2, x, v2, tu, tv2, argb);
			Vert(3, u2, v2, tu2, tv2, argb);
			drawRect(verts, spr);
		}

		public void DrawSprite(Sprite spr, float x, float y, float w, float h, float tu, float tv, float tw, float th, Color[] color) {
			// (x, y) is the centre: with x=100 and w=32, the quad spans 84..116.
			w /= 2;
			h /= 2;
			float x1 = x - w, x2 = x + w;
			float y1 = y - h, y2 = y + h;
			float u2 = tu + tw, v2 = tv + th;
			Vert(0, x1, y1, tu, tv, color[0].ToArgb());
			Vert(1, x2, y1, u2, tv, color[1].ToArgb());
			Vert(2, x1, y2, tu, v2, color[2].ToArgb());
			Vert(3, x2, y2, u2, v2, color[3].ToArgb());
			drawRect(verts, spr);
		}

		public void DrawSprite(Sprite spr, float x, float y, float w, float h, float tu, float tv, float tw, float th, Color color) {
			int argb = color.ToArgb();
			w /= 2;
			h /= 2;
			float x1 = x - w, x2 = x + w;
			float y1 = y - h, y2 = y + h;
			float u2 = tu + tw, v2 = tv + th;
			Vert(0, x1, y1, tu, tv, argb);
			Vert(1, x2, y1, u2, tv, argb);
			Vert(2, x1, y2, tu, v2, argb);
			Vert(3, x2, y2, u2, v2, argb);
			drawRect(verts, spr);
		}

		public void DrawSprite(double rad, Sprite spr, float x, float y, float size, float tu, float tv, float tw, float th, Color color) {
			// Adding π/4 aims at the corners. At rad=0, px and py both equal size/2, so the
			// corners become (x-size/2, y-size/2) through (x+size/2, y+size/2): an upright square
			// of side size.
			rad += Math.PI * 0.25;
			size *= Sin45Degree;
			float px = (float)(Math.Sin(rad) * size), py = (float)(Math.Cos(rad) * size);
			int argb = color.ToArgb();
			Vert(0, x - px, y - py, tu, tv, argb);
			Vert(1, x + py, y - px, tu + tw, tv, argb);
			Vert(2, x - py, y + px, tu, tv + th, argb);
			Vert(3, x + px, y + py, tu + tw, tv + th, argb);
			drawRect(verts, spr);
		}

		public void DrawSprite(Sprite spr, float x, float y, float size, Color color) {
			DrawSprite(spr, x, y, size, size, 0, 0, 1, 1, color);
		}

		public void DrawSprite(Sprite spr, float x, float y, float size) {
			DrawSprite(spr, x, y, size, size, 0, 0, 1, 1, Color.White);
		}

		public void DrawSprite(Sprite spr, float x, float y, float w, float h) {
			DrawSprite(spr, x, y, w, h, 0, 0, 1, 1, Color.White);
		}

		public void DrawSprite(double rad, Sprite spr, float x, float y, float size, Color color) {
			DrawSprite(rad, spr, x, y, size, 0, 0, 1, 1, color);
		}

		public void DrawSprite(double rad, Sprite spr, float x, float y, float size) {
			DrawSprite(rad, spr, x, y, size, 0, 0, 1, 1, Color.White);
		}

		/// <summary>
		/// Rhw=1 marks the vertex as already transformed to screen space.
		/// </summary>
		private void Vert(int index, float x, float y, float u, float v, int color) {
			verts[index].X = x;
			verts[index].Y = y;
			verts[index].Z = 0;
			verts[index].Tu = u;
			verts[index].Tv = v;
			verts[index].Rhw = 1;
			verts[index].Color = color;
		}

		private void VertZ(int index, float x, float y, float z, float u, float v, float rhw, int color) {
			verts[index].X = x;
			verts[index].Y = y;
			verts[index].Z = z;
			verts[index].Tu = u;
			verts[index].Tv = v;
			verts[index].Rhw = rhw;
			verts[index].Color = color;
		}

		private void drawRect(D3D.CustomVertex.TransformedColoredTextured[] verts, Sprite spr) {
			// Passing null unbinds any texture. Lock(0,0) maps the whole buffer, and the four
			// verts are copied in before drawing two triangles.
			dev.SetTexture(0, spr);
			Microsoft.DirectX.GraphicsStream st = vertexBuffer.Lock(0, 0, D3D.LockFlags.None);
			st.Write (verts);
			vertexBuffer.Unlock();

			//描画
			dev.DrawPrimitives(D3D.PrimitiveType.TriangleStrip, 0, 2);
		}

		/// <param name="brend">ブレンド種類</param>
		public void AlphaBrend(AlphaBrendType brend) {
			D3D.Blend src = D3D.Blend.SourceAlpha;
			D3D.Blend dst = D3D.Blend.InvSourceAlpha;
			D3D.TextureOperation op = D3D.TextureOperation.Modulate;
			D3D.TextureOperation op2 = D3D.TextureOperation.Modulate;
			D3D.TextureArgument arg1 = D3D.TextureArgument.TextureColor;
			D3D.TextureArgument arg2 = D3D.TextureArgument.Current;
			D3D.TextureArgument arg3 = D3D.TextureArgument.TextureColor;
			D3D.TextureArgument arg4 = D3D.TextureArgument.Current;
			switch (brend) {
				default:
					throw new System.ExecutionEngineException("AlphaBrend(): 無効なブレンドタイプ" + brend);
				case AlphaBrendType.Normal:
					src = D3D.Blend.SourceAlpha;
					dst = D3D.Blend.InvSourceAlpha;
					op2 = D3D.TextureOperation.Modulate;
					arg3 = D3D.TextureArgument.TextureColor;
					arg4 = D3D.TextureArgument.Current;
					break;
				case AlphaBrendType.Invert:
					src = D3D.Blend.Zero;
					dst = D3D.Blend.InvSourceColor;
					op2 = D3D.TextureOperation.AddSigned2X;
					arg3 = D3D.TextureArgument.TextureColor;
					arg4 = D3D.TextureArgument.Current;
					break;
				case AlphaBrendType.AddSigned:
					op = D3D.TextureOperation.AddSigned;
					break;
				case AlphaBrendType.AddSigned2X:
					op = D3D.TextureOperation.AddSigned2X;
					break;
				case AlphaBrendType.Brightness:
					src = D3D.Blend.SourceAlpha;
					dst = D3D.Blend.InvSourceAlpha;
					op2 = D3D.TextureOperation.Add;
					arg3 = D3D.TextureArgument.Current;
					arg4 = D3D.TextureArgument.TextureColor;
					op = D3D.TextureOperation.DotProduct3;
					arg1 = D3D.TextureArgument.Current;
					arg2 = D3D.TextureArgument.TextureColor;
					break;
				case AlphaBrendType.Subtract:
					op = D3D.TextureOperation.Subtract;
					arg1 = D3D.TextureArgument.TextureColor;
					arg2 = D3D.TextureArgument.Current;
					break;
				case AlphaBrendType.Reverse2:
					op = D3D.TextureOperation.Subtract;
					arg1 = D3D.TextureArgument.Current;
					arg2 = D3D.TextureArgument.TextureColor;
					break;
				case AlphaBrendType.Reverse:
					dst = D3D.Blend.One;
					op = D3D.TextureOperation.Subtract;
					arg1 = D3D.TextureArgument.Current;
					arg2 = D3D.TextureArgument.TextureColor;
					break;
				case AlphaBrendType.SoftBrend:
					src = D3D.Blend.SourceColor;
					dst = D3D.Blend.DestinationAlpha;
					op2 = D3D.TextureOperation.AddSigned2X;
					break;
				case AlphaBrendType.A:
					break;
			}
			D3D.RenderStateManager rsMgr = dev.RenderState;
			rsMgr.AlphaBlendEnable = true;
			rsMgr.FogEnable = false;
			rsMgr.SourceBlend = src;
			rsMgr.DestinationBlend = dst;
			dev.SetTextureStageState(0,
			D3D.TextureStageStates.ColorOperation, (int)op);
			dev.SetTextureStageState(0,
			D3D.TextureStageStates.ColorArgument1, (int)arg1);
			dev.SetTextureStageState(0,
			D3D.TextureStageStates.ColorArgument2, (int)arg2);
			dev.SetTextureStageState(0,
			D3D.TextureStageStates.AlphaOperation, (int)op2);
			dev.SetTextureStageState(0,
			D3D.TextureStageStates.AlphaArgument1, (int)arg3);
			dev.SetTextureStageState(0,
			D3D.TextureStageStates.AlphaArgument2, (int)arg4);
		}

		private void drawTriangle(D3D.CustomVertex.TransformedColoredTextured[] verts) {
			// Draws one fan triangle from the first three entries of the buffer, with no texture.
			dev.SetTexture(0, null);
			Microsoft.DirectX.GraphicsStream st = vertexBuffer.Lock(0, 0, D3D.LockFlags.None);
			st.Write (verts);
			vertexBuffer.Unlock();

			//描画
			dev.DrawPrimitives(D3D.PrimitiveType.TriangleFan, 0, 1);
		}

		/// <summary>
		/// Only X, Y, Z and colour are written for the first three entries. x, y and color each
		/// need at least three elements.
		/// </summary>
		public void DrawTriangle(float[] x, float[] y, Color[] color) {
			for (int i = 0; i < 3; ++i) {
				verts[i].X = x[i];
				verts[i].Y = y[i];
			}
			for (int i = 0; i < 3; ++i) {
				verts[i].Z = 0;
				verts[i].Color = color[i].ToArgb ();
			}
			drawTriangle(verts);
		}

		// center	中心色
		// edge		エッジ色
		// r		半径
		// divide	分割数	小さいほど角がとがる
		public void DrawCircle(float x, float y, float r, int divide, Color center, Color edge) {
			// Builds a fan of divide triangles around the centre, each joining the centre, the
			// previous edge point and the next one. The angle step is just under 2π/divide.
			Color[] color = {center, edge, edge};
			double ang = Math.PI / divide * 1.999999;
			float[] lx = {x, 0, x + r};
			float[] ly = {y, 0, y};
			for (float i = 0; i < divide; ++i) {
				float nr = r;
				// divide/2 is integer division. For divide=8, steps 0..3 (sin ≥ 0, so below the
				// centre on screen) use a vertical radius of r/4, and steps 4..7 use the full r.
				float sub_r = (i >= divide / 2) ? r : r / 4;
				float nx = (float)(Math.Cos(ang * (i + 1)) * nr);
				float ny = (float)(Math.Sin(ang * (i + 1)) * sub_r);
				lx[1] = lx[2];
				ly[1] = ly[2];
				lx[2] = x + nx;
				ly[2] = y + ny;
				DrawTriangle(lx, ly, color);
			}
		}

		/// <summary>
		/// Each segment takes its own x and y radius from r. The starting point uses the last
		/// radius so the fan closes. An empty array throws IndexOutOfRangeException.
		/// </summary>
		public void DrawCircle(float x, float y, PointF[] r, Color center, Color edge) {
			Color[] color = {center, edge, edge};
			double ang = Math.PI / r.Length * 1.999999;
			float[] lx = {x, 0, x + (float)(Math.Cos(0) * r[r.Length - 1].X)};
			float[] ly = {y, 0, y + (float)(Math.Sin(0) * r[r.Length - 1].Y)};
			for (int i = 0; i < r.Length; ++i) {
				float nx = (float)(Math.Cos(ang * (i + 1)) * r[i].X);
				float ny = (float)(Math.Sin(ang * (i + 1)) * r[i].Y);
				lx[1] = lx[2];
				ly[1] = ly[2];
				lx[2] = x + nx;
				ly[2] = y + ny;
				DrawTriangle(lx, ly, color);
			}
		}
		#endregion

		#region プロパティ
		public int
			Width {
			get {
				return userWidth;
			}
		}
		public int
			Height {
			get {
				return userHeight;
			}
		}
		#endregion

		#region コンストラクタ周り
		/// <exception cref="System.Exception">DirectXの初期化に失敗した。</exception>
		public Peldaria(System.Windows.Forms.Form window, Size vramSize, InitResource init, FreeResource free) {
			// Width and Height keep the requested size, while the window and back buffer grow by
			// the debug margins. For example, 640 wide with a debug width of 200 gives an 840-wide
			// buffer and DebugLeft of 645.
			userWidth = vramSize.Width;
			userHeight = vramSize.Height;
			window.Width += Form.DebugWidth;
			window.Height += Form.DebugHeight;
			vramSize.Width += Form.DebugWidth;
			vramSize.Height += Form.DebugHeight;
			DebugMode = Form.DebugWidth > 0 || Form.DebugHeight > 0;
			DebugLeft = Form.DebugWidth > 0 ? userWidth + 5 : 0;
			DebugTop = Form.DebugHeight > 0 ? userHeight + 5 : 0;
			this.window = window;
			this.initResource = init;
			this.freeResource = free;
			this.vramSize = vramSize;
			// Saved so ChangeScreen can restore the border when returning to windowed mode.
			windowBorderStyle = window.FormBorderStyle;

			InitDevice ();
		}

		private void InitDevice() {
			// On re-initialisation, the old buffer and device are released first.
			if (dev != null) {
				vertexBuffer.Dispose();
				dev.Dispose();
				dev = null;
			}

			// param persists across resets, so settings made by ChangeScreen survive InitDevice.
			if (param == null) {
				param = CreateParam ();
			}
			param.DeviceWindow = window;
			Define[] defs = {
				new Define(D3D.DeviceType.Hardware, D3D.CreateFlags.HardwareVertexProcessing),
				new Define(D3D.DeviceType.Hardware, D3D.CreateFlags.MixedVertexProcessing),
				new Define(D3D.DeviceType.Hardware, D3D.CreateFlags.SoftwareVertexProcessing),
				new Define(D3D.DeviceType.Software, D3D.CreateFlags.HardwareVertexProcessing),
				new Define(D3D.DeviceType.Software, D3D.CreateFlags.MixedVertexProcessing),
				new Define(D3D.DeviceType.Software, D3D.CreateFlags.SoftwareVertexProcessing),
			};
			// Tries hardware before software, each with hardware, then mixed, then software vertex
			// processing. The first device that constructs wins, failures move on to the next
			// pair, and if none succeeds the method throws.
			foreach (Define def in defs) {
				try {
					dev = new D3D.Device(0, def.type, window,	def.flags, param);
					deviceType = def.type;
					createFlags = def.flags;
				} catch {
					continue;
				}
				break;
			}
			if (dev == null) {
				throw new System.Exception("DirectXの初期化ができませんでした。");
			}

			// Points the render target at the back buffer of the new device.
			RestorePrimarySurface();

			D3D.RenderStateManager rsMgr = dev.RenderState;

			// カリング（回り込み）
			rsMgr.CullMode = D3D.Cull.None;

			// ライトを無効
			rsMgr.Lighting = false;

			//Zバッファ機能を無効
			rsMgr.ZBufferEnable = false;

			//アルファブレンド（透明処理）αを有効にする
			AlphaBrend(AlphaBrendType.Normal);

			//ポリゴン情報初期化
			verts = new D3D.CustomVertex.TransformedColoredTextured[4];
			vertexBuffer = new D3D.VertexBuffer(
				typeof(D3D.CustomVertex.TransformedColoredTextured), 4, dev, D3D.Usage.None, D3D.CustomVertex.TransformedColoredTextured.Format,
				D3D.Pool.Managed
			);
			dev.SetStreamSource(0, vertexBuffer, 0);
			dev.VertexFormat = D3D.CustomVertex.TransformedColoredTextured.Format;
			
			//ポリゴン描画用
			Sprite.Init (dev, this);
			Font.Init (this);
			Fontlet.Init (this);

			Clear (Color.Black);
		}

		/// <summary>
		/// Current render target: the back buffer, or a surface chosen through SetPrimarySurface.
		/// </summary>
		public D3D.Surface CurrentSurface {
			get {
				return currentSurface;
			}
		}

		/// <summary>
		/// Redirects drawing to surface until RestorePrimarySurface switches back to the back
		/// buffer.
		/// </summary>
		public void SetPrimarySurface(D3D.Surface surface) {
			currentSurface = surface;
			dev.SetRenderTarget(0, currentSurface);
		}

		public void RestorePrimarySurface() {
			currentSurface = dev.GetBackBuffer(0, 0, D3D.BackBufferType.Mono);
			dev.SetRenderTarget(0, currentSurface);
		}

		public void Clear(Color color) {
			dev.Clear(D3D.ClearFlags.Target, color, 0, 0);
		}

		public void Begin() {
			dev.BeginScene();
		}

		public void End () {
			dev.EndScene();
			try {
				// In windowed mode, the vramSize region, including the debug area, is scaled to
				// the window's client size.
				if (param.Windowed) {
					Rectangle RectSrc = new Rectangle(new Point(0, 0), vramSize);
					Rectangle RectDst = new Rectangle(new Point(0, 0), window.ClientSize);
					dev.Present(RectSrc, RectDst, window);
				} else {
					dev.Present();
				}
			} catch (D3D.DeviceLostException e) {
				// If the device is still lost, the thread sleeps 10 ms and the frame is dropped.
				// If it can be reset, the device is reset and then fully rebuilt by Reset. Any
				// other code ends the program through Fault.
				int i;
				if (!dev.CheckCooperativeLevel(out i)) {
					switch (i) {
					case (int)D3D.ResultCode.DeviceLost:
						System.Threading.Thread.Sleep(10);
						break;
					case (int)D3D.ResultCode.DeviceNotReset:
						dev.Reset(param);
						Reset();
						break;
					default:
						Fault("Peldaria.End()", e);
						break;
					}
				}
			}
		}

		public void Reset() {
			// InitDevice must come first so the callback sees the new device.
			InitDevice ();
			initResource ();
		}

		/// <summary>
		/// Toggles between windowed mode and fixed 640x480 full screen (X8R8G8B8, 60 Hz). The
		/// window is hidden while its border and size change and the device is rebuilt.
		/// </summary>
		public void ChangeScreen() {
			if (param.Windowed) {
				window.Hide();
				window.SuspendLayout();
				window.FormBorderStyle = FormBorderStyle.None;
				window.ClientSize = new Size(640, 480);
				window.ResumeLayout();
				param = CreateParam();
				param.Windowed = false;
				param.BackBufferWidth = 640;
				param.BackBufferHeight = 480;
				param.BackBufferFormat = D3D.Format.X8R8G8B8;
				param.FullScreenRefreshRateInHz = 60;
				Reset();
				window.Show();
			} else {
				// Going back to windowed mode rebuilds param from vramSize and restores the saved
				// border style.
				param = CreateParam();
				Reset();
				window.Hide();
				window.SuspendLayout();
				window.FormBorderStyle = windowBorderStyle;
				window.ResumeLayout();
				window.Show();
			}
		}

		public void Locate(float x, float y) {
			LastX = x;
			LastY = y;
		}

		public void Origin(float x, float y) {
			OriginX = x;
			OriginY = y;
		}

		public void Home() {
			LastX = OriginX;
			LastY = OriginY;
		}

		/// <summary>
		/// Shows the exception text, then ends the process with exit code 1.
		/// </summary>
		public static void Fault(string hint, System.Exception e) {
			MessageBox.Show(hint + ":" + e.ToString());
			Application.Exit();
			Environment.Exit(1);
		}
		#endregion

		#region 内部関数
		private D3D.PresentParameters CreateParam() {
			D3D.PresentParameters p = new D3D.PresentParameters();
			// The back buffer includes the debug margins. Presentation is immediate, without
			// waiting for vertical sync.
			p.BackBufferWidth = vramSize.Width;
			p.BackBufferHeight = vramSize.Height;
			p.BackBufferCount = 1;  //バッファの総数
			p.Windowed = true; //true でウィンドウモード false でフルスクリーンモード。
			p.SwapEffect = D3D.SwapEffect.Discard;
			p.PresentFlag = D3D.PresentFlag.LockableBackBuffer;
			p.MultiSample = D3D.MultiSampleType.None;
			p.MultiSampleQuality = 0;
			p.EnableAutoDepthStencil = false;
			p.PresentationInterval = D3D.PresentInterval.Immediate; //バッファの切り替え
			return p;
		}

		/// <summary>
		/// One device type and creation flag pair tried by InitDevice.
		/// </summary>
		private struct Define {
			public D3D.DeviceType
				type;
			public D3D.CreateFlags
				flags;
			public Define(D3D.DeviceType t, D3D.CreateFlags f) {
				type = t;
				flags = f;
			}
		}

		~Peldaria() {
			Dispose ();
		}
		/// <summary>
		/// freeResource runs on every call, while the device is disposed only once because dev is
		/// cleared.
		/// </summary>
		public void Dispose() {
			freeResource ();
			if (dev != null) {
				dev.Dispose ();
				dev = null;
			}
			GC.SuppressFinalize (this);
		}
		#endregion

		#region デバッグフォーム用
		/// <summary>
		/// Wraps the current device. After a Reset, it refers to a device that has been disposed.
		/// </summary>
		public GetGraphics GetGraphics() {
			return new GetGraphics(dev);
		}
		#endregion
	}
}

// Stand-in for Managed DirectX's Direct3D, which is Windows-only native code: not the
// real renderer. Surfaces and textures hold System.Drawing Bitmaps, and Device draws the
// vertices last written to its vertex buffer onto the current render target with
// System.Drawing. Render and texture-stage states are kept, not emulated.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D {
	public enum DeviceType { Hardware, Software }
	public enum CreateFlags { HardwareVertexProcessing, MixedVertexProcessing, SoftwareVertexProcessing }
	public enum Pool { Default, Managed }
	public enum Usage { None, RenderTarget }
	public enum BackBufferType { Mono }
	public enum ClearFlags { Target }
	public enum TextureFilter { Linear }
	public enum Blend { Zero, One, SourceColor, InvSourceColor, SourceAlpha, InvSourceAlpha, DestinationAlpha }
	public enum TextureOperation { Modulate, Add, AddSigned, AddSigned2X, Subtract, DotProduct3 }
	public enum TextureArgument { Current, TextureColor }
	public enum TextureStageStates { ColorOperation, ColorArgument1, ColorArgument2, AlphaOperation, AlphaArgument1, AlphaArgument2 }
	public enum Cull { None }
	public enum LockFlags { None }
	public enum PrimitiveType { TriangleStrip, TriangleFan }
	public enum SwapEffect { Discard }
	public enum PresentFlag { LockableBackBuffer }
	public enum MultiSampleType { None }
	public enum PresentInterval { Immediate }
	public enum Format { X8R8G8B8 }
	public enum ResultCode { DeviceLost, DeviceNotReset }
	[Flags]
	public enum VertexFormats { Transformed = 4, Diffuse = 64, Texture1 = 256 }

	public class DeviceLostException : Exception {
	}

	public class PresentParameters {
		public int BackBufferWidth, BackBufferHeight, BackBufferCount, MultiSampleQuality, FullScreenRefreshRateInHz;
		public bool Windowed, EnableAutoDepthStencil;
		public SwapEffect SwapEffect;
		public PresentFlag PresentFlag;
		public MultiSampleType MultiSample;
		public PresentInterval PresentationInterval;
		public Format BackBufferFormat;
		public Control DeviceWindow;
	}

	public class RenderStateManager {
		public Cull CullMode;
		public bool Lighting, ZBufferEnable, AlphaBlendEnable, FogEnable;
		public Blend SourceBlend, DestinationBlend;
	}

	public struct SurfaceDescription {
		public int Width, Height;
	}

	public class Surface : IDisposable {
		internal Bitmap Bitmap;
		Graphics graphics;

		internal Surface(Bitmap bitmap) {
			Bitmap = bitmap;
		}

		public Surface(Device device, Bitmap bitmap, Pool pool) : this(new Bitmap(bitmap)) {
		}

		public SurfaceDescription Description {
			get {
				SurfaceDescription d;
				d.Width = Bitmap.Width;
				d.Height = Bitmap.Height;
				return d;
			}
		}

		public Graphics GetGraphics() {
			if (graphics == null) {
				graphics = Graphics.FromImage(Bitmap);
			}
			return graphics;
		}

		public void Dispose() {
			if (graphics != null) {
				graphics.Dispose();
			}
			Bitmap.Dispose();
		}
	}

	public class Texture : IDisposable {
		internal Bitmap Bitmap;

		/// <summary>
		/// Usage and pool are ignored, so a render-target texture is just a copy of the bitmap,
		/// unlike Direct3D, where a Default-pool render target lives in video memory.
		/// </summary>
		public Texture(Device device, Bitmap bitmap, Usage usage, Pool pool) {
			Bitmap = new Bitmap(bitmap);
		}

		/// <summary>
		/// Level is ignored: each call wraps the texture's own bitmap in a new Surface.
		/// </summary>
		public Surface GetSurfaceLevel(int level) {
			return new Surface(Bitmap);
		}

		public void Dispose() {
			Bitmap.Dispose();
		}
	}

	public class VertexBuffer : IDisposable {
		internal GraphicsStream Stream = new GraphicsStream();

		public VertexBuffer(Type type, int count, Device device, Usage usage, VertexFormats format, Pool pool) {
		}

		public GraphicsStream Lock(int offset, int size, LockFlags flags) {
			return Stream;
		}

		public void Unlock() {
		}

		public void Dispose() {
			Stream = null;
		}
	}

	public class CustomVertex {
		public struct TransformedColoredTextured {
			public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Diffuse | VertexFormats.Texture1;
			public float X, Y, Z, Rhw, Tu, Tv;
			public int Color;
		}
	}

	public class Device : IDisposable {
		public VertexFormats VertexFormat;
		RenderStateManager renderState = new RenderStateManager();
		Dictionary<TextureStageStates, int> stageStates = new Dictionary<TextureStageStates, int>();
		Control window;
		Surface backBuffer, target;
		Texture texture;
		VertexBuffer stream;

		public Device(int adapter, DeviceType type, Control window, CreateFlags flags, PresentParameters param) {
			this.window = window;
			Reset(param);
		}

		public RenderStateManager RenderState {
			get { return renderState; }
		}

		public void Reset(PresentParameters param) {
			backBuffer = new Surface(new Bitmap(param.BackBufferWidth, param.BackBufferHeight));
			target = backBuffer;
		}

		public Surface GetBackBuffer(int swapChain, int index, BackBufferType type) {
			return backBuffer;
		}

		public void SetRenderTarget(int index, Surface surface) {
			target = surface;
		}

		public void SetTexture(int stage, Texture texture) {
			this.texture = texture;
		}

		public void SetStreamSource(int index, VertexBuffer buffer, int offset) {
			stream = buffer;
		}

		public void SetTextureStageState(int stage, TextureStageStates state, int value) {
			stageStates[state] = value;
		}

		public void Clear(ClearFlags flags, Color color, float z, int stencil) {
			target.GetGraphics().Clear(color);
		}

		/// <summary>
		/// BeginScene and EndScene do nothing in this stub, whereas Direct3D expects draw calls to
		/// come between them.
		/// </summary>
		public void BeginScene() {
		}

		public void EndScene() {
		}

		public void StretchRectangle(Surface src, Rectangle srcRect, Surface dst, Rectangle dstRect, TextureFilter filter) {
			dst.GetGraphics().DrawImage(src.Bitmap, dstRect, srcRect, GraphicsUnit.Pixel);
		}

		static PointF ToPoint(CustomVertex.TransformedColoredTextured v) {
			return new PointF(v.X, v.Y);
		}

		// TriangleStrip (2) is the quad of vertices 0..3, TriangleFan (1) the triangle 0..2.
		public void DrawPrimitives(PrimitiveType type, int start, int count) {
			// Draws from the first vertices in the buffer whatever start and count are, and
			// ignores blending and texture-stage states, unlike Direct3D.
			var v = (CustomVertex.TransformedColoredTextured[])stream.Stream.Data;
			Color color = Color.FromArgb(v[0].Color);
			Graphics g = target.GetGraphics();
			if (texture == null) {
				PointF[] shape = type == PrimitiveType.TriangleFan
					? new PointF[] { ToPoint(v[0]), ToPoint(v[1]), ToPoint(v[2]) }
					: new PointF[] { ToPoint(v[0]), ToPoint(v[1]), ToPoint(v[3]), ToPoint(v[2]) };
				using (var brush = new SolidBrush(color)) {
					g.FillPolygon(brush, shape);
				}
				return;
			}
			Bitmap bmp = texture.Bitmap;
			RectangleF src = RectangleF.FromLTRB(v[0].Tu * bmp.Width, v[0].Tv * bmp.Height, v[3].Tu * bmp.Width, v[3].Tv * bmp.Height);
			Rectangle part = Rectangle.Intersect(Rectangle.Round(src), new Rectangle(new Point(), bmp.Size));
			if (part.Width <= 0 || part.Height <= 0) {
				return;
			}
			// System.Drawing goes over the whole image on every draw: draw from a copy of the part used.
			Bitmap piece = bmp;
			if (part.Size != bmp.Size) {
				piece = new Bitmap(part.Width, part.Height);
				using (Graphics pg = Graphics.FromImage(piece)) {
					pg.CompositingMode = CompositingMode.SourceCopy;
					pg.DrawImageUnscaled(bmp, -part.X, -part.Y);
				}
			}
			ImageAttributes attributes = null;
			if (color.ToArgb() != Color.White.ToArgb()) {
				var tint = new ColorMatrix();
				tint.Matrix00 = color.R / 255f;
				tint.Matrix11 = color.G / 255f;
				tint.Matrix22 = color.B / 255f;
				tint.Matrix33 = color.A / 255f;
				attributes = new ImageAttributes();
				attributes.SetColorMatrix(tint);
			}
			PointF[] dest = { ToPoint(v[0]), ToPoint(v[1]), ToPoint(v[2]) };
			g.DrawImage(piece, dest, new RectangleF(src.X - part.X, src.Y - part.Y, src.Width, src.Height), GraphicsUnit.Pixel, attributes);
			if (piece != bmp) {
				piece.Dispose();
			}
			if (attributes != null) {
				attributes.Dispose();
			}
		}

		public void Present() {
			Present(new Rectangle(new Point(), backBuffer.Bitmap.Size), window.ClientRectangle, window);
		}

		public void Present(Rectangle src, Rectangle dst, Control window) {
			using (Graphics g = window.CreateGraphics()) {
				g.DrawImage(backBuffer.Bitmap, dst, src, GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// Always reports the device as ready with result 0, unlike Direct3D, which reports a lost
		/// or not-reset device, so the caller's lost-device path never runs here.
		/// </summary>
		public bool CheckCooperativeLevel(out int result) {
			result = 0;
			return true;
		}

		public void Dispose() {
			backBuffer.Dispose();
		}
	}
}

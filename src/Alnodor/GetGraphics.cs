/*
 * Exposes a GDI+ Graphics on the device's first back buffer for debug drawing.
 */
using System.Drawing;
using Microsoft.DirectX.Direct3D;

namespace Alnodor {
	/// <summary>
	/// デバッグフォーム用: バックバッファの Graphics
	/// </summary>
	public class GetGraphics {
		public Graphics
			Graphics;

		public GetGraphics(Device dev) {
			Graphics = dev.GetBackBuffer(0, 0, BackBufferType.Mono).GetGraphics();
		}
	}
}

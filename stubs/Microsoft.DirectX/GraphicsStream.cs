// Stand-in for Managed DirectX, which is Windows-only native code: not the real
// library. It keeps what is written to a vertex buffer for Device.DrawPrimitives.
using System;

namespace Microsoft.DirectX {
	public class GraphicsStream {
		internal Array Data;

		/// <summary>
		/// Each write replaces the kept data; a real stream writes at its position.
		/// </summary>
		public void Write(Array data) {
			Data = (Array)data.Clone();
		}
	}
}

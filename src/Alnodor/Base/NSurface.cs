/*
 * Pairs a Direct3D surface with a texture in one holder.
 */
using Microsoft.DirectX.Direct3D;

#pragma warning disable 1591
namespace Alnodor {
	public class NSurface {
		public Surface Surface;
		public Texture Texture;
	}
}
#pragma warning restore 1591

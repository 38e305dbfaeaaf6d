/*
 * Loads a bitmap from a file and can make every pixel of one corner's colour transparent. The
 * implicit conversion returns the wrapped Bitmap field itself, so it shares the lifetime that
 * Dispose controls.
 */
using System;
using System.Drawing;

namespace Alnodor
{
  public class Image:IDisposable
  {
    Bitmap bmp;

    ~Image()
    {
      Dispose();
    }

    public void Dispose()
    {
      if (bmp != null)
        bmp.Dispose();
      GC.SuppressFinalize(this);
    }

    public static implicit operator Bitmap(Image x)
    {
      return x.bmp;
    }

    public Image(string filename,ImageType type)
    {
      bmp = new Bitmap(filename);
      switch(type)
      {
      case ImageType.NoColorkey:
        break;
      case ImageType.Colorkey:
        SetColorkey();
        break;
      default:break;
      }
    }

    public void SetColorkey()
    {
      // The top-left pixel's colour becomes the transparent colour throughout the image.
      bmp.MakeTransparent(bmp.GetPixel(0,0));
    }
    public void SetColorkeyRightBottom()
    {
      bmp.MakeTransparent(bmp.GetPixel(bmp.Width-1,bmp.Height-1));
    }
  }
}

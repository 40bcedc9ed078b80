// Stand-in for the Direct3D renderer Renderer.Core: it draws frames into a WriteableBitmap.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Renderer.Core
{
    public enum FrameFormat
    {
        X8R8G8B8,
        YUY2
    }

    public class D3DImageSource
    {
        WriteableBitmap bitmap;

        public ImageSource ImageSource
        {
            get { return bitmap; }
        }

        public bool SetupSurface(int width, int height, FrameFormat format)
        {
            if (width <= 0 || height <= 0)
            {
                return false;
            }
            PixelFormat pixelFormat = format == FrameFormat.YUY2 ? PixelFormats.Gray16 : PixelFormats.Bgr32;
            bitmap = new WriteableBitmap(width, height, 96, 96, pixelFormat, null);
            return true;
        }

        public void Render(IntPtr frame)
        {
            int stride = bitmap.PixelWidth * bitmap.Format.BitsPerPixel / 8;
            var rect = new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight);
            bitmap.WritePixels(rect, frame, stride * bitmap.PixelHeight, stride);
        }
    }
}

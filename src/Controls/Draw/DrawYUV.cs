/*
 * Renders a frame from an unmanaged buffer into a WPF ImageSource through a D3DImageSource surface
 * that is created on first use and rebuilt whenever the frame size changes. Draw calls
 * CreateD3DSource when needed and then renders into the surface; any failure returns null instead
 * of throwing.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using Renderer.Core;

namespace MToolkit.Controls.Draw
{
    public class DrawYUV
    {
        D3DImageSource d3dSource;
        /// <summary>
        /// While false, Draw's size check short-circuits before touching d3dSource, and a new
        /// surface setup is tried on every call.
        /// </summary>
        bool hasLoad = false;
        public ImageSource Draw(IntPtr src, int width, int height, int size, int drawType)
        {
            try
            {
                //未加载或尺寸变化时，重新创建d3dSource
                if (hasLoad == false || d3dSource.ImageSource.Width != width || d3dSource.ImageSource.Height != height)
                {
                    CreateD3DSource(width, height, drawType);
                }

                if (hasLoad == true)
                {
                    try
                    {
                        d3dSource.Render(src);
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }

                return d3dSource.ImageSource;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                return null;
            }
        }

        public bool CreateD3DSource(int width, int height, int drawType)
        {
            d3dSource = new D3DImageSource();
            FrameFormat format = FrameFormat.X8R8G8B8;
            // A drawType of 0 selects X8R8G8B8 and 1 selects YUY2; any other value keeps the
            // X8R8G8B8 default.
            if (drawType == 0)
            {
                format = FrameFormat.X8R8G8B8;
            }
            else if (drawType == 1)
            {
                format = FrameFormat.YUY2;
            }
            bool val = d3dSource.SetupSurface(width, height, format);
            // The old surface has already been replaced, so the flag must track only this setup's
            // result.
            hasLoad = false;
            if (val == true)
            {
                hasLoad = true;
            }
            return val;
        }
    }
}

// Stands in for Paint.NET: the image types that the plugin reads and draws on, with real pixels.
using System;
using System.Drawing;

namespace PaintDotNet
{
    public struct ColorBgra
    {
        public byte B;
        public byte G;
        public byte R;
        public byte A;
    }

    public class Surface
    {
        internal Bitmap bitmap;

        /// <summary>
        /// Holds a 32-bit copy of the image's pixels.
        /// </summary>
        public Surface(Image image)
        {
            // Paint.NET's Surface is made from a width and height, not from an Image; this stub
            // instead copies the given image's pixels into its own bitmap.
            bitmap = new Bitmap(image);
        }

        public Rectangle Bounds
        {
            get
            {
                return new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            }
        }

        public ColorBgra this[int x, int y]
        {
            get
            {
                Color c = bitmap.GetPixel(x, y);
                return new ColorBgra { B = c.B, G = c.G, R = c.R, A = c.A };
            }
            set
            {
                bitmap.SetPixel(x, y, Color.FromArgb(value.A, value.R, value.G, value.B));
            }
        }
    }

    public class RenderArgs
       : IDisposable
    {
        private Graphics graphics;

        public RenderArgs(Surface surface)
        {
            Surface = surface;
        }

        public Surface Surface { get; }

        /// <summary>
        /// Draws onto the Surface's own pixels; Dispose releases it.
        /// </summary>
        public Graphics Graphics
        {
            get
            {
                if (graphics == null)
                {
                    graphics = Graphics.FromImage(Surface.bitmap);
                }
                return graphics;
            }
        }

        public void Dispose()
        {
            if (graphics != null)
            {
                graphics.Dispose();
            }
        }
    }

    public class PdnRegion
    {
        private Rectangle bounds;

        public PdnRegion(Rectangle bounds)
        {
            this.bounds = bounds;
        }

        public Rectangle GetBoundsInt()
        {
            return bounds;
        }
    }
}

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace QLabelSDK
{
    /// <summary>
    /// Picture work for the Image item: loading, dithering, reduction to one bit and rotation.
    /// The bitmaps handed back are clones of the ones drawn on, because libgdiplus (Mono) leaves
    /// a bitmap unchanged by RotateFlip's plain flips once a Graphics has drawn on it.
    /// </summary>
    public static class ImageAccess
    {
        /// <summary>
        /// Loads a copy of one frame of a picture file; the file is not kept open.
        /// </summary>
        public static Bitmap OpenImageFile(string fileName, int frame, bool useEmbeddedColorManagement)
        {
            using (FileStream stream = File.OpenRead(fileName))
            using (System.Drawing.Image picture = System.Drawing.Image.FromStream(stream, useEmbeddedColorManagement))
            {
                if (frame > 0)
                    picture.SelectActiveFrame(new FrameDimension(picture.FrameDimensionsList[0]), frame);
                using (Bitmap copy = new Bitmap(picture))
                    return (Bitmap)copy.Clone();
            }
        }

        /// <summary>
        /// Dithers the bitmap in place to black and white dots. DitherType.Default leaves it as
        /// it is.
        /// </summary>
        public static void DitherImage(Bitmap bitmap, int ditherType)
        {
            if ((DitherType)ditherType != DitherType.FloydSteinberg)
                return;
            int width = bitmap.Width, height = bitmap.Height;
            float[,] grey = new float[width, height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    grey[x, y] = bitmap.GetPixel(x, y).GetBrightness();
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    float level = grey[x, y] < 0.5f ? 0 : 1;
                    float error = grey[x, y] - level;
                    bitmap.SetPixel(x, y, level == 0 ? Color.Black : Color.White);
                    // The error goes on to the unvisited neighbours: 7/16 right, 3/16 lower
                    // left, 5/16 below and 1/16 lower right.
                    if (x + 1 < width) grey[x + 1, y] += error * 7 / 16;
                    if (y + 1 == height) continue;
                    if (x > 0) grey[x - 1, y + 1] += error * 3 / 16;
                    grey[x, y + 1] += error * 5 / 16;
                    if (x + 1 < width) grey[x + 1, y + 1] += error / 16;
                }
        }

        /// <summary>
        /// A one-bit copy of the bitmap: dark pixels black, the rest white. Transparent pixels
        /// count as white.
        /// </summary>
        public static Bitmap AnyBitmapTo1Bits(Bitmap bitmap)
        {
            int width = bitmap.Width, height = bitmap.Height;
            Bitmap oneBit = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
            BitmapData bits = oneBit.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            byte[] rows = new byte[bits.Stride * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    // Palette entry 0 is black and 1 white, so a set bit is a white pixel.
                    Color pixel = bitmap.GetPixel(x, y);
                    if (pixel.A < 128 || pixel.GetBrightness() >= 0.5f)
                        rows[y * bits.Stride + x / 8] |= (byte)(0x80 >> (x % 8));
                }
            System.Runtime.InteropServices.Marshal.Copy(rows, 0, bits.Scan0, rows.Length);
            oneBit.UnlockBits(bits);
            return oneBit;
        }

        /// <summary>
        /// A new bitmap holding the picture turned by angle degrees clockwise, grown to hold all
        /// of it, on a white background.
        /// </summary>
        public static Bitmap RotateImage(Bitmap bitmap, float angle)
        {
            double radians = angle * Math.PI / 180;
            double cos = Math.Abs(Math.Cos(radians)), sin = Math.Abs(Math.Sin(radians));
            int width = (int)Math.Round(bitmap.Width * cos + bitmap.Height * sin);
            int height = (int)Math.Round(bitmap.Width * sin + bitmap.Height * cos);
            using (Bitmap rotated = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(rotated))
            {
                g.Clear(Color.White);
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                g.TranslateTransform(width / 2f, height / 2f);
                g.RotateTransform(angle);
                g.DrawImage(bitmap, -bitmap.Width / 2f, -bitmap.Height / 2f, bitmap.Width, bitmap.Height);
                g.Flush();
                return (Bitmap)rotated.Clone();
            }
        }
    }
}

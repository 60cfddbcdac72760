using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;

namespace QLabelSDK
{
    /// <summary>
    /// Prints label items on the network printer: the items send their commands through the
    /// static Send methods over the open SocketSDK connection.
    /// </summary>
    public class PrintJob
    {
        /// <summary>
        /// The printer's IPv4 address, as IPAddress.Address holds it.
        /// </summary>
        public long NetworkIPAddress { get; set; }

        public static bool SendStringToPrinter(string command)
        {
            return SocketSDK.SocketSDK.SendByteToPrinter(Encoding.Default.GetBytes(command));
        }

        /// <summary>
        /// Sends a one-bit bitmap at x, y: "Q x,y,bytesPerRow,rows" and then the rows, a set bit a
        /// black dot.
        /// </summary>
        public static bool SendBitmapToPrinter(int x, int y, Bitmap oneBit, int mode)
        {
            int width = oneBit.Width, height = oneBit.Height, bytesPerRow = (width + 7) / 8;
            BitmapData bits = oneBit.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
            byte[] stride = new byte[bits.Stride * height];
            System.Runtime.InteropServices.Marshal.Copy(bits.Scan0, stride, 0, stride.Length);
            oneBit.UnlockBits(bits);
            // In the bitmap a set bit is white (palette entry 1); the printer takes a set bit as
            // black, so the bits are turned over and the padding after the last dot is cleared.
            byte[] rows = new byte[bytesPerRow * height];
            byte lastMask = (byte)(0xFF << (bytesPerRow * 8 - width));
            for (int row = 0; row < height; row++)
                for (int i = 0; i < bytesPerRow; i++)
                    rows[row * bytesPerRow + i] = (byte)(~stride[row * bits.Stride + i] & (i == bytesPerRow - 1 ? lastMask : 0xFF));
            return SendStringToPrinter("Q" + x + "," + y + "," + bytesPerRow + "," + height + "\r\n")
                && SocketSDK.SocketSDK.SendByteToPrinter(rows);
        }
    }
}

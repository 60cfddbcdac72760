using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;

namespace QLabelSDK
{
    /// <summary>
    /// Prints label items on the network printer: the items send their commands through the
    /// static Send methods over the connection that Print opens.
    /// </summary>
    public class PrintJob
    {
        public const int PrintPort = 9100;

        /// <summary>
        /// The printer's IPv4 address, as IPAddress.Address holds it.
        /// </summary>
        public long NetworkIPAddress { get; set; }

        /// <summary>
        /// Prints one label holding the items.
        /// </summary>
        public bool Print(List<GraphicShape> graphicsList)
        {
            return Print(graphicsList, null);
        }

        /// <summary>
        /// Prints one label per row of the table, each item filled from that row; with no table,
        /// one label.
        /// </summary>
        public bool Print(List<GraphicShape> graphicsList, DataTable table)
        {
            SocketSDK.SocketSDK.NetworkIP = PrinterHandshake.LongToIP(NetworkIPAddress);
            SocketSDK.SocketSDK.PortNo = PrintPort;
            if (!SocketSDK.SocketSDK.OpenPort())
                return false;
            QLabel.DataRow = null;
            bool sent = true;
            try
            {
                if (table == null)
                    sent = PrintLabel(graphicsList, null);
                else
                    foreach (DataRow row in table.Rows)
                        sent &= PrintLabel(graphicsList, row);
            }
            finally
            {
                SocketSDK.SocketSDK.ClosePort();
            }
            return sent;
        }

        private static bool PrintLabel(List<GraphicShape> graphicsList, DataRow row)
        {
            bool sent = SendStringToPrinter("^L\r\n");
            foreach (GraphicShape item in graphicsList)
                sent &= row == null ? item.PrintMyToString() : item.PrintToStringDBase(row);
            return SendStringToPrinter("E\r\n") && sent;
        }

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

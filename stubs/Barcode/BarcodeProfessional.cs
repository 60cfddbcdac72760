// Stand-in for the commercial barcode engine Neodynamic.SDK.Barcode, which is not served: only
// the members that QLabelSDK's QRCode and MaxiCode call. QR code and Data Matrix are encoded by
// ZXing.Net; MaxiCode, which no served package encodes, is a plain picture of the symbol's fixed
// size (its bullseye only), not a readable symbol.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.QrCode;

namespace Neodynamic.SDK.Barcode
{
    public enum Symbology { QRCode, DataMatrix, MaxiCode }
    public enum QRCodeEncoding { Auto }
    public enum QRCodeVersion { Auto }
    public enum MicroQRCodeVersion { Auto }
    public enum MaxiCodeModes { Mode2 = 2, Mode3 = 3, Mode4 = 4, Mode5 = 5, Mode6 = 6 }

    public class BarcodeProfessional
    {
        /// <summary>Pictures are made at this resolution.</summary>
        private const float Dpi = 96;

        public Symbology Symbology { get; set; }
        public string Code { get; set; }
        public QRCodeEncoding QRCodeEncoding { get; set; }
        /// <summary>Width of one module, in inches.</summary>
        public double QRCodeModuleSize { get; set; } = 1 / 96.0;
        public QRCodeVersion QRCodeVersion { get; set; }
        public MicroQRCodeVersion MicroQRCodeVersion { get; set; }
        /// <summary>Blank margin round the symbol, in inches.</summary>
        public double QuietZoneWidth { get; set; }
        public MaxiCodeModes MaxiCodeMode { get; set; } = MaxiCodeModes.Mode4;

        /// <summary>True when Code can be encoded in the Symbology.</summary>
        public bool IsCodeValid
        {
            get
            {
                try
                {
                    return Symbology == Symbology.MaxiCode ? MaxiCodeFits() : Encode() != null;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public System.Drawing.Image GetBarcodeImage()
        {
            int quiet = (int)Math.Round(QuietZoneWidth * Dpi);
            if (Symbology == Symbology.MaxiCode)
            {
                // MaxiCode's fixed size is 1.11 by 1.054 inches.
                Bitmap maxi = new Bitmap((int)Math.Round(1.11 * Dpi) + 2 * quiet, (int)Math.Round(1.054 * Dpi) + 2 * quiet);
                using (Graphics g = Graphics.FromImage(maxi))
                using (Pen ring = new Pen(Color.Black, 3))
                {
                    g.Clear(Color.White);
                    for (int radius = 4; radius <= 16; radius += 6)
                        g.DrawEllipse(ring, maxi.Width / 2f - radius, maxi.Height / 2f - radius, 2 * radius, 2 * radius);
                }
                return maxi;
            }
            BitMatrix matrix = Encode();
            int module = Math.Max(1, (int)Math.Round(QRCodeModuleSize * Dpi));
            Bitmap image = new Bitmap(matrix.Width * module + 2 * quiet, matrix.Height * module + 2 * quiet);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                for (int y = 0; y < matrix.Height; y++)
                    for (int x = 0; x < matrix.Width; x++)
                        if (matrix[x, y])
                            g.FillRectangle(Brushes.Black, quiet + x * module, quiet + y * module, module, module);
            }
            return image;
        }

        /// <summary>
        /// One bit a module, no margin; throws when Code doesn't fit.
        /// </summary>
        private BitMatrix Encode()
        {
            Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 0 } };
            // Auto: ISO-8859-1 where it holds every character, else UTF-8.
            if (!IsLatin1)
                hints[EncodeHintType.CHARACTER_SET] = "UTF-8";
            if (Symbology == Symbology.DataMatrix)
                return new DataMatrixWriter().encode(Code, BarcodeFormat.DATA_MATRIX, 0, 0, hints);
            return new QRCodeWriter().encode(Code, BarcodeFormat.QR_CODE, 0, 0, hints);
        }

        /// <summary>
        /// MaxiCode holds up to 84 characters in modes 2 and 3 (after the postal data), 93 in
        /// modes 4 and 6 and 77 in mode 5, each one byte.
        /// </summary>
        private bool MaxiCodeFits()
        {
            int capacity;
            switch (MaxiCodeMode)
            {
                case MaxiCodeModes.Mode2:
                case MaxiCodeModes.Mode3:
                    capacity = 84;
                    break;
                case MaxiCodeModes.Mode4:
                case MaxiCodeModes.Mode6:
                    capacity = 93;
                    break;
                case MaxiCodeModes.Mode5:
                    capacity = 77;
                    break;
                default:
                    return false;
            }
            return IsLatin1 && Code.Length > 0 && Code.Length <= capacity;
        }

        /// <summary>True when every character of Code is one byte of ISO-8859-1.</summary>
        private bool IsLatin1
        {
            get { return Code.All(c => c <= 0xFF); }
        }
    }
}

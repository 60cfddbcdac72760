/*
 * Turns label data into a QR code image, or a Data Matrix image when Type is 3, using the
 * BarcodeProfessional component, and draws that image at the element's anchor in one of four
 * rotations. Draw, IsCodeValid and both MyToString overloads first refresh dispdata through
 * FillPrintingData and then read DispData. Draw also sizes and places the element's rectangle from
 * the generated image. MyToString writes a comma-separated command line followed by the data, and
 * the string constructor reads that same field order back. The ToStringDBase overloads set
 * QLabel.DataRow before serializing.
 */
using System;
using System.Text;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Windows.Forms.Design;

//Barcode
using Neodynamic.SDK.Barcode;
using System.Xml.Serialization;

namespace QLabelSDK
{
    [Serializable()]
    public class QRCode : Graphic
    {
            
        /// <summary>
        ///加密模式
        /// </summary>
        [XmlAttribute]
        [Category("Encoding")]
        [Description("Gets or sets the Mode. Its value must be 1 up to 5.")]
        public QREncoding Mode { get; set; }

        /// <summary>
        ///加密类型
        /// </summary>
        [Description("Gets or sets the Type. Its value must be 1 or 2.")]
        [Category("Encoding")]
        [XmlAttribute]
        public int Type { get; set; }

        /// <summary>
        ///错误修复级别
        /// </summary>
        [XmlAttribute]
        [Category("Encoding")]
        [Description("Gets or sets the ErrorCorrectionLevel. Its value must be one of (L、M、Q、H).")]
        public char ErrorCorrectionLevel { get; set; }

        /// <summary>
        ///Mask值
        /// </summary>
        [Description("Gets or sets the Mask. Its value must be 0 up to 8.")]
        [Category("Encoding")]
        [XmlAttribute]
        public int Mask { get; set; }

        /// <summary>
        ///码元大小
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the Multiple. Its value must be 1 up to 8.")]
        [XmlAttribute]
        public int Multiple { get; set; }

        

        /// <summary>
        /// Shared by Draw and IsCodeValid, which set its symbology and code on every call.
        /// </summary>
        BarcodeProfessional myBarcode;
        /// <summary>
        /// Holds the last image built by Draw, whose pixel size becomes the element size.
        /// </summary>
        System.Drawing.Image _image;

        /// <summary>
        /// Defaults are automatic encoding, type 1, error level M, mask 8, a module multiple of 5
        /// and sample data "1234".
        /// </summary>
        public QRCode()
            : base("W", 4, 4, "None", 200, Unit.Dot)
        {
            this.Direction = Orientation.Angle0;
            this.Mode = QREncoding.Auto;
            this.Type = 1;
            this.ErrorCorrectionLevel = 'M';
            this.Mask = 8;
            this.Multiple = 5;
            
            myBarcode = new BarcodeProfessional();
            this.Data = "1234";
           
        }

        public QRCode(float x, float y)
            : base("W", x, y)
        {
            this.Direction = Orientation.Angle0;
            this.Mode = QREncoding.Auto;
            this.Type = 1;
            this.ErrorCorrectionLevel = 'M';
            this.Mask = 8;
            this.Multiple = 5;
            
            myBarcode = new BarcodeProfessional();
            this.Data = "1234";
        }

        /// <summary>
        /// Reads the field order that MyToString writes: "W" plus x, then y, mode, type, level,
        /// mask, multiple, data length and direction; with fewer than nine items it returns after
        /// setting only Name.
        /// </summary>
        public QRCode(string command)
        {
            float factor = ConvertFactor(this.UnitType, this.Dpi);
            Name = "W";
            string[] items = command.Split(',');
            if (items.Length < 9)
                return;
            // Substring(1) skips the leading name letter, and dividing by the factor turns dot
            // positions back into the element's unit.
            X = Convert.ToInt32(items[0].Substring(1)) / factor;
            Y = Convert.ToInt32(items[1]) / factor;

            Mode = (QREncoding)Convert.ToInt32(items[2]);
            Type = Convert.ToInt32(items[3]);
            ErrorCorrectionLevel = items[4][0];
            Mask = Convert.ToInt32(items[5]);
            // Item 7, the data length, is not read, and the data is reset to the sample value
            // below.
            Multiple = Convert.ToInt32(items[6]);
            this.Direction = (Orientation)Convert.ToInt32(items[8]);
            this.Data = "1234";
            
            myBarcode = new BarcodeProfessional();

        }

        public override void Draw(Graphics g)
        {
            // Refreshed first so that DispData matches the current data before it goes to the
            // encoder.
            dispdata = FillPrintingData(false);
            System.Drawing.Drawing2D.GraphicsState gs = g.Save();            
            
            // Type 3 selects Data Matrix and any other value selects QR.
            if (this.Type == 3)
                myBarcode.Symbology = Symbology.DataMatrix;
            else
                myBarcode.Symbology = Symbology.QRCode;

            myBarcode.Code = DispData;
            myBarcode.QRCodeEncoding = QRCodeEncoding.Auto;
            // Multiple is divided by the device DPI, so the value shrinks as resolution rises; for
            // example 5 at 96 dpi gives about 0.052.
            myBarcode.QRCodeModuleSize = this.Multiple / g.DpiX;
            myBarcode.QRCodeVersion = QRCodeVersion.Auto;
            myBarcode.MicroQRCodeVersion = MicroQRCodeVersion.Auto;
            // With no quiet zone, the image bounds equal the symbol itself, and the rectangle
            // below is built from them.
            myBarcode.QuietZoneWidth = 0;
            // If the data is invalid or no image comes back, the method returns before any
            // transform is applied.
            if (myBarcode.IsCodeValid)
            {
                _image = myBarcode.GetBarcodeImage();
                if (_image == null)
                    return;
            }
            else return;

            // Image pixels are treated as 96-dpi pixels and scaled to the device; for example, 100
            // px at 203 dpi becomes about 211.5.
            float ratioX = g.DpiX / 96f;
            if (size.Width != _image.Width*ratioX )
            {
                size.Width = _image.Width*ratioX;
                justcreated = true;
            }

            if (size.Height != _image.Height*ratioX)
            {
                size.Height = _image.Height*ratioX;
                justcreated = true;
            }

            // The rectangle is rebuilt around the X,Y anchor so that it covers the rotated image.
            // At 90° it swaps width and height and extends left of X, so X=100 with height 50
            // gives left 51. At 180° it extends left and up, and at 270° it extends up. Each
            // vertical variant shares its plain angle's case.
            if (justcreated)
            {
                switch (Direction)
                {
                    case Orientation.Angle0:

                    case Orientation.Angle0_Vertical:
                        SetRectangle(X, Y, size.Width, size.Height);
                        justcreated = false;
                        break;


                    case Orientation.Angle90:

                    case Orientation.Angle90_Vertical:
                        SetRectangle(X - size.Height + 1, Y, size.Height, size.Width);
                        justcreated = false;
                        break;

                    case Orientation.Angle180:

                    case Orientation.Angle180_Vertical:
                        SetRectangle(X - size.Width + 1, Y - size.Height + 1, size.Width, size.Height);
                        justcreated = false;
                        break;


                    case Orientation.Angle270:

                    case Orientation.Angle270_Vertical:
                        SetRectangle(X, Y - size.Width + 1, size.Height, size.Width);
                        justcreated = false;
                        break;
                }
            }
            else
            {
                // When the size is unchanged, the existing rectangle is kept and only
                // AdjustPosition runs.
                AdjustPosition();
            }

            

            // The origin is moved to the pixel anchor and the image is then rotated about that
            // point, which matches the offsets that SetRectangle used above.
            switch (Direction)
            {
                case Orientation.Angle0:


                    g.TranslateTransform(_XInPixel, _YInPixel);
                    g.DrawImage(_image, 0, 0);
                    break;


                case Orientation.Angle90:

                    g.TranslateTransform(_XInPixel, _YInPixel);
                    g.RotateTransform(90);
                    g.DrawImage(_image, 0, 0);
                    break;

                case Orientation.Angle180:

                    g.TranslateTransform(_XInPixel, _YInPixel);
                    g.RotateTransform(180);
                    g.DrawImage(_image, 0, 0);
                    break;


                case Orientation.Angle270:
                    g.TranslateTransform(_XInPixel, _YInPixel);
                    g.RotateTransform(270);
                    g.DrawImage(_image, 0, 0);
                    break;
            }
            // Restoring the state keeps this element's translation and rotation from affecting
            // later drawing on the same Graphics.
            g.Restore(gs);
        }

        /// <summary>
        /// Uses the same symbology and data setup as Draw, but skips module size and version, and
        /// reports whether the component accepts the current data.
        /// </summary>
        public bool IsCodeValid()
        {
            dispdata = FillPrintingData(false);

            if (this.Type == 3)
                myBarcode.Symbology = Symbology.DataMatrix;
            else
                myBarcode.Symbology = Symbology.QRCode;

            myBarcode.Code = DispData;
            myBarcode.QRCodeEncoding = QRCodeEncoding.Auto;
            
            return myBarcode.IsCodeValid;

        }

        private void InitializeBarcodeGraphics()
        {
            
        }

        /// <summary>
        /// Name is joined to x without a comma, and the length field counts the characters of
        /// DispData, which follows after CRLF on its own line.
        /// </summary>
        internal override string MyToString()
        {
            dispdata = FillPrintingData(true, true);
            return Name + _XInPixel + "," +
                _YInPixel + "," +
                ((int)Mode).ToString() + "," +
                Type.ToString() + "," +
                ErrorCorrectionLevel + "," +
                Mask.ToString() + "," +
                Multiple.ToString() + "," +
                DispData.Length.ToString() + "," +
                ((int)Direction).ToString() + "\r\n" + DispData;
        }

        /// <summary>
        /// The offset is rounded before it is added to the pixel position; for example, x = 2.6
        /// adds 3.
        /// </summary>
        internal override string MyToString(float x, float y)
        {
            dispdata = FillPrintingData(true, true);
            
            return Name + ((int)Math.Round(x) + _XInPixel) + "," +
                ((int)Math.Round(y) + _YInPixel) + "," +
                ((int)Mode).ToString() + "," +
                Type.ToString() + "," +
                ErrorCorrectionLevel + "," +
                Mask.ToString() + "," +
                Multiple.ToString() + "," +
                DispData.Length.ToString() + "," +
                ((int)Direction).ToString() + "\r\n" + DispData;
        }

        /// <summary>
        /// QLabel.DataRow is set before the command is built and is left set afterwards.
        /// </summary>
        internal override string ToStringDBase(System.Data.DataRow row)
        {
            QLabel.DataRow = row;
            return MyToString();
        }

        internal override string ToStringDBase(System.Data.DataRow row, float x, float y)
        {
            QLabel.DataRow = row;
            return MyToString(x, y);
        }

    }
}

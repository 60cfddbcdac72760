/*
 * Tests for QLabelSDK label items at the pixel, rectangle and command-text level: an Image loaded
 * from a PNG, then turned, flipped and inverted into a one-bit bitmap; Floyd-Steinberg dithering;
 * barcode bounding rectangles for each direction; code validity by symbology; pasting; unit
 * factors; direction folding; and data-row substitution in printer commands. Pixels are judged by
 * brightness, so one-bit and colour bitmaps are tested the same way. Barcode sizes follow from
 * BarcodeProfessional drawing at 96 dpi.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QLabelSDK;
using QLabelSDK.Command;
using Xunit;

namespace Tests
{
    public class ItemTests
    {
        /// <summary>
        /// Brightness is 0 for black and 1 for white, so the one-half cut-off works on both indexed
        /// one-bit bitmaps and 32-bit canvases.
        /// </summary>
        private static bool IsBlack(Bitmap bitmap, int x, int y)
        {
            return bitmap.GetPixel(x, y).GetBrightness() < 0.5f;
        }

        /// <summary>
        /// A PNG file of a white picture whose left blackWidth columns are black.
        /// </summary>
        internal static string WritePicture(int width, int height, int blackWidth)
        {
            // Every call writes the same temp path, so a caller must load the picture before
            // asking for another one.
            string file = Path.Combine(Path.GetTempPath(), "qlabel-test.png");
            using (Bitmap picture = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(picture))
                {
                    g.Clear(Color.White);
                    // With width 40 and blackWidth 20, the left half is black and the right half
                    // white.
                    g.FillRectangle(Brushes.Black, 0, 0, blackWidth, height);
                }
                picture.Save(file, ImageFormat.Png);
            }
            return file;
        }

        [Fact]
        public void ImageLoadsAPictureTurnsItAndGivesItsOneBitBitmap()
        {
            string file = WritePicture(40, 20, 20);
            QLabelSDK.Image image = new QLabelSDK.Image();
            image.FileName = file;
            File.Delete(file); // the file is not kept open
            // The item takes the picture's pixel size, 40 by 20, as its rectangle.
            Assert.Equal(new SizeF(40, 20), image.BoundRect.Size);

            // Each round draws onto a throwaway canvas before reading GetBitmap, so the bitmap
            // checked reflects the Angle, flip and inverse settings changed since the last round.
            Func<Bitmap> redraw = () =>
            {
                using (Bitmap canvas = new Bitmap(100, 100))
                using (Graphics g = Graphics.FromImage(canvas))
                    image.Draw(g);
                Bitmap oneBit = image.GetBitmap();
                Assert.Equal(PixelFormat.Format1bppIndexed, oneBit.PixelFormat);
                Assert.Equal(new Size(40, 20), oneBit.Size);
                return oneBit;
            };
            Bitmap bits = redraw();
            // Point (5,10) lies in the left half and (35,10) in the right half; each later step
            // checks which of the two is black.
            Assert.True(IsBlack(bits, 5, 10) && !IsBlack(bits, 35, 10));

            // A half turn moves the black half to the right.
            image.Angle = 180;
            bits = redraw();
            Assert.True(!IsBlack(bits, 5, 10) && IsBlack(bits, 35, 10));

            // A horizontal flip on top of the half turn amounts to a vertical flip, which keeps
            // the black columns on the left.
            image.RotationFlip = RotateFlipType.RotateNoneFlipX;
            bits = redraw();
            Assert.True(IsBlack(bits, 5, 10) && !IsBlack(bits, 35, 10));

            // Inverting swaps black and white, so the right half is black again.
            image.Binverse = true;
            bits = redraw();
            Assert.True(!IsBlack(bits, 5, 10) && IsBlack(bits, 35, 10));

            // A quarter turn grows the picture to 20 by 40, which is then fitted into the item.
            image.Binverse = false;
            image.RotationFlip = RotateFlipType.RotateNoneFlipNone;
            image.Angle = 90;
            bits = redraw();
            // The black left half of the picture ends up on top, so at x 20 row 4 is black and row
            // 16 is white.
            Assert.True(IsBlack(bits, 20, 4) && !IsBlack(bits, 20, 16));

            // A flip set before the file is loaded turns the loaded copy, not the picture itself.
            image = new QLabelSDK.Image { RotationFlip = RotateFlipType.RotateNoneFlipX };
            // The flip set at construction combines with the half turn as in the earlier steps,
            // leaving black on the left.
            image.FileName = WritePicture(40, 20, 20);
            image.Angle = 180;
            bits = redraw();
            Assert.True(IsBlack(bits, 5, 10) && !IsBlack(bits, 35, 10));

            // A picture that cannot be drawn says so once, not again on every repaint.
            image.BoundRect = new RectangleF(4, 4, 0, 0);
            image.Binverse = true;
            using (Bitmap canvas = new Bitmap(100, 100))
            using (Graphics g = Graphics.FromImage(canvas))
            {
                // Answering's result is a message starting with Image draw error the first time
                // and null the second.
                Assert.StartsWith("Image draw error", NetSettingTests.Answering(() => image.Draw(g)));
                Assert.Null(NetSettingTests.Answering(() => image.Draw(g)));
            }
        }

        [Fact]
        public void FloydSteinbergDitherTurnsGreyIntoAMixOfDots()
        {
            using (Bitmap grey = new Bitmap(20, 20))
            {
                using (Graphics g = Graphics.FromImage(grey))
                    g.Clear(Color.FromArgb(128, 128, 128));
                // Grey 128 of 255 sits at about half brightness; Floyd-Steinberg passes each dot's
                // rounding error on to its neighbours, so roughly half of the 400 dots turn black.
                ImageAccess.DitherImage(grey, (int)DitherType.FloydSteinberg);
                Bitmap oneBit = ImageAccess.AnyBitmapTo1Bits(grey);
                int black = 0;
                for (int y = 0; y < 20; y++)
                    for (int x = 0; x < 20; x++)
                        if (IsBlack(oneBit, x, y)) black++;
                // 180 to 220 allows 20 dots either way of the expected 200.
                Assert.InRange(black, 180, 220);
            }
        }

        [Fact]
        public void BarcodesTakeTheSymbolsSizeForEveryDirection()
        {
            // At 96 dpi "1234" is a 21-module QR code of 5 dots a module; a MaxiCode is 107 by 101.
            foreach (Graphic code in new Graphic[] { new QRCode(200, 200), new MaxiCode(200, 200) })
            {
                // 105 is 21 modules of 5 dots; 107 by 101 is 1.11 by 1.054 inches at 96 dpi,
                // rounded from 106.56 and 101.18.
                SizeF symbol = code is QRCode ? new SizeF(105, 105) : new SizeF(107, 101);
                // Expected top-left corners: a turned symbol ends at 201 on the turned axis, so a
                // 90-degree QR code starts at x 201 − 105 = 96 and a 180-degree MaxiCode at (201 −
                // 107, 201 − 101) = (94, 100).
                var anchors = new Dictionary<QLabelSDK.Orientation, PointF>
                {
                    { QLabelSDK.Orientation.Angle0, new PointF(200, 200) },
                    { QLabelSDK.Orientation.Angle90, new PointF(201 - symbol.Height, 200) },
                    { QLabelSDK.Orientation.Angle180, new PointF(201 - symbol.Width, 201 - symbol.Height) },
                    { QLabelSDK.Orientation.Angle270, new PointF(200, 201 - symbol.Width) },
                };
                foreach (var anchor in anchors)
                {
                    code.Direction = anchor.Key;
                    using (Bitmap canvas = new Bitmap(400, 400))
                    using (Graphics g = Graphics.FromImage(canvas))
                    {
                        code.Draw(g);
                        // Quarter turns swap width and height.
                        bool turned = anchor.Key == QLabelSDK.Orientation.Angle90 || anchor.Key == QLabelSDK.Orientation.Angle270;
                        Assert.Equal(turned ? new SizeF(symbol.Height, symbol.Width) : symbol, code.BoundRect.Size);
                        Assert.Equal(anchor.Value, code.BoundRect.Location);
                        // Drawn again after a move, the rectangle follows the anchor.
                        code.Move(10, 10);
                        code.Draw(g);
                        Assert.Equal(new PointF(anchor.Value.X + 10, anchor.Value.Y + 10), code.BoundRect.Location);
                        // Moving back restores the anchor at (200,200) before the next direction
                        // is tried.
                        code.Move(-10, -10);
                    }
                }
            }
            using (Bitmap canvas = new Bitmap(400, 400))
            using (Graphics g = Graphics.FromImage(canvas))
            {
                g.Clear(Color.White);
                new QRCode(200, 200).Draw(g);
                // A QR code's top-left module always belongs to a finder pattern, so (202,202)
                // inside the first 5-dot module is black, while (198,198) outside the symbol stays
                // white.
                Assert.True(IsBlack(canvas, 202, 202) && !IsBlack(canvas, 198, 198));
            }
        }

        [Fact]
        public void IsCodeValidIsFalseForDataTheSymbologyCannotHold()
        {
            QRCode qr = new QRCode();
            Assert.True(qr.IsCodeValid());
            // The text is checked as Draw encodes it: 2000 digits fit a QR code, 8000 don't.
            qr.Data = new string('9', 2000);
            Assert.True(qr.IsCodeValid());
            // A QR code holds at most 7089 digits, so 2000 fit and 8000 do not.
            qr.Data = new string('9', 8000);
            Assert.False(qr.IsCodeValid());
            qr.Type = 3; // Data Matrix
            qr.Data = new string('9', 500);
            Assert.True(qr.IsCodeValid());
            // Data Matrix holds at most 3116 digits in its largest size, so 500 fit and 4000 do
            // not.
            qr.Data = new string('9', 4000);
            Assert.False(qr.IsCodeValid());

            MaxiCode maxi = new MaxiCode();
            Assert.True(maxi.IsCodeValid());
            // 100 characters is more than 93, the largest capacity MaxiCodeFits allows in any
            // mode.
            maxi.Data = new string('9', 100);
            Assert.False(maxi.IsCodeValid());
        }

        [Fact]
        public void PasteCommandPutsThePastedItemsInFrontAndTakesThemOutAgain()
        {
            Line line = new Line();
            QRectangle rect = new QRectangle();
            QRCode qr = new QRCode(50, 60);
            MaxiCode maxi = new MaxiCode(70, 80);
            List<GraphicShape> label = new List<GraphicShape> { line, rect };
            // Pasted items go in front of the existing ones, in their given order, and are
            // selected.
            PasteCommand paste = new PasteCommand(label, new List<GraphicShape> { qr, maxi });

            paste.Execute();
            Assert.Equal(new GraphicShape[] { qr, maxi, line, rect }, label);
            Assert.True(qr.Selected && maxi.Selected && !line.Selected);
            // Each pasted item is shifted by 10 in both directions: qr from (50,60) to (60,70) and
            // maxi from (70,80) to (80,90).
            Assert.Equal(new PointF(60, 70), new PointF(qr.X, qr.Y));
            Assert.Equal(new PointF(80, 90), new PointF(maxi.X, maxi.Y));

            // UnExecute takes out only the pasted items and leaves the rest in order.
            paste.UnExecute();
            Assert.Equal(new GraphicShape[] { line, rect }, label);
        }

        /// <summary>
        /// At 200 dpi: a dot is 1, an inch 200, a point 1/72 inch, a millimetre 8 dots and a
        /// centimetre 80.
        /// </summary>
        [Theory]
        [InlineData(QLabelSDK.Unit.Dot, 1f)]
        [InlineData(QLabelSDK.Unit.Inch, 200f)]
        [InlineData(QLabelSDK.Unit.Mm, 8f)]
        [InlineData(QLabelSDK.Unit.Cm, 80f)]
        [InlineData(QLabelSDK.Unit.Point, 200f / 72)]
        public void ConvertFactorTurnsAUnitIntoDots(QLabelSDK.Unit unit, float dots)
        {
            Assert.Equal(dots, GraphicShape.ConvertFactor(unit, 200));
        }

        [Fact]
        public void DirectionFoldsTheVerticalValuesExceptForText()
        {
            QRCode qr = new QRCode { Direction = QLabelSDK.Orientation.Angle90_Vertical };
            // For a barcode, the vertical value reads back as the plain 90-degree value.
            Assert.Equal(QLabelSDK.Orientation.Angle90, qr.Direction);
            Assert.EndsWith(",1\r\n1234", qr.MyToString());
            // W is the command that Printer.ReadPrintJob reads along with the data length in its
            // eighth field.
            Assert.StartsWith("W14,5,", qr.MyToString(10.4f, 0.6f));
            Text text = new Text { Direction = QLabelSDK.Orientation.Angle90_Vertical };
            Assert.Equal(QLabelSDK.Orientation.Angle90_Vertical, text.Direction);
        }

        [Fact]
        public void ADataNamingAColumnOfTheDataRowPrintsThatColumnsValue()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            DataRow row = table.Rows.Add("Alice");
            QRCode qr = new QRCode { Data = "Name" };
            MaxiCode maxi = new MaxiCode { Data = "Name" };

            // Name is a column of the row, so its value Alice is printed; the field before the
            // trailing 0 is the data length, 5 here and 4 for Name.
            Assert.EndsWith(",5,0\r\nAlice", qr.ToStringDBase(row));
            Assert.EndsWith(",0,Alice", maxi.ToStringDBase(row));
            qr.Data = "Phone";
            // Phone is not a column, so the text itself is printed.
            Assert.EndsWith(",5,0\r\nPhone", qr.ToStringDBase(row));
            // QLabel.DataRow is static and shared between tests; once it is cleared, MyToString
            // prints Data exactly as written.
            QLabel.DataRow = null;
            qr.Data = "Name";
            Assert.EndsWith(",4,0\r\nName", qr.MyToString());
        }
    }
}

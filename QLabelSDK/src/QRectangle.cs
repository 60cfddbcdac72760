/*
 * Rectangle outline shape. It stores X, Y, width, height and separate horizontal and vertical
 * border thicknesses in UnitType units. It draws the outline as four filled bars in dots.
 * MyToString writes it as Name followed by inclusive corner coordinates and the stroke sizes, and
 * the string constructor parses that same layout back. Eight handles, numbered clockwise from the
 * top-left, drive HitTest, GetHandleCursor and MoveHandleTo. MoveHandleTo can leave a negative
 * width or height, which Normalize turns back into positive extents. The size setters update
 * static defaults, which QRectangle(float, float) uses to seed new rectangles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace QLabelSDK
{
    [Serializable()]
    public class QRectangle : GraphicShape
    {
        /// <summary>
        /// Sizes and strokes are kept in UnitType units and converted to dots only for drawing and
        /// output.
        /// </summary>
        private float qheight;
        private float hStroke;
        private float vStroke;
        private float qwidth;

        /// <summary>
        /// Draws the top, bottom, left and right bars, which overlap at the corners. For example, X
        /// 4, Y 4, Width 4, Height 12 and strokes of 1 in dots draw (4,4,4,1), (4,15,4,1),
        /// (4,4,1,12) and (7,4,1,12).
        /// </summary>
        public override void Draw(Graphics g)
        {
            SolidBrush brush = new SolidBrush(this.qColor);
            g.FillRectangle(brush, _XInPixel, _YInPixel, _WidthInPixel, _HStrokeInPixel);
            g.FillRectangle(brush, _XInPixel, _YInPixel + _HeightInPixel - _HStrokeInPixel, _WidthInPixel, _HStrokeInPixel);
            g.FillRectangle(brush, _XInPixel, _YInPixel, _VStrokeInPixel, _HeightInPixel);
            g.FillRectangle(brush, _XInPixel + _WidthInPixel - _VStrokeInPixel, _YInPixel, _VStrokeInPixel, _HeightInPixel);
            brush.Dispose();
        }
        /// <summary>
        /// Builds a new RectangleF in unit space on every read. The setter goes through the
        /// property setters, so alignPoint and the static defaults update too.
        /// </summary>
        protected RectangleF rectangle
        {
            get
            {
                return new RectangleF(X, Y, Width, Height);
            }
            set
            {
                X = value.X;
                Y = value.Y;
                Width = value.Width;
                Height = value.Height;
            }
        }

        /// <summary>
        /// Same effect as assigning rectangle, without building a RectangleF first.
        /// </summary>
        protected void SetRectangle(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public override int HandleCount
        {
            get
            {
                // Matches the eight switch cases in GetHandle, GetHandleCursor and MoveHandleTo.
                return 8;
            }
        }

        public override PointF GetHandle(int handleNumber)
        {
            // 1 2 3
            // 8   4
            // 7 6 5

            float x, y;
            // Handle points are in unit coordinates. Any number outside 1 to 8 falls through to
            // (X, Y).
            float xCenter = (X + Width / 2);
            float yCenter = (Y + Height / 2);
            x = X;
            y = Y;

            switch (handleNumber)
            {
                case 1:
                    x = rectangle.Left;
                    y = rectangle.Top;
                    break;

                case 2:
                    x = xCenter;
                    y = rectangle.Top;
                    break;

                case 3:
                    x = rectangle.Right;
                    y = rectangle.Top;
                    break;

                case 4:
                    x = rectangle.Right;
                    y = yCenter;
                    break;

                case 5:
                    x = rectangle.Right;
                    y = rectangle.Bottom;
                    break;

                case 6:
                    x = xCenter;
                    y = rectangle.Bottom;
                    break;

                case 7:
                    x = rectangle.Left;
                    y = rectangle.Bottom;
                    break;

                case 8:
                    x = rectangle.Left;
                    y = yCenter;
                    break;
            }

            return new PointF(x, y);
        }

        public override int HitTest(PointF point)
        {
            // Handles are tested only when selected, and before the body, so a handle lying over
            // the body takes priority. The result is the handle number, 0 for the body, or -1 for
            // a miss.
            if (Selected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                        return i;
                }
            }

            if (PointInObject(point))
                return 0;

            return -1;
        }

        protected override bool PointInObject(PointF point)
        {
            // RectangleF.Contains counts the left and top edges but not the right and bottom. It
            // is false while Width or Height is negative.
            return rectangle.Contains(point);
        }

        /// <summary>
        /// Opposite corners share a diagonal cursor, and edge midpoints use a straight one.
        /// </summary>
        public override Cursor GetHandleCursor(int handleNumber)
        {
            // 1 2 3
            // 8   4
            // 7 6 5

            switch (handleNumber)
            {
                case 1:
                    return Cursors.SizeNWSE;
                case 2:
                    return Cursors.SizeNS;
                case 3:
                    return Cursors.SizeNESW;
                case 4:
                    return Cursors.SizeWE;
                case 5:
                    return Cursors.SizeNWSE;
                case 6:
                    return Cursors.SizeNS;
                case 7:
                    return Cursors.SizeNESW;
                case 8:
                    return Cursors.SizeWE;
                default:
                    return Cursors.Default;
            }
        }

        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            // 1 2 3
            // 8   4
            // 7 6 5

            float left, top, right, bottom;
            // Only the edges tied to the handle move; the others keep their current values. For
            // example, rectangle (10, 10, 20, 20) with handle 1 dragged to (40, 5) becomes (40, 5,
            // -10, 25) until Normalize runs.
            left = rectangle.Left;
            top = rectangle.Top;
            right = rectangle.Right;
            bottom = rectangle.Bottom;
            switch (handleNumber)
            {
                case 1:
                    left = point.X;
                    top = point.Y;
                    break;

                case 2:
                    top = point.Y;
                    break;

                case 3:
                    right = point.X;
                    top = point.Y;
                    break;

                case 4:
                    right = point.X;
                    break;

                case 5:
                    right = point.X;
                    bottom = point.Y;
                    break;

                case 6:
                    bottom = point.Y;
                    break;

                case 7:
                    left = point.X;
                    bottom = point.Y;
                    break;

                case 8:
                    left = point.X;
                    break;
            }
            SetRectangle(left, top, right - left, bottom - top);
        }

        public override bool IntersectsWith(RectangleF inRect)
        {
            return rectangle.IntersectsWith(inRect);
        }

        public override void Move(float deltaX, float deltaY)
        {
            // Locked rectangles ignore moves.
            if (Locked) return;
            X += deltaX;
            Y += deltaY;
        }

        public override void Normalize()
        {
            // For example, (40, 5, -10, 25) normalizes to (30, 5, 10, 25).
            rectangle = GetNormalizedRectangle(rectangle);
        }

        /// <summary>
        /// Height
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the height")]
        public float Height { get { return qheight; } set { if (qheight != value) { qheight = value; qheightStatic = value; } } }

        /// <summary>
        /// HStroke
        /// </summary>
        [Description("Gets or sets the HStroke (border thickness)")]
        [Category("Appearance")]
        public float HStroke { get { return hStroke; } set { if (hStroke != value) { hStroke = value; hStrokeStatic = value; } } }

        /// <summary>
        /// VStroke
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the VStroke (border thickness)")]
        public float VStroke { get { return vStroke; } set { if (vStroke != value) { vStroke = value; vStrokeStatic = value; } } }

        /// <summary>
        /// Width
        /// </summary>
        [Description("Gets or sets the Width")]
        [Category("Appearance")]
        public float Width { get { return qwidth; } set { if (qwidth != value) { qwidth = value; qwidthStatic = value; } } }

        /// <summary>
        /// _HeightInPixel
        /// </summary>
        internal int _HeightInPixel
        {
            // Each size is rounded to dots on its own, so a converted edge can differ by one dot
            // from converting X + Width in one step.
            get { return (int)Math.Round((ConvertFactor(UnitType, Dpi) * Height), 0); }
        }

        /// <summary>
        /// _WidthInPixel
        /// </summary>
        internal int _WidthInPixel
        {
            get { return (int)Math.Round((ConvertFactor(UnitType, Dpi) * Width), 0); }
        }

        /// <summary>
        /// _HStrokeInPixel
        /// </summary>
        internal int _HStrokeInPixel
        {
            get { return (int)Math.Round((ConvertFactor(UnitType, Dpi) * HStroke), 0); }
        }

        /// <summary>
        /// _VStrokeInPixel
        /// </summary>
        internal int _VStrokeInPixel
        {
            get { return (int)Math.Round((ConvertFactor(UnitType, Dpi) * VStroke), 0); }
        }

        /// <summary>
        /// QRectangle()
        /// </summary>
        public QRectangle()
        {
            // The base default constructor runs first (Name "None", position (4, 4), Dpi 200,
            // Unit.Dot). These assignments also overwrite the static defaults, because the fields
            // start at 0.
            Name = "R";
            HStroke = 1;
            Height = 12;
            X = 4;
            Y = 4;
            Width = 4;
            VStroke = 1;
        }

        /// <summary>
        /// QRectangle(string command)
        /// </summary>
        /// <param name="command"></param>
        public QRectangle(string command)
        {
            // Through the base default constructor, Unit.Dot gives a factor of 1 here. The first
            // token's leading character is skipped before parsing. For example, "R10,20,49,59,2,3"
            // gives X 10, Y 20, Width 40, Height 40, VStroke 2 and HStroke 3, because the end
            // coordinates are inclusive. With fewer than six tokens, the base position (4, 4) and
            // zero sizes remain. Non-numeric tokens make Convert.ToInt32 throw.
            Name = "R";
            float factor = ConvertFactor(UnitType, Dpi);
            String[] tokens = command.Split(',');
            if (tokens.Length < 6) return;
            X = Convert.ToInt32(tokens[0].Substring(1)) / factor;
            Y = Convert.ToInt32(tokens[1]) / factor;
            Width = Convert.ToInt32(tokens[2]) / factor - X + (1 / factor);
            Height = Convert.ToInt32(tokens[3]) / factor - Y + (1 / factor);
            VStroke = Convert.ToInt32(tokens[4]) / factor;
            HStroke = Convert.ToInt32(tokens[5]) / factor;
        }

        /// <summary>
        /// QRectangle(float x, float y)
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public QRectangle(float x, float y)
        {
            // Seeds strokes and size from the static defaults, that is, the last values set on any
            // QRectangle.
            Name = "R";
            HStroke = hStrokeStatic;
            X = x;
            Y = y;
            VStroke = vStrokeStatic;
            Width = qwidthStatic;
            Height = qheightStatic;
        }

        #region Test Output
        /// <summary>
        /// Display()
        /// </summary>
        internal override void Display()
        {
            base.Display();
            Console.WriteLine(Dpi);
            Console.WriteLine("Tostring  " + MyToString());
        }

        /// <summary>
        /// MyToString()
        /// </summary>
        /// <returns></returns>
        internal override string MyToString()
        {
            // End coordinates are inclusive, hence the -1. The default rectangle yields
            // "R4,4,7,15,1,1". The string constructor reads this layout back by adding one.
            return Name + _XInPixel + "," + _YInPixel
                + "," + (_XInPixel + _WidthInPixel - 1) + "," + (_YInPixel + _HeightInPixel - 1)
                + "," + _VStrokeInPixel + "," + _HStrokeInPixel;
        }

        /// <summary>
        /// MyToString(x,y)
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        internal override string MyToString(float x, float y)
        {
            // The offset is added to the dot values without any unit conversion, rounded to whole
            // dots.
            return Name + ((int)Math.Round(x) + _XInPixel) + "," + ((int)Math.Round(y) + _YInPixel) + "," + ((int)Math.Round(x) + _XInPixel + _WidthInPixel - 1) + "," + ((int)Math.Round(y) + _YInPixel + _HeightInPixel - 1) + "," + _VStrokeInPixel + "," + _HStrokeInPixel;
        }
        #endregion Test Output

        //
        // Normalize Rectangles
        //
        // We need normalized rectangles for simplicity of including them in the graphic shapes list.
        // The following set of routines takes care of that.
        //
        public static Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2)
        {
            // left x
            if (x2 < x1)
            {
                // swap
                int tmpX = x2;
                // Swapping puts the smaller x first so the width comes out non-negative.
                x2 = x1;
                x1 = tmpX;
            }

            // upper y
            if (y2 < y1)
            {
                // swap
                int tmpY = y2;
                y2 = y1;
                y1 = tmpY;
            }
            // For example, (30, 40, 10, 5) becomes Rectangle(10, 5, 20, 35).
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }
        /// <summary>
        /// Float twin of the integer overload, used by Normalize.
        /// </summary>
        public static RectangleF GetNormalizedRectangle(float x1, float y1, float x2, float y2)
        {
            // left x
            if (x2 < x1)
            {
                // swap
                float tmpX = x2;
                x2 = x1;
                x1 = tmpX;
            }

            // upper y
            if (y2 < y1)
            {
                // swap
                float tmpY = y2;
                y2 = y1;
                y1 = tmpY;
            }

            return new RectangleF(x1, y1, x2 - x1, y2 - y1);
        }
        public static Rectangle GetNormalizedRectangle(Point p1, Point p2)
        {
            return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y);
        }
        public static RectangleF GetNormalizedRectangle(PointF p1, PointF p2)
        {
            return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y);
        }
        public static Rectangle GetNormalizedRectangle(Rectangle r)
        {
            // The far corner is computed from the width and height first, so a negative size
            // becomes a reversed corner pair and is then swapped into place.
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }
        public static RectangleF GetNormalizedRectangle(RectangleF r)
        {
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }
    }
}

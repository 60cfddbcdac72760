/*
 * Abstract base for label items. It holds a position in a chosen measurement unit, colors, hatch
 * style, orientation and alignment, and an id taken from a shared counter. Several instance
 * setters also copy the new value into a static field, and constructors read those statics. As a
 * result, the most recent edit on any shape becomes the default for the next shape created.
 * ConvertFactor and Dpi turn unit values into printer dots. The virtual hit, handle, move and
 * resize members return neutral results here, and shapes such as QRectangle override them. The
 * output methods build a command string with MyToString and send it to
 * PrintJob.SendStringToPrinter, followed by CRLF.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Globalization;
using System.Diagnostics;


namespace QLabelSDK
{
    /// <summary>
    /// Clone satisfies ICloneable with MemberwiseClone, so a copy shares any reference-typed field
    /// values with its source.
    /// </summary>
    [Serializable()]
    public abstract class GraphicShape : System.ICloneable
    {
        /// <summary>
        /// Default for qColor in every new shape. It is overwritten whenever any shape's qColor
        /// changes to a different value.
        /// </summary>
        protected static Color color = Color.Black;
        protected static Color inv_color = Color.FromArgb(127, 255, 255, 0);
        /// <summary>
        /// The 1x1 bitmap and its Graphics are created once in the static constructor and stay null
        /// if that creation throws.
        /// </summary>
        internal static readonly System.Drawing.Image _fakeImage;
        internal static readonly Graphics _graphics;
        /// <summary>
        /// Shared counter. Each constructor takes the current value as the new id and then
        /// increments it, so fresh shapes get consecutive ids.
        /// </summary>
        public static int ObjectId;
        public static float Zoom = 1;
        /// <summary>
        /// Defaults that subclass constructors can read. QRectangle(float, float) seeds its
        /// strokes, width and height from these, and QRectangle's setters update them.
        /// </summary>
        protected static float vStrokeStatic = 2;
        protected static float hStrokeStatic = 2;
        protected static float qheightStatic = 10;
        protected static float qwidthStatic = 10;
        protected static float strokeStatic = 2;
        /// <summary>
        /// Copied into qForgroundColor and qBackgroundColor by the constructors. Those setters
        /// write them back.
        /// </summary>
        protected static Color forground_color = Color.Black, background_color = Color.White;
        private bool selected;
        private Color qcolor;
        private Color qforground_color;
        private Color qbackground_color;
        private bool locked;
        /// <summary>
        /// Set to true whenever Direction actually changes. It is exposed internally through
        /// Justcreated.
        /// </summary>
        internal bool justcreated;
        /// <summary>
        /// Last Direction assigned to any shape.
        /// </summary>
        internal static Orientation directionStatic = Orientation.Angle0;
        protected Orientation direction;
        private int id;
        /// <summary>
        /// Position in UnitType units, not dots. The X and Y setters also move alignPoint.
        /// </summary>
        protected float qx;
        protected float qy;
        /// <summary>
        /// The per-instance alignment. alignmentStatic records the last value assigned on any
        /// shape.
        /// </summary>
        internal TextAlignment alignment;
        internal static TextAlignment alignmentStatic = TextAlignment.Left;
        /// <summary>
        /// Starts equal to (X, Y) and is reset by every X or Y assignment. AlignPointX and
        /// AlignPointY can move it on its own, but only to non-negative values.
        /// </summary>
        internal PointF alignPoint;


        [Browsable(false)]
        public bool qHitOnCircumferance { get; set; }
        /// <summary>
        /// The base draws nothing; concrete shapes override this.
        /// </summary>
        public virtual void Draw(Graphics g) { }

        [Browsable(false)]
        public bool Selected { get { return selected; } set { selected = value; } }

        /// <summary>
        /// Not written as an XML attribute. The setter writes both the instance color and the
        /// static default only when the value differs, so reassigning the same color changes
        /// nothing.
        /// </summary>
        [XmlIgnore]
        [Description("Gets or sets the color of this item")]
        [Category("Appearance")]
        public Color qColor
        {
            get { return qcolor; }
            set
            {
                if (qcolor != value)
                {
                    qcolor = value;
                    color = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as qColor: a real change also becomes the static default for later shapes.
        /// </summary>
        [XmlIgnore()]
        [Category("Appearance")]
        [Description("Gets or sets the filled forground color")]
        public Color qForgroundColor
        {
            get { return qforground_color; }
            set
            {
                if (qforground_color != value)
                {
                    qforground_color = value;
                    forground_color = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as qForgroundColor, for the background default.
        /// </summary>
        [XmlIgnore()]
        [Category("Appearance")]
        [Description("Gets or sets the filled background color")]
        public Color qBackgroundColor
        {
            get { return qbackground_color; }
            set
            {
                if (qbackground_color != value)
                {
                    qbackground_color = value;
                    background_color = value;
                }
            }
        }

        /// <summary>
        /// Set to HatchStyle.Cross by both constructors.
        /// </summary>
        [Category("Appearance")]
        [XmlAttribute()]
        [Description("Gets or sets the HatchStyle.")]
        public HatchStyle Style { get; set; }

        /// <summary>
        /// QRectangle.Move returns without moving when this is true.
        /// </summary>
        [XmlAttribute()]
        [Description("Gets or sets the flag to enable item locked. A locked item will not be moved by mouse.")]
        [Category("Behavior")]
        public bool Locked { get { return locked; } set { locked = value; } }

        /// <summary>
        /// Both bStroke and bFill start as true in the constructors.
        /// </summary>
        [Category("Appearance")]
        [XmlAttribute()]
        [Description("Gets or sets the bStroke.")]
        public bool bStroke { get; set; }
        [Category("Appearance")]
        [XmlAttribute()]
        [Description("Gets or sets the bFill.")]
        public bool bFill { get; set; }
        /// <summary>
        /// Zero here, so DrawTracker and the handle loops in HitTest do nothing until a subclass
        /// reports handles.
        /// </summary>
        [Browsable(false)]
        public virtual int HandleCount { get { return 0; } }

        [Browsable(false)]
        public int Id { get { return id; } set { id = value; } }

        #region mouse event
        /// <summary>
        /// Mouse hooks are no-ops in the base.
        /// </summary>
        public virtual void qMouseClickOnHandle(int handle) { }
        public virtual void qMouseClickOnBorder() { }
        #endregion mouse event

        #region member functions

        /// <summary>
        /// GetOutlineCursor()
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <returns></returns>
        public virtual Cursor GetOutlineCursor(int handleNumber)
        {
            return Cursors.Cross;
        }

        /// <summary>
        /// GetHandle()
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <returns></returns>
        public virtual PointF GetHandle(int handleNumber)
        {
            // Base shapes have no handles, so any number maps to the origin.
            return new PointF(0, 0);
        }

        /// <summary>
        /// GetHandleRectangle()
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <returns></returns>
        public virtual RectangleF GetHandleRectangle(int handleNumber)
        {
            // The handle square is 7 units wide, and the handle point sits 3 units in from its
            // left and top. For example, handle (10, 20) gives (7, 17, 7, 7). The units are
            // whatever GetHandle returns; for QRectangle these are X/Y units, not dots.
            PointF point = this.GetHandle(handleNumber);

            return new RectangleF(point.X - 3, point.Y - 3, 7, 7);
        }

        /// <summary>
        /// DrawTracker()
        /// </summary>
        /// <param name="g"></param>
        public virtual void DrawTracker(Graphics g)
        {
            // Handles are drawn only for selected shapes.
            if (!Selected)
                return;

            SolidBrush b = new SolidBrush(Color.Black);

            // Handles are numbered from 1 through HandleCount inclusive, matching the subclasses'
            // switch cases.
            for (int i = 1; i <= HandleCount; i++)
            {
                RectangleF r = GetHandleRectangle(i);
                g.FillRectangle(b, r);
            }
            b.Dispose();
        }

        /// <summary>
        /// HitTest()
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public virtual int HitTest(PointF point)
        {
            // -1 means no hit. QRectangle returns 0 for the body and 1 to 8 for handles.
            return -1;
        }

        /// <summary>
        /// Resize()
        /// </summary>
        /// <param name="newscale"></param>
        /// <param name="oldscale"></param>
        public virtual void Resize(SizeF newscale, SizeF oldscale)
        {
        }

        /// <summary>
        /// RecalcPoint()
        /// </summary>
        /// <param name="pp"></param>
        /// <param name="newscale"></param>
        /// <param name="oldscale"></param>
        /// <returns></returns>
        public static PointF RecalcPoint(PointF pp, SizeF newscale, SizeF oldscale)
        {
            PointF p = pp;

            // The point is divided by the old scale and then multiplied by the new one. For
            // example, (50, 30) with old (100, 60) and new (200, 120) becomes (100, 60). A zero
            // old scale gives infinity or NaN, because these are float divisions.
            p.X = p.X / oldscale.Width;
            p.Y = p.Y / oldscale.Height;
            p.X = p.X * newscale.Width;
            p.Y = p.Y * newscale.Height;

            return p;
        }

        /// <summary>
        /// RecalcFloat()
        /// </summary>
        /// <param name="val"></param>
        /// <param name="newscale"></param>
        /// <param name="oldscale"></param>
        /// <returns></returns>
        public static float RecalcFloat(float val, float newscale, float oldscale)
        {
            // Same proportional rescale for one value. For example, 30 with old 60 and new 90
            // gives 45.
            val = val / oldscale;
            val = val * newscale;

            return val;
        }

        /// <summary>
        /// PointInObject()
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        protected virtual bool PointInObject(PointF point)
        {
            return false;
        }

        /// <summary>
        /// GetHandleCursor()
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <returns></returns>
        public virtual Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.Default;
        }

        /// <summary>
        /// IntersectsWith()
        /// </summary>
        /// <param name="rectangle"></param>
        /// <returns></returns>
        public virtual bool IntersectsWith(RectangleF rectangle)
        {
            return false;
        }

        /// <summary>
        /// Move()
        /// </summary>
        /// <param name="deltaX"></param>
        /// <param name="deltaY"></param>
        public virtual void Move(float deltaX, float deltaY)
        {
        }

        /// <summary>
        /// MoveHandleTo()
        /// </summary>
        /// <param name="point"></param>
        /// <param name="handleNumber"></param>
        public virtual void MoveHandleTo(PointF point, int handleNumber)
        {
        }

        /// <summary>
        /// Dump()
        /// </summary>
        public virtual void Dump()
        {
            // Writes the type name, then selection and id. The invariant culture keeps the text
            // the same on every locale.
            Trace.WriteLine(GetType().Name);
            Trace.WriteLine("Selected = " + selected.ToString(CultureInfo.InvariantCulture) + " ID = " + id.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Normalize()
        /// </summary>
        public virtual void Normalize()
        {
        }

        /// <summary>
        /// Internal access to the justcreated flag.
        /// </summary>
        internal bool Justcreated { get { return justcreated; } set { justcreated = value; } }

        /// <summary>
        /// Direction
        /// </summary>
        [Description("Gets or sets the Direction")]
        [Category("Appearance")]
        [XmlAttribute()]
        public Orientation Direction
        {
            get
            {
                return direction;
            }
            set
            {
                // Text and WindowText keep any Orientation value. Other shapes are reduced modulo
                // 4, so 5 becomes 1 and 4 becomes 0. In C# a negative value keeps its sign, so -1
                // stays -1.
                if ((GetType() != typeof(Text)) && (GetType() != typeof(WindowText)))
                    value = (Orientation)((int)value % 4);

                // Only a real change marks the shape as just created and becomes the default for
                // later shapes.
                if (direction != value)
                {
                    justcreated = true;
                    direction = value;
                    directionStatic = value;
                }
            }
        }

        /// <summary>
        /// Used with UnitType by ConvertFactor to turn unit values into dots.
        /// </summary>
        protected float Dpi { get; set; }
        [Browsable(false)]
        public string Name { get; set; }
        protected Unit UnitType { get; set; }

        /// <summary>
        /// X
        /// </summary>
        [Category("Position")]
        [XmlAttribute()]
        [Browsable(true)]
        [DefaultValue(0f)]
        [Description(" x-coordinate of the upper-left corner of the item")]
        public float X
        {
            get
            {
                return qx;
            }
            set
            {
                // Writes qx and alignPoint.X together, so setting X discards any separately set
                // AlignPointX.
                this.alignPoint.X = qx = value;
            }
        }

        /// <summary>
        /// Y of the item
        /// </summary>
        [DefaultValue(0f)]
        [ReadOnly(false)]
        [Browsable(true)]
        [Description(" y-coordinate of the upper-left corner of the item")]
        [Category("Position")]
        [XmlAttribute()]
        public float Y
        {
            get
            {
                return qy;
            }
            set
            {
                // As with X, this discards any separately set AlignPointY.
                this.alignPoint.Y = qy = value;
            }
        }

        /// <summary>
        /// Alignment
        /// </summary>
        [Description("Gets or sets the Alignment.")]
        [Category("Appearance")]
        [XmlAttribute()]
        public TextAlignment Alignment
        {
            get
            {
                return alignment;
            }
            set
            {
                // Only a real change updates the static default.
                if (alignment != value)
                {
                    alignment = value;
                    alignmentStatic = value;
                }
            }
        }

        /// <summary>
        /// AlignPointX
        /// </summary>
        [Category("Appearance")]
        [XmlAttribute()]
        [Description("Gets the X of Alignment Point, sets sRowIndex for database search.")]
        public float AlignPointX
        {
            get
            {
                return alignPoint.X;
            }
            set
            {
                // Negative values are silently ignored, leaving the alignment point unchanged.
                if (value >= 0)
                    alignPoint.X = value;
            }
        }

        /// <summary>
        /// AlignPointY
        /// </summary>
        [XmlAttribute()]
        [Category("Appearance")]
        [Description("Gets the Y of Alignment Point, sets sRowIndex for database search.")]
        public float AlignPointY
        {
            get
            {
                return alignPoint.Y;
            }
            set
            {
                // Negative values are ignored, as for AlignPointX.
                if (value >= 0)
                    alignPoint.Y = value;
            }
        }

        /// <summary>
        /// _XInPixel
        /// </summary>
        protected int _XInPixel
        {
            // X is scaled to dots and rounded. For example, with UnitType Mm and Dpi 200 the
            // factor is 8, so X 4.3 gives 34.4, which rounds to 34. Math.Round uses banker's
            // rounding, so an exact .5 goes to the even neighbour.
            get { return (int)Math.Round((ConvertFactor(UnitType, Dpi) * X), 0); }
        }

        /// <summary>
        /// _YInPixel
        /// </summary>
        protected int _YInPixel
        {
            // Same conversion as _XInPixel, applied to Y.
            get { return (int)Math.Round((ConvertFactor(UnitType, Dpi) * Y), 0); }
        }

        /// <summary>
        /// GraphicShape() static
        /// </summary>
        static GraphicShape()
        {
            try
            {
                // Runs once, before the first use of the type. On failure the readonly fields
                // remain null and a message box is shown.
                _fakeImage = new Bitmap(1, 1);
                _graphics = Graphics.FromImage(_fakeImage);
            }
            catch (Exception)
            {
                Trace.WriteLine("static GraphicShape error");
                MessageBox.Show("static GraphicShape error.");
            }
        }

        /// <summary>
        /// GraphicShape()
        /// </summary>
        /// <param name="name"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="dpi"></param>
        /// <param name="unittype"></param>
        public GraphicShape(String name, float x, float y, float dpi, Unit unittype)
        {
            this.Dpi = dpi;
            // qcolor starts as an empty Color, so this assignment always differs and writes color
            // back into the static as well.
            this.qColor = color;
            this.Name = name;
            this.UnitType = unittype;
            this.qx = x;
            this.qy = y;
            this.alignPoint = new PointF(x, y);
            // The id is taken before ObjectId advances, so the first shape gets the counter's
            // starting value.
            this.id = ObjectId++;
            qForgroundColor = forground_color;
            qBackgroundColor = background_color;
            bFill = bStroke = true;
            this.Style = HatchStyle.Cross;
        }

        /// <summary>
        /// GraphicShape()
        /// </summary>
        public GraphicShape()
            : this("None", 4, 4, 200, Unit.Dot)
        {
        }

        /// <summary>
        /// GraphicShape()
        /// </summary>
        /// <param name="name"></param>
        public GraphicShape(String name, float x, float y)
        {
            // Same initialization as the five-argument constructor, but with Dpi fixed at 200 and
            // Unit.Dot.
            this.Dpi = 200;
            this.qColor = color;
            this.Name = name;
            this.UnitType = Unit.Dot;
            this.qx = x;
            this.qy = y;
            this.alignPoint = new PointF(x, y);
            this.id = ObjectId++;
            qForgroundColor = forground_color;
            qBackgroundColor = background_color;
            bFill = bStroke = true;
            this.Style = HatchStyle.Cross;
        }

        /// <summary>
        /// Clone()
        /// </summary>
        /// <returns></returns>
        public Object Clone()
        {
            // The copy keeps the same Id and does not advance ObjectId.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// ConvertFactor()
        /// </summary>
        /// <param name="UnitType"></param>
        /// <param name="Dpi"></param>
        /// <returns></returns>
        public static float ConvertFactor(Unit UnitType, float Dpi)
        {
            // Returns the multiplier from UnitType values to dots. With Dpi 200: Dot gives 1, Inch
            // 200, Mm 8, Cm 80 and Point about 2.78. An unlisted unit falls back to 1.
            switch (UnitType)
            {
                case Unit.Dot:
                    return 1;
                case Unit.Inch:
                    return Dpi;
                case Unit.Mm:
                    return Dpi / 25.0f;
                case Unit.Cm:
                    return Dpi / 2.5f;
                case Unit.Point:
                    return Dpi / 72.0f;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// FastIndexOf()
        /// </summary>
        /// <param name="source"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        protected static int FastIndexOf(string source, string pattern)
        {
            // Ordinal search. A null pattern throws, an empty pattern matches at 0, and a single
            // character goes straight to IndexOf(char).
            if (pattern == null)
                throw new ArgumentNullException();
            if (pattern.Length == 0)
                return 0;
            if (pattern.Length == 1)
                return source.IndexOf(pattern[0]);
            bool found;
            // max_idx is one past the last start where the pattern still fits. For example, with
            // source "abcab" and pattern "ab" it is 4, so starts 0 to 3 are tried. If it is below
            // 1, the pattern is longer than the source.
            int max_idx = source.Length - pattern.Length + 1;
            if (max_idx < 1)
                return -1;
            char c0 = pattern[0];
            char c1 = pattern[1];
            int pos = source.IndexOf(c0, 0, max_idx);
            while (pos != -1)
            {
                // Checking the second character first skips most false starts cheaply. pos + 1
                // stays inside source because pos is at most source.Length - pattern.Length.
                if (source[pos + 1] != c1)
                {
                    // The count max_idx - pos - 1 keeps the next search below max_idx. When pos +
                    // 1 equals max_idx, the count is 0 and IndexOf returns -1, ending the loop.
                    pos = source.IndexOf(c0, pos + 1, max_idx - pos - 1);
                    continue;
                }

                found = true;

                // The remaining characters from index 2 onward are compared only after the first
                // two match.
                for (int j = 2; j < pattern.Length; j++)
                    if (source[pos + j] != pattern[j])
                    {
                        found = false;
                        break;
                    }
                if (found)
                    return pos;
                pos = source.IndexOf(c0, pos + 1, max_idx - pos - 1);
            }
            return -1;
        }

        #endregion member functions

        #region Test Output
        /// <summary>
        /// Base console output; subclasses add their own details.
        /// </summary>
        internal virtual void Display()
        {
            Console.WriteLine("Graphic Information:");
        }
        /// <summary>
        /// The base produces an empty command; subclasses build the printer string.
        /// </summary>
        internal virtual string MyToString()
        {
            return "";
        }
        internal virtual string MyToString(float x, float y)
        {
            return "";
        }
        internal virtual string ToStringDBase(System.Data.DataRow row)
        {
            // Delegates with a zero offset.
            return ToStringDBase(row, 0, 0);
        }
        internal virtual string ToStringDBase(System.Data.DataRow row, float x, float y)
        {
            // The row is stored in QLabel.DataRow before MyToString runs and is not reset
            // afterwards.
            QLabel.DataRow = row;
            return MyToString(x, y);
        }
        internal virtual bool PrintMyToString()
        {
            // True only when both the body and the trailing CRLF were sent.
            bool sent = PrintJob.SendStringToPrinter(MyToString());
            // The CRLF send is the left operand of &&, so it runs even when the body send failed.
            // Swapping the operands would skip the line ending after a failed body.
            return PrintJob.SendStringToPrinter("\r\n") && sent;
        }
        internal virtual bool PrintMyToString(float x, float y)
        {
            // Same send order as PrintMyToString(), with the offset passed through to MyToString.
            bool sent = PrintJob.SendStringToPrinter(MyToString(x, y));
            return PrintJob.SendStringToPrinter("\r\n") && sent;
        }
        internal virtual bool PrintToStringDBase(System.Data.DataRow row)
        {
            // Delegates with a zero offset.
            return PrintToStringDBase(row, 0, 0);
        }
        internal virtual bool PrintToStringDBase(System.Data.DataRow row, float x, float y)
        {
            // Builds the string through ToStringDBase, so QLabel.DataRow is set before sending.
            bool sent = PrintJob.SendStringToPrinter(ToStringDBase(row, x, y));
            return PrintJob.SendStringToPrinter("\r\n") && sent;
        }
        #endregion Test Output
    }
}

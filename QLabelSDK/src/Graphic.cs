using System;
using System.ComponentModel;
using System.Drawing;

namespace QLabelSDK
{
    /// <summary>
    /// Base of the items that carry data and a bounding rectangle (Image, QRCode, MaxiCode,
    /// Text). X and Y are the anchor; the rectangle is laid around it for the Direction.
    /// </summary>
    [Serializable()]
    public class Graphic : GraphicShape
    {
        protected string data, dispdata;
        protected RectangleF rectangle;
        protected SizeF size;

        public Graphic()
            : this("None", 4, 4)
        {
        }

        public Graphic(string name, float x, float y)
            : base(name, x, y)
        {
            // 100.1 by 100.3 marks a rectangle that was never sized yet.
            rectangle = new RectangleF(x, y, 100.1f, 100.3f);
            justcreated = true;
        }

        public Graphic(string name, float x, float y, string data, float dpi, Unit unit)
            : base(name, x, y, dpi, unit)
        {
            this.data = data;
            rectangle = new RectangleF(x, y, 100.1f, 100.3f);
            justcreated = true;
        }

        [Category("Data and DataSource")]
        [Description("Gets or sets the the Data of this item.")]
        public virtual string Data { get { return data; } set { data = value; } }

        [Browsable(false)]
        public string DispData { get { return dispdata; } }

        [Browsable(false)]
        public virtual RectangleF BoundRect { get { return rectangle; } set { rectangle = value; } }

        [Browsable(false)]
        public float BoundRectWidth { get { return rectangle.Width; } }

        [Browsable(false)]
        public float BoundRectHeight { get { return rectangle.Height; } }

        protected void SetRectangle(float x, float y, float width, float height)
        {
            rectangle = new RectangleF(x, y, width, height);
        }

        /// <summary>
        /// Puts the rectangle back on the anchor X, Y for the Direction, keeping its size.
        /// </summary>
        protected void AdjustPosition()
        {
            float width = rectangle.Width, height = rectangle.Height;
            switch ((Orientation)((int)Direction % 4))
            {
                case Orientation.Angle0:
                    SetRectangle(X, Y, width, height);
                    break;
                case Orientation.Angle90:
                    SetRectangle(X - width + 1, Y, width, height);
                    break;
                case Orientation.Angle180:
                    SetRectangle(X - width + 1, Y - height + 1, width, height);
                    break;
                case Orientation.Angle270:
                    SetRectangle(X, Y - height + 1, width, height);
                    break;
            }
        }

        /// <summary>
        /// The text to draw or send: when printing from the data row, the value of the column of
        /// QLabel.DataRow that Data names; otherwise Data itself.
        /// </summary>
        protected string FillPrintingData(bool printing, bool fromDataRow = false)
        {
            if (printing && fromDataRow && QLabel.DataRow != null && Data != null
                && QLabel.DataRow.Table.Columns.Contains(Data))
                return QLabel.DataRow[Data].ToString();
            return Data;
        }

        public override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(qColor))
                g.DrawRectangle(pen, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        public override void Move(float deltaX, float deltaY)
        {
            if (Locked) return;
            X += deltaX;
            Y += deltaY;
        }
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QLabelSDK
{
	/// <summary>
	/// A label line is always drawn as a filled rectangle. lineShape only decides how many handles
	/// it has and which static remembered size a new line of that shape takes.
	/// </summary>
	[Serializable()]
	public class Line:GraphicShape
	{
		#region property
		/// <summary>
		/// The rectangle that defines the line's bounds.
		/// </summary>
		protected RectangleF rectangle
		{
			get { return new RectangleF(X, Y, Width, Height);}
			set { X = value.X; Y = value.Y; Width = value.Width; Height = value.Height; }
		}
		/// <summary>
		/// Sets the bounds of the line. 
		/// </summary>
		/// <param name="x">The X coordinate</param>
		/// <param name="y">The Y coordinate</param>
		/// <param name="width">The width of the line</param>
		/// <param name="height">The height of the line</param>
		protected void SetRectangle(float x, float y, float width, float height)
		{
			X = x; Y = y; Width = width; Height = height;
		}
		/// <summary>
		/// Fixes the rectangle so that the Width and Height are positive.
		/// </summary>
		public override void Normalize()
		{
			// Dragging a handle past the opposite edge leaves a negative Width or Height. This
			// flips the rectangle back so both are positive.
			rectangle = QRectangle.GetNormalizedRectangle(rectangle);
		}

		/// <summary>
		/// this method draws the line inside a label
		/// </summary>
		/// <param name="g">The Graphics object to draw the line</param>
		public override void Draw(Graphics g)
		{
			SolidBrush myFillColor;
			// 'e' fills the same pixel rectangle with inv_color instead of qColor. Any other value
			// uses qColor.
			if (Operation == 'e')//exclusive
			{
				myFillColor = new SolidBrush(inv_color);
				g.FillRectangle(myFillColor, _XInPixel, _YInPixel, _WidthInPixel, _HeightInPixel);
			}
			else
			{
				myFillColor = new SolidBrush(qColor);
				g.FillRectangle(myFillColor, _XInPixel, _YInPixel, _WidthInPixel, _HeightInPixel);
			}
			myFillColor.Dispose();
		}
		/// <summary>
		/// Gets the number of handles. A line has always 8 handles at most.
		/// </summary>
		public override int HandleCount
		{
			get
			{
				// HLine and VLine lines have only their two end handles.
				if (lineShape == LineShape.FillRect)
					return 8;
				else
					return 2;
			}
		}

		/// <summary>
		/// Returns the position of the handle with a given index.
		/// </summary>
		/// <param name="handleNumber">The number of the handle whose position you want.
		/// The handleNumber is one-based.</param>
		/// <returns>A PointF that contains the position of the handle with the specified number.</returns>
		public override PointF GetHandle(int handleNumber)
		{
			float x, y, xCenter, yCenter;
			if (lineShape == LineShape.FillRect)
			{
				// Find the center:
				xCenter = X + Width / 2;
				yCenter = Y + Height / 2;
				x = X;
				y = Y;

				// Assign the point based on the handle number:
				switch (handleNumber)
				{
					// Handles run clockwise from the top-left corner: 1 top-left, 2 top middle, 3
					// top-right, 4 right middle, 5 bottom-right, 6 bottom middle, 7 bottom-left, 8
					// left middle. Any other number returns (X, Y).
					case 1:
						x = rectangle.X;
						y = rectangle.Y;
						break;
					case 2:
						x = xCenter;
						y = rectangle.Y;
						break;
					case 3:
						x = rectangle.Right;
						y = rectangle.Y;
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
						x = rectangle.X;
						y = rectangle.Bottom;
						break;
					case 8:
						x = rectangle.X;
						y = yCenter;
						break;
				}
				return new PointF(x, y);
			}
			else
			{
				// Handle 1 is the start point. Every other number maps to the far corner.
				if (handleNumber == 1)
					return new PointF(X, Y);
				else
					return new PointF(rectangle.Right, rectangle.Bottom);


			}
		}
		/// <summary>
		/// Hit tests the Line. 
		/// </summary>
		/// <param name="point">The Point to perform hit testing on.</param>
		/// <returns>If the Line is hit, returns 0. If a handle is hit, the handle number is returned. 
		/// Otherwise, -1 is returned.</returns>
		public override int HitTest(PointF point)
		{
			// Handles are tested before the body, and only while the line is selected, so a handle
			// lying over the line takes precedence.
			if (Selected)
				for (int i = 1; i <= HandleCount; i++)
					if (GetHandleRectangle(i).Contains(point))
						return i;

			if (PointInObject(point))
				return 0;

			return -1;
		}
		/// <summary>
		/// Test whether the object conatins the point.
		/// </summary>
		/// <param name="point">The Point to test.</param>
		/// <returns>true if the point is contained in the object</returns>
		protected override bool PointInObject(PointF point)
		{
			return rectangle.Contains(point);
		}

		/// <summary>
		/// True if the object has any part inside the rectangle, false otherwise.
		/// </summary>
		/// <param name="inRect">The RectangleF to test.</param>
		/// <returns>true if the rectangle is intersected with this object</returns>
		public override bool IntersectsWith(RectangleF inRect)
		{
			return rectangle.IntersectsWith(inRect);
		}
		/// <summary>
		/// Gets the appropriate mouse pointer for the handle with a given number.
		/// </summary>
		/// <param name="handleNumber">The number of the handle you want the pointer for.</param>
		/// <returns>Appropriate mouse pointer</returns>
		public override Cursor GetHandleCursor(int handleNumber)
		{
			Trace.WriteLine("GetHandleCursor");
			// Corner handles get diagonal cursors and edge-middle handles get straight ones,
			// matching the numbering in GetHandle.
			if (lineShape == LineShape.FillRect)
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
			else
				switch (lineShape)
				{
					case LineShape.HLine:
						switch (handleNumber)
						{
							case 1:
							case 2:
								return Cursors.SizeWE;
							default:
								return Cursors.Default;
						}

					// Any shape other than HLine gets vertical resize cursors.
					default:
						switch (handleNumber)
						{
							case 1:
							case 2:
								return Cursors.SizeNS;
							default:
								return Cursors.Default;
						}
				}
		}


		/// <summary>
		/// Moves a handle to a new position.
		/// </summary>
		/// <param name="point">The new position of the handle.</param>
		/// <param name="handleNumber">The number of the handle to move.</param>
		public override void MoveHandleTo(PointF point, int handleNumber)
		{
			Trace.WriteLine("MoveHandleTo");
			if (lineShape == LineShape.FillRect)
			{
				// Edges the dragged handle does not touch stay fixed. For example, with X=4 and
				// Width=4, dragging handle 4 to x=10 gives Right=10 and Width=6. The result may be
				// negative until Normalize runs.
				var Left = rectangle.Left;
				var Top = rectangle.Top;
				var Right = rectangle.Right;
				var Bottom = rectangle.Bottom;


				switch (handleNumber)
				{
					case 1:
						Left = point.X;
						Top = point.Y;
						break;
					case 2:
						Top = point.Y;
						break;
					case 3:
						Right = point.X;
						Top = point.Y;
						break;
					case 4:
						Right = point.X;
						break;
					case 5:
						Right = point.X;
						Bottom = point.Y;
						break;
					case 6:
						Bottom = point.Y;
						break;
					case 7:
						Left = point.X;
						Bottom = point.Y;
						break;
					case 8:
						Left = point.X;
						break;
				}
				SetRectangle(Left, Top, Right - Left, Bottom - Top);
			}
			else if (handleNumber == 1)
			{
				if (lineShape == LineShape.HLine)
				{
					// Moving the start grows Width by the distance moved left, so the far end
					// stays put. For example, X=4, Width=20 and point.X=2 give Width=22 and X=2,
					// and the end stays at 24.
					Width += X - point.X;
					X = point.X;
				}
				else
				{
					Height += Y - point.Y;
					Y = point.Y;
				}
			}
			else
			{
				// The point becomes the far edge, X+Width, where GetHandle puts the handle. For
				// example, X=4, Width=20 and point.X=30 give Width=26.
				if (lineShape == LineShape.HLine)
					Width += point.X - (X + Width);
				else
					Height += point.Y - (Y + Height);
			}
			Invalidate();
		}
		public override void Move(float deltaX, float deltaY)
		{
			// Locked shapes ignore Move.
			if (Locked == true) return;
			X += deltaX;
			Y += deltaY;
			Invalidate();
		}
		/// <summary>
		/// Peforms necessary invalidation of internal objects 
		/// after the line has been somehow changed.
		/// </summary>
		protected void Invalidate()
		{
			// Clears the cached hit-test objects so CreateObjects rebuilds them from the new
			// geometry.
			if (AreaPath != null)
			{
				AreaPath.Dispose();
				AreaPath = null;
			}
			if (AreaPen != null)
			{
				AreaPen.Dispose();
				AreaPen = null;
			}
			if (AreaRegion != null)
			{
				AreaRegion.Dispose();
				AreaRegion = null;
			}
		}
		/// <summary>
		/// Creates GraphicsPath, Pen and Region objects based on the current line appearance.
		/// </summary>
		protected virtual void CreateObjects()
		{
			// A null AreaPath marks all three objects as missing. They are created together here
			// and cleared together in Invalidate. The 7-wide pen widens the path into a band.
			if (AreaPath == null)
			{
				AreaPath = new GraphicsPath();
				AreaPen = new Pen(Color.Black, 7);
				AreaPath.AddLine(X, Y, X + Width - 1, Y + Height - 1);
				AreaPath.Widen(AreaPen);
				AreaRegion = new Region(AreaPath);
			}
		}
		/// <summary>
		/// GraphicsPath object describing the line during hit testing.
		/// </summary>
		protected GraphicsPath AreaPath { get; set; }
		/// <summary>
		/// Pen object describing the line during hit testing.
		/// </summary>
		protected Pen AreaPen { get; set; }
		/// <summary>
		/// Region object describing the line during hit testing.
		/// </summary>
		protected Region AreaRegion { get; set; }

		

		#endregion

		#region graphical shape variables
		[Browsable(false)]
		public LineShape lineShape = LineShape.FillRect;
		private float qheight;
		private float qwidth;
		#endregion
		[Category("Appearance"), Description("Gets or sets the height")]
		public float Height
		{
			get { return qheight; }

			set
			{
				// Besides the instance value, the setter records the size in a static shared by
				// all lines, keyed by the lineShape current at assignment. HLine stores its
				// thickness; VLine and FillRect store their length. Line(x, y, shape) reads these
				// values back.
				if (qheight != value)
				{
					qheight = value;
					switch (lineShape)
					{
						case LineShape.HLine: hStrokeStatic = value; break;
						case LineShape.VLine: qheightStatic = value; break;
						case LineShape.FillRect: qheightStatic = value; break;
					};
				}
			}
		}
		[Category("Action"), Description("Gets or sets the Operation:'o', overwrite this line onto the label, 'e', exclusive-or this line onto the label.")]
		public char Operation { get; set; }

		[Category("Appearance"), Description("Gets or sets the width")]
		public float Width
		{
			get { return qwidth; }

			set
			{
				if (qwidth != value)
				{
					qwidth = value;

					switch (lineShape)
					{
						// For VLine the width is the stroke thickness, kept in vStrokeStatic.
						case LineShape.HLine: qwidthStatic = value; break;
						case LineShape.VLine: vStrokeStatic = value; break;
						case LineShape.FillRect: qwidthStatic = value; break;
					}
				}
			}
		}
		internal int _HeightInPixel
		{
			get { return (int)Math.Round(ConvertFactor(UnitType, Dpi) * Height); }
		}
		internal int _WidthInPixel
		{
			get { return (int)Math.Round(ConvertFactor(UnitType, Dpi) * Width); }
		}

		public Line()
		{
			Name = "L";
			Height = 12;
			X = 4;
			Y = 4;
			Width = 4;
			Operation = 'o';
			lineShape = LineShape.FillRect;
		}
		/// <summary>
		/// construct a line according to a printer command
		/// </summary>
		/// <param name="command">string, begins with a letter 'L'</param>
		public Line(string command)
		{
			Name = "L";
			// The command is name plus operation, then x1,y1,x2,y2 in pixels, with inclusive end
			// coordinates.
			float factor = ConvertFactor(UnitType, Dpi);
			string[] split = command.Split(new Char[] { ',' });
			// With fewer than five fields, the constructor returns with Operation and sizes left
			// unset.
			if (split.Length < 5) return;
			Operation = split[0][1];
			X = Convert.ToInt32(split[1]) / factor;
			Y = Convert.ToInt32(split[2]) / factor;
			// The +1 accounts for the inclusive end. For example, with factor 1, "Lo,10,20,109,22"
			// gives X=10, Y=20, Width=100 and Height=3.
			// The sizes go to the fields: the shape is not known yet, so the remembered sizes of
			// the statics stay as they were.
			qwidth = Convert.ToInt32(split[3]) / factor - X + 1 / factor;
			qheight = Convert.ToInt32(split[4]) / factor - Y + 1 / factor;
			// The shape is inferred from the aspect ratio: more than 8 times taller gives VLine,
			// more than 8 times wider gives HLine, and anything else gives FillRect. In the
			// example above, 100 > 24, so it is an HLine.
			if (Width * 8 < Height)
			{
				lineShape = LineShape.VLine;
			}
			else
			{
				if (Width > 8 * Height)
				{
					lineShape = LineShape.HLine;
				}
				else lineShape = LineShape.FillRect;
			}
		}

		public Line(float x, float y, float width, float height)
		{
			Name = "L";
			X = x;
			Y = y;
			Operation = 'o';
			Width = width;
			Height = height;
			lineShape = LineShape.FillRect;
		}
		/// <summary>
		/// construct a line of the given shape at the given position
		/// </summary>
		/// <param name="x">starting coordinate</param>
		/// <param name="y">starting coordinate</param>
		/// <param name="shape">the shape of the line</param>
		public Line(float x, float y, LineShape shape)
		{
			Name = "L";
			X = x;
			Y = y;
			Operation = 'o';
			lineShape = shape;
			// A new line reuses the last sizes set on a line of the same kind.
			switch (lineShape)
			{
				case LineShape.HLine:
					Width = qwidthStatic;
					Height = hStrokeStatic;
					break;

				case LineShape.VLine:
					Width = vStrokeStatic;
					Height = qheightStatic;
					break;
				case LineShape.FillRect:
					Width = qwidthStatic;
					Height = qheightStatic;
					break;

			}
		}

		internal override void Display()
		{
			base.Display();
			Console.WriteLine(Dpi);
			Console.WriteLine("Tostring  " + MyToString());
		}
		/// <summary>
		/// convert a graphic object to a string in printer command format
		/// </summary>
		/// <returns>string</returns>
		internal override string MyToString()
		{
			// This is the inverse of Line(string): end coordinates are inclusive. For example,
			// _XInPixel=10 and _WidthInPixel=100 write 109.
			return Name + Operation + "," + _XInPixel + "," + _YInPixel + "," + (_XInPixel + _WidthInPixel - 1) + "," + (_YInPixel + _HeightInPixel - 1);
		}
		internal override string MyToString(float x, float y)
		{
			// The offsets are rounded to whole dots.
			return Name + Operation + "," + ((int)Math.Round(x) + _XInPixel) + "," + ((int)Math.Round(y) + _YInPixel) + "," +
				((int)Math.Round(x) + _XInPixel + _WidthInPixel - 1) + "," + ((int)Math.Round(y) + _YInPixel + _HeightInPixel - 1);
		}

	}
}

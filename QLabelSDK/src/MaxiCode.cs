/*
 * Draws a MaxiCode symbol through the BarcodeProfessional component and converts it to and from a
 * comma-separated printer command. Draw and IsCodeValid both fill the display data and push
 * symbology, code and mode into the shared barcode object. Draw then sizes the bounding rectangle
 * from the rendered image and paints the image rotated about the anchor point. The justcreated
 * flag, raised by a new Data value or a changed image size, tells Draw to rebuild the rectangle
 * for the current Direction instead of calling AdjustPosition.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using Neodynamic.SDK.Barcode;

namespace QLabelSDK
{
	[Serializable()]
	[DefaultProperty("Data and DataSource")]
	public class MaxiCode:Graphic
	{
		/// <summary>
		/// Shared by Draw and IsCodeValid, which both reset its symbology, code and mode before
		/// using it.
		/// </summary>
		BarcodeProfessional myBarcode;
		/// <summary>
		/// Last image rendered by Draw; its pixel size, scaled by the surface DPI, becomes size.
		/// </summary>
		private System.Drawing.Image _image;
		internal int _HeightInPixel;
		internal int _WidthInPixel;



		/// <summary>
		/// draw maxicode symbol on the graphics
		/// </summary>
		/// <param name="g">graphics to be drawn on</param>
		public override void Draw(Graphics g)
		{
			dispdata = FillPrintingData(false);
			// store graphics state
			GraphicsState gState = g.Save();
			myBarcode.Symbology = Symbology.MaxiCode;
			myBarcode.Code = DispData;
			myBarcode.MaxiCodeMode = (MaxiCodeModes)Mode;
			myBarcode.QuietZoneWidth = 0.0;
			if (myBarcode.IsCodeValid)
			{
				_image = myBarcode.GetBarcodeImage();
				if (_image == null)
				{
					return;
				}
			}
			else return;
			// Images are treated as 96 DPI, so on a 192 DPI surface a 100-pixel-wide image gives
			// f_scale 2 and size.Width 200.
			float f_scale = g.DpiX / 96.0f;
			if (size.Width != _image.Width * f_scale)
			{
				size.Width = _image.Width * f_scale;
				justcreated = true;
			}
			if (size.Height != _image.Height * f_scale)
			{
				size.Height = _image.Height * f_scale;
				justcreated = true;
			}
			// The rebuilt rectangle extends from the anchor in the rotation direction: for Angle90
			// it starts size.Height-1 left of X with width and height swapped, Angle180 extends
			// left and up, and Angle270 extends up with width and height swapped.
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
			else AdjustPosition();
			// Translating to the anchor pixel first makes RotateTransform turn the image about
			// that point, so drawing at 0,0 puts the image's corner on the anchor.
			switch (Direction)
			{
				case Orientation.Angle0:
					g.TranslateTransform(_XInPixel, _YInPixel);
					g.DrawImage(_image, 0, 0, size.Width, size.Height);
					break;
				case Orientation.Angle90:
					g.TranslateTransform(_XInPixel, _YInPixel);
					g.RotateTransform(90);
					g.DrawImage(_image, 0, 0, size.Width, size.Height);
					break;
				case Orientation.Angle180:
					g.TranslateTransform(_XInPixel, _YInPixel);
					g.RotateTransform(180);
					g.DrawImage(_image, 0, 0, size.Width, size.Height);
					break;
				case Orientation.Angle270:
					g.TranslateTransform(_XInPixel, _YInPixel);
					g.RotateTransform(270);
					g.DrawImage(_image, 0, 0, size.Width, size.Height);
					break;
			}

			// restore graphics state
			g.Restore(gState);
		}




		/// <summary>
		/// Runs the same barcode setup as Draw without rendering, so the data can be checked before
		/// drawing.
		/// </summary>
		public bool IsCodeValid()
		{
			dispdata = FillPrintingData(false);
			myBarcode.Symbology = Symbology.MaxiCode;
			myBarcode.Code = DispData;
			myBarcode.MaxiCodeMode = (MaxiCodeModes)Mode;
			return myBarcode.IsCodeValid;
		}


		private void InitializeBarcodeGraphics()
		{

		}

		#region properties
		[Category("Data and DataSource"), Description("Gets or sets the the Data of this item.")]
		public override string Data
		{
			get { return data; }
			set
			{
				// A changed value raises justcreated, so the next Draw rebuilds the rectangle even
				// when the image size stays the same.
				if (data != value)
				{
					justcreated = true; data = value;
				}
			}
		}
		[XmlAttribute, Category("Encoding"), Description("Gets or sets the CountryCode of MaxiCode symbols.")]
		public string CountryCode { get; set; }

		[XmlAttribute, Category("Encoding"), Description("Gets or sets the PostalCode of MaxiCode symbols.")]
		public string PostalCode { get; set; }

		// this property is the service class, which is a 3-digit number
		[XmlAttribute, Category("Encoding"), Description("Gets or sets the service Class of MaxiCode symbols. It has 3 digits")]
		public string Class { get; set; }

		[XmlAttribute, Category("Encoding"), Description("Gets or sets the Mode of MaxiCode symbols. It is one of 2, 3, 4, 6")]
		public int Mode { get; set; }

		[XmlAttribute, Category("Encoding"), Description("Gets or sets the number of MaxiCode symbols. Its value must be 1 up to 8.")]
		public int SymbolCount { get; set; }

		[XmlAttribute, Category("Encoding"), Description("Gets or sets the Index for a MaxiCode symbol. Its value must be 1 up to 8.")]
		public int SymbolIndex { get; set; }
		#endregion

		/// <summary>
		/// construct a MaxiCode graphics, and set the position with specified
		/// parameters
		/// </summary>
		public MaxiCode():base("M",4,4,"None",200,Unit.Dot)
		{
			Direction = Orientation.Angle0;
			SymbolCount=1;
			SymbolIndex=1;
			Mode=2;
			Data="1234";
			CountryCode="840";
			PostalCode="068107317";
			myBarcode=new BarcodeProfessional();
			Class = "666";
		}
		/// <summary>
		/// Sets the same encoding defaults as the parameterless constructor: one symbol at index 1,
		/// mode 2, country 840 and class 666.
		/// </summary>
		public MaxiCode(float x, float y)
			: base("M", x, y)
		{
			Direction = Orientation.Angle0;
			SymbolCount = 1;
			SymbolIndex = 1;
			Mode = 2;
			Data = "1234";
			CountryCode = "840";
			PostalCode = "068107317";
			myBarcode = new BarcodeProfessional();
			Class = "666";
		}

		/// <summary>
		/// build a maxicode by specified command
		/// </summary>
		/// <param name="command">a maxicode command string</param>
		public MaxiCode(string command)
		{
			// Parses commands such as "M100,50,1,1,2,840,068107317,666,0,1234": with factor 1 this
			// gives X=100, Y=50, SymbolCount 1, SymbolIndex 1, Mode 2, then country, postal code,
			// class, direction 0 and Data "1234". Fields past the tenth are ignored.
			float factor = ConvertFactor(UnitType, Dpi);
			Name = "M";
			string[] split = command.Split(new Char[] { ',' });
			if (split.Length < 10) return;
			// The first field carries the name letter before X, so Substring(1) drops it.
			X = Convert.ToInt32(split[0].Substring(1))/factor;
			Y = Convert.ToInt32(split[1]) / factor;
			SymbolCount= Convert.ToInt32(split[2]);
			SymbolIndex = Convert.ToInt32(split[3]);
			Mode = Convert.ToInt32(split[4]);
			CountryCode = split[5];
			PostalCode = split[6];
			Class = split[7];
			Direction = (Orientation)Convert.ToInt32(split[8]);
			Data = split[9];
			myBarcode = new BarcodeProfessional();
		}
		/// <summary>
		/// convert the maxicode to a command string
		/// </summary>
		/// <returns>string</returns>
		internal override string MyToString()
		{
			dispdata = FillPrintingData(true, true);
			// The field order matches the command constructor, so a command built here can be
			// parsed back; positions are given in pixels.
			return Name+_XInPixel+","+_YInPixel+","+SymbolCount+"," +SymbolIndex+"," +Mode+ "," + CountryCode + ","+PostalCode+ "," +Class+"," +(int)Direction+"," + DispData;
		}

		internal override string MyToString(float x, float y)
		{
			dispdata = FillPrintingData(true, true);
			// The offsets are truncated, not rounded, before being added to the pixel position.
			return Name + ((int)x + _XInPixel) + "," + ((int)y + _YInPixel) + "," + SymbolCount + "," +
				SymbolIndex + "," + Mode + "," + CountryCode + "," + PostalCode + "," + Class + "," + (int)Direction + "," + DispData;
		}
		
		internal override string ToStringDBase(System.Data.DataRow row)
		{
			// The row stays stored in QLabel.DataRow after the call; the command text comes from
			// the matching MyToString overload.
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

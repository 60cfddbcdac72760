/*
 * Holds a picture as a label element that can be drawn on screen and sent to a printer in one of
 * two ways: as a text line that recalls an image already stored under an identifier, or as a
 * dithered 1-bit bitmap. Setting FileName loads the picture into _image and a working copy,
 * CurrentImage, then applies rotation, flip, inversion and dithering in that order. Draw runs the
 * same chain again whenever a changed Angle, RotationFlip, Binverse or DitherType has set
 * justcreated. The dithered result is kept in bp for drawing. LoadToDevice (_reload) selects the
 * text line or the bitmap when printing.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;

namespace QLabelSDK
{
    [Serializable()]
    public class Image:Graphic
    {
        /// <summary>
        /// Working copy that rotation, flip and inversion change or replace, while _image keeps the
        /// loaded picture as it was.
        /// </summary>
        internal Bitmap CurrentImage;
        /// <summary>
        /// Shared by every instance; the (float, float) constructor copies it into _fileName.
        /// </summary>
        static internal String CurrentFileName="";
        /// <summary>
        /// 1-bit dithered picture built by Gray2bp; Draw shows it instead of CurrentImage when
        /// DitherType is not Default.
        /// </summary>
        Bitmap bp;

       /// <summary>
       /// Either the picture loaded by FileName or the 100 by 100 blank bitmap made in the (float,
       /// float) constructor.
       /// </summary>
       private Bitmap _image;
        private string _fileName = "";
        /// <summary>
        /// Backs LoadToDevice. When true, printing sends MyToString text; when false, it sends a
        /// rendered bitmap.
        /// </summary>
        private bool _reload;     

        /// <summary>
        /// Written only by the Identifier setter; the getter reads Data instead.
        /// </summary>
        private string identifier;

        /// <summary>
        /// Zoominを、一定にするか？
        ///     True : 一定 False : 可変
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the zooming Aspect ratio of this item, if true, the same zooming factor for width and height.")]
        public bool FixedAspectRatio
        {
            get;
            set;
            
        }

        private DitherType ditherType;
        private RotateFlipType rotationFlip; //Déclaration um type transformation pour l'image chargée

        /// <summary>
        /// Degrees passed to ImageAccess.RotateImage, always applied to _image and not to the
        /// current copy.
        /// </summary>
        private float angle;

        private bool binverse;

        [Category("Data and DataSource")]
        [Description("When true, recall downloaded image using Data as the identifier.")]
        public bool LoadToDevice
        {
            get { return _reload; }
            set
            {
                if (_reload != value)
                {
                    _reload = value;
                }
            }
        }
        
        [Category("Data and DataSource")]
        [Description("Gets or sets the filename of the download image.")]
        [Editor(typeof(XmlCustomFileNameEditor), typeof(UITypeEditor))]
        public string FileName
        {
            get { return _fileName; }
            set
            {
                if (_fileName != value)
                {
                    // Null or empty names are ignored, so the current file and picture stay.
                    if (String.IsNullOrEmpty(value)) return;
                    try
                    {
                        // On any failure _fileName, _image and CurrentImage keep the previous
                        // file and picture, so the same name can be set again.
                        _image = ImageAccess.OpenImageFile(value, 0, false);
                        _fileName = value;
                        // The clone keeps CurrentImage a separate object, so RotateFlip and
                        // InverseCurrentImage can change or dispose it without touching _image.
                        CurrentImage = (Bitmap)_image.Clone();
                        // Only on the first load does the element take the picture's pixel size.
                        // The rectangle is resized only if BoundRect still has exactly width 100.1
                        // and height 100.3, so any other size already set is kept.
                        if (Justcreated == true)
                        {
                            size.Width = _image.Width;
                            size.Height = _image.Height;
                            justcreated = false;
                            if (BoundRectWidth == 100.1f && BoundRectHeight == 100.3f)
                            { 
                                SetRectangle(X, Y, size.Width, size.Height); 
                            }
                            
                        }
                        // Rotation must come first because it rebuilds CurrentImage from _image
                        // and would drop an earlier flip or inversion; dithering comes last so
                        // that bp reflects every transform.
                        if (angle != 0)
                        {
                            Rotate2CurrentImage();
                        }
                        if (rotationFlip != RotateFlipType.RotateNoneFlipNone)
                        {
                            CurrentImage.RotateFlip(rotationFlip);
                        }
                        if (binverse == true) {
                            InverseCurrentImage();} 

                            if (ditherType != DitherType.Default)
                        { 
                            Gray2bp();
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception is not rethrown, so the caller of the setter sees no
                        // failure.
                        MessageBox.Show("File open error. Filename : "+ value);
                    }
                }
            }
        }

         /// <summary>
         /// Draws CurrentImage scaled into a white 24-bit canvas of BoundRect size, dithers it with
         /// ditherType and stores the 1-bit conversion in bp. The casts truncate the size: a 120.7
         /// by 60.2 rectangle gives a 120 by 60 canvas.
         /// </summary>
         void Gray2bp()
        {
            Bitmap sbp = new Bitmap((int)BoundRect.Width, (int)BoundRect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics g = Graphics.FromImage(sbp);
            g.Clear(Color.White);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            RectangleF rect = BoundRect;
            // BoundRect gives the position on the label; inside the canvas the picture must start
            // at the origin.
            rect.X = rect.Y = 0;
            g.DrawImage(CurrentImage, rect);

            ImageAccess.DitherImage(sbp, (int)ditherType);

            bp = ImageAccess.AnyBitmapTo1Bits(sbp);
            g.Dispose();
            sbp.Dispose();
        }
        
        /// <summary>
        /// Rotating the untouched _image means angles do not add up: setting 30 and then 45 yields
        /// a 45 degree rotation, not 75.
        /// </summary>
        void Rotate2CurrentImage()
        {
            CurrentImage = ImageAccess.RotateImage(_image, angle);
        }
        
        void InverseCurrentImage()
        {
            Bitmap InversedImage;
            InversedImage = new Bitmap(CurrentImage.Width, CurrentImage.Height);
            
            ImageAttributes ia = new ImageAttributes();
            ColorMatrix cm = new ColorMatrix();
            // The matrix maps each colour channel c to 1 - c (scale -1, then add 1 from row 4) and
            // keeps alpha. White (1,1,1) becomes black, and a channel at 0.25 becomes 0.75.
            cm.Matrix00 = cm.Matrix11 = cm.Matrix22 = -1.0f;
            cm.Matrix33 = 1.0f;
            cm.Matrix40 = cm.Matrix41 = cm.Matrix42 = cm.Matrix44 = 1.0f;
            ia.SetColorMatrix(cm);
            Graphics ig = Graphics.FromImage(InversedImage);
            ig.DrawImage(CurrentImage, new Rectangle(0, 0, CurrentImage.Width, CurrentImage.Height), 0, 0, CurrentImage.Width, CurrentImage.Height, GraphicsUnit.Pixel, ia);

            // The old working copy is released only after it has been drawn into the new bitmap.
            CurrentImage.Dispose();
            CurrentImage = InversedImage;
            ig.Dispose();
            ia.Dispose();
        }
        
        public override void Draw(System.Drawing.Graphics g)
        {
            // X and Y can change apart from BoundRect; copying them in makes the picture draw at
            // the current position.
            if (X != rectangle.X) { rectangle.X = X; }
            if (Y != rectangle.Y) { rectangle.Y = Y; }
            try
            {
                if (_image != null)
                {
                    // Rebuilds the whole chain after a setting changed. Here rotation and flip run
                    // even for angle 0 or no flip, and Gray2bp runs whatever the DitherType.
                    if (Justcreated == true)
                    {
                        Rotate2CurrentImage();
                        CurrentImage.RotateFlip(rotationFlip);
                        if (binverse == true)
                        {
                            InverseCurrentImage();
                        }
                        Gray2bp();
                        justcreated = false;
                    }
                    if (ditherType != DitherType.Default)
                    {                        
                        g.DrawImage(bp, BoundRect);
                    }
                    else
                    {
                        g.DrawImage(CurrentImage, BoundRect);
                    }
                }
                else
                {
                    // With no picture loaded, the base class draws the element.
                    base.Draw(g);
                }
            }
            catch (Exception e)
            {
                // The rebuild is not tried again on every repaint.
                justcreated = false;
                MessageBox.Show("Image draw error: " + e.Message);
            }
        }
            
        public override RectangleF BoundRect
        {
            get
            {
                return rectangle;
            }
            set
            {
                // Setting the rectangle also moves X and Y. With FixedAspectRatio, the height
                // passed in is ignored and derived from the width and the stored size: for a size
                // of 200 by 100 and a new width of 80, the height becomes 40.
                if (rectangle != value)
                {
                    rectangle = value;
                    X = rectangle.X;
                    Y = rectangle.Y;
                    //正規の比に保つか
                    if (FixedAspectRatio == true)
                    {
                        rectangle.Height = size.Height * rectangle.Width / size.Width;
                    }
                }
            }
        }

        

        [Category("Data and DataSource")]
        [Description("Gets or sets the identifier assigned to the download image.")]
        [Editor(typeof(MultilineStringEditor), typeof(UITypeEditor))]
        public override string Data
        {
            get
            {
                return data;
            }
            set
            {
                // Data is the identifier text that MyToString puts at the end of the printed line.
                if (data != value)
                {
                    data = value;
                }
            }
        }

        /// <summary>
        /// Reads through Data; setting writes both Data and the identifier field. It is hidden from
        /// the property grid.
        /// </summary>
        [Browsable(false)]
        public string Identifier
        {
            get
            {
                return Data;
            }
            set
            {
                identifier = Data = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets the DitherType to the download image.")]
        public DitherType DitherType
        {
            get { return ditherType; }
            set
            {
                // Each of these setters sets justcreated only on a real change, so the next Draw
                // rebuilds CurrentImage and bp.
                if (ditherType != value)
                {
                    ditherType = value;
                    justcreated = true;
                }
            }
        }

        [Description("Gets or sets the Rotation Flip to the download image.")]
        [Category("Appearance")]
        public RotateFlipType RotationFlip
        {
            get { return rotationFlip; }
            set
            {
                if (rotationFlip != value)
                {
                    rotationFlip = value;
                    justcreated = true;
                }
            }
        }
        [Category("Appearance")]
        [Description("Gets or sets the rotation degree  applied to the download image.")]
        public float Angle
        {
            get { return angle; }
            set
            {
                if (angle != value)
                {
                    angle = value;
                    justcreated = true;
                }
            }
        }
        [Category("Appearance")]
        [Description("Gets or sets the Binverse applied to the download image.")]

        public bool Binverse
        {
            get
            { return binverse; }
            set
            { 
                if (binverse != value)
                {
                    binverse = value; 
                    justcreated = true; 
                }
            }
        }


        /// <summary>
        /// Renders the same way as Gray2bp but returns a new 1-bit bitmap to the caller and leaves
        /// bp unchanged.
        /// </summary>
        public Bitmap GetBitmap()
        {
            Bitmap sbp = new Bitmap((int)BoundRect.Width, (int)BoundRect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics g = Graphics.FromImage(sbp);
            g.Clear(Color.White);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            RectangleF rect = BoundRect;
            rect.X = rect.Y = 0;
            g.DrawImage(CurrentImage,rect);

            ImageAccess.DitherImage(sbp, (int)ditherType);

            Bitmap sbp1 = ImageAccess.AnyBitmapTo1Bits(sbp);
            g.Dispose();
            sbp.Dispose();
            return sbp1;

          }



        public Image()
        {
            // Starts at 4,4 with no picture, so Draw falls back to base.Draw until FileName is
            // set.
            Name = "Y";
            Identifier = "None";
            X = 4;
            Y = 4;
        }

        /// <summary>
        /// 文字列からYを作成する
        /// </summary>
        /// <param name="command"></param>
        public Image(String command)
        {
            Name = "Y";
            float factor = GraphicShape.ConvertFactor(UnitType, Dpi);
            //パラメータ分離
            String[] arr = command.Split(',');
            if (arr.Length < 3) return;
            String offsetstring = arr[0].Substring(1);
            //位置
            X = Convert.ToInt32(offsetstring) / factor;
            Y = Convert.ToInt32(arr[1]) / factor;

            Identifier = arr[2];
            // A parsed element refers to an image stored under its identifier, so it prints as a
            // text line.
            _reload = true;
        }

        public Image(float x, float y)
            : base("Y", x, y)
        {
            Identifier = "Qlabel";
            // With no picture yet, a blank 100 by 100 placeholder gives the element a size; _image
            // then points to the same object.
            if (CurrentImage == null)
            {
                CurrentImage = new Bitmap(100, 100);
            }
            
            _image = CurrentImage;
            size.Width = _image.Width;
            size.Height = _image.Height;
            // Cleared before BoundRect is set, so the new rectangle keeps the placeholder's own
            // height.
            FixedAspectRatio = false;

            _fileName = CurrentFileName;

            BoundRect = new System.Drawing.RectangleF(x, y, _image.Width, _image.Height);
            DitherType = DitherType.Default;
            _reload = false;
        }

        internal override void Display()
        {
            base.Display();
            Console.WriteLine(Dpi);
            Console.WriteLine("Tostring  " + this.MyToString());
        }

        internal override string MyToString()
        {
            // Joins Name, pixel X, pixel Y and Identifier with commas, for example "Y120,80,LOGO",
            // which matches the layout the string constructor parses.
            return Name+_XInPixel+","+_YInPixel+","+Identifier;
        }

        internal override string MyToString(float x, float y)
        {
            // Offsets are rounded before they are added: x = 10.6 with _XInPixel 120 gives 131.
            // Math.Round rounds halves to even, so 2.5 becomes 2.
            return Name + ((int)Math.Round(x) + _XInPixel) + "," + ((int)Math.Round(y) + _YInPixel) + "," + Identifier;
        }
        
        internal override string ToStringDBase(DataRow row)
        {
            // The row is stored in QLabel.DataRow before the string is built.
            QLabel.DataRow = row;
           return this.Name + _XInPixel + "," + _YInPixel + "," + Identifier;
        }
        //プリンターに送る条件が違う

        internal override bool PrintMyToString()
        {
            // Returns PrintJob's result. The bitmap branch renders afresh from CurrentImage, as
            // GetBitmap does, instead of using bp.
            if (_reload == true)
            {
                return PrintJob.SendStringToPrinter(this.MyToString() + "\r\n");
            }
            else
            {
                Bitmap sbp = new Bitmap((int)BoundRect.Width, (int)BoundRect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                 Graphics g = Graphics.FromImage(sbp);
                g.Clear(Color.White);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                RectangleF rect = BoundRect;
                rect.X = rect.Y = 0;
                g.DrawImage(CurrentImage, rect);

                ImageAccess.DitherImage(sbp, (int)ditherType);

                Bitmap sbp1 = ImageAccess.AnyBitmapTo1Bits(sbp);
                g.Dispose();
                sbp.Dispose();
                return PrintJob.SendBitmapToPrinter(_XInPixel, _YInPixel, sbp1, 1); 
           }

        }

        internal override bool PrintMyToString(float x, float y)
        {
            if (_reload == true)
            {
                return PrintJob.SendStringToPrinter(this.MyToString(x, y) + "\r\n");
            }
            else
            {
                Bitmap sbp = new Bitmap((int)this.BoundRect.Width, (int)this.BoundRect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                 Graphics g = Graphics.FromImage(sbp);
                g.Clear(Color.White);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                RectangleF rect = BoundRect;
                rect.X = rect.Y = 0;
                g.DrawImage(CurrentImage, rect);

                ImageAccess.DitherImage(sbp, (int)ditherType);

                Bitmap sbp1 = ImageAccess.AnyBitmapTo1Bits(sbp);
                g.Dispose();
                sbp.Dispose();
                // ViewそのままでOK
                return PrintJob.SendBitmapToPrinter((int)(Math.Round(x,0) + _XInPixel), (int)(Math.Round(y,0) + _YInPixel), sbp1, 1);
            }

        }

        internal override bool PrintToStringDBase(DataRow row)
        {
            // Stores the row, then prints as PrintMyToString does.
            QLabel.DataRow = row;
            return PrintMyToString();

        }

        internal override bool PrintToStringDBase(DataRow row, float x, float y)
        { 
            QLabel.DataRow = row;
            return PrintMyToString(x, y);
         }
    }

}

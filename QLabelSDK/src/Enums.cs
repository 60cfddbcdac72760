namespace QLabelSDK
{
    /// <summary>
    /// Unit of an item's position and size; ConvertFactor turns it into printer dots.
    /// </summary>
    public enum Unit { Dot, Inch, Mm, Cm, Point }

    /// <summary>
    /// Direction of an item. The printer command writes (int)Direction, and items other than
    /// Text and WindowText fold the vertical values onto the first four with % 4.
    /// </summary>
    public enum Orientation
    {
        Angle0, Angle90, Angle180, Angle270,
        Angle0_Vertical, Angle90_Vertical, Angle180_Vertical, Angle270_Vertical
    }

    public enum TextAlignment { Left }

    public enum LineShape { HLine, VLine, FillRect }

    /// <summary>
    /// QR code encoding mode; the printer takes 1 up to 5.
    /// </summary>
    public enum QREncoding { Auto = 1 }

    /// <summary>
    /// Default sends the picture as it is (AnyBitmapTo1Bits thresholds it); FloydSteinberg
    /// spreads the grey levels over black and white dots first.
    /// </summary>
    public enum DitherType { Default, FloydSteinberg }

    public enum BarCodeType { Code39 }
}

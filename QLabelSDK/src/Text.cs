using System;

namespace QLabelSDK
{
    /// <summary>
    /// Text item; keeps the vertical directions (see GraphicShape.Direction).
    /// </summary>
    [Serializable()]
    public class Text : Graphic
    {
    }

    /// <summary>
    /// Text item in a Windows font; keeps the vertical directions like Text.
    /// </summary>
    [Serializable()]
    public class WindowText : Graphic
    {
    }
}

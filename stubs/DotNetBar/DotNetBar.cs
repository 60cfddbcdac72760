// Stand-in for the commercial DevComponents.DotNetBar controls, which are not served: only the
// members that NetSetting's LanguageSwitch uses, over plain System.Windows.Forms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eButtonColor { OrangeWithBackground }
    public enum eDotNetBarStyle { StyleManagerControlled }
    public enum eButtonTextAlignment { Left, Center, Right }
    public enum eCornerType { Square }
    public enum eOrientation { Horizontal, Vertical }

    /// <summary>
    /// A button that keeps a Checked state and lays its text out as TextAlignment says.
    /// </summary>
    public class ButtonX : Button
    {
        private eButtonTextAlignment textAlignment = eButtonTextAlignment.Center;

        public bool Checked { get; set; }
        public eButtonColor ColorTable { get; set; }
        public object CommandParameter { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public eButtonTextAlignment TextAlignment
        {
            get { return textAlignment; }
            set
            {
                textAlignment = value;
                TextAlign = value == eButtonTextAlignment.Left ? ContentAlignment.MiddleLeft
                    : value == eButtonTextAlignment.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
            }
        }
    }

    /// <summary>
    /// A menu item component: keeps its settings, draws nothing.
    /// </summary>
    public class ButtonItem : Component
    {
        public bool AutoCheckOnClick { get; set; }
        public bool Checked { get; set; }
        public object CommandParameter { get; set; }
        public string Name { get; set; }
    }

    public class ElementStyle
    {
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
    }

    /// <summary>
    /// A panel of items; ItemClick is raised for its items (it holds controls only here).
    /// </summary>
    public class ItemPanel : Panel
    {
        private readonly ElementStyle backgroundStyle = new ElementStyle();

        public event EventHandler ItemClick;

        public ElementStyle BackgroundStyle { get { return backgroundStyle; } }
        public bool ContainerControlProcessDialogKey { get; set; }
        public eOrientation LayoutOrientation { get; set; }
    }
}

namespace DevComponents.DotNetBar.Validator
{
    public enum eHighlightColor { None, Red, Blue, Green, Orange }

    /// <summary>
    /// Keeps the highlight settings given to each control; draws no highlight.
    /// </summary>
    public class Highlighter : Component
    {
        private readonly Dictionary<Control, eHighlightColor> colors = new Dictionary<Control, eHighlightColor>();
        private readonly Dictionary<Control, bool> onFocus = new Dictionary<Control, bool>();

        public Control ContainerControl { get; set; }

        public void SetHighlightColor(Control control, eHighlightColor color)
        {
            colors[control] = color;
        }

        public void SetHighlightOnFocus(Control control, bool highlight)
        {
            onFocus[control] = highlight;
        }
    }
}

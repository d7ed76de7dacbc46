// Stand-in for the Krypton Toolkit's palette and style types: the enums the forms set and the
// state objects (StateNormal) whose colours and borders the stand-in controls apply.
using System;
using System.Drawing;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum HeaderStyle { Primary, Secondary, HeaderSecondary, Form }
    public enum LabelStyle { NormalControl, BoldControl }
    public enum ButtonStyle { InputControl, ListItem, Form, ToolStrip, NavigatorStack }
    public enum PaletteBackStyle { ControlClient, PanelClient, PanelAlternate, InputControlSparkle }
    public enum PaletteBorderStyle { ControlClient, HeaderPrimary, InputControlSparkle, GroupBoxContent }
    public enum PaletteColorStyle { OneNote, OfficeMixed2007, Rounding, Rounding3, Rounding4, Rounding5, RoundedSmall, RoundedShallow, TabHigh, TabHighProfile, TabCustom, TwoColorDiagonalDown, ThreeSigma, OfficeUniversal, OfficeMixed, GlassSwitch }
    public enum InheritBool { Inherit, True, False }
    public enum ButtonEnabled { Container, True, False }
    public enum PaletteButtonSpecStyle { Generic, ArrowUp, ArrowDown }
    public enum PaletteRelativeEdgeAlign { Near, Far }
    public enum VisualOrientation { Top, Bottom, Left, Right }

    [Flags]
    public enum PaletteDrawBorders { None = 0, Top = 1, Bottom = 2, Left = 4, Right = 8, TopBottomLeftRight = 15 }

    /// <summary>Border of a state: whether and which sides are drawn.</summary>
    public class PaletteBorder
    {
        private InheritBool draw;
        internal Action Changed;
        public PaletteDrawBorders DrawBorders { get; set; } = PaletteDrawBorders.TopBottomLeftRight;
        public InheritBool Draw
        {
            get { return draw; }
            set { draw = value; Changed?.Invoke(); }
        }
    }

    /// <summary>Background colours and border of a control state (StateNormal).</summary>
    public class PaletteState
    {
        internal Action Changed;
        private Color color1 = Color.Empty;
        public PaletteState() { Border = new PaletteBorder { Changed = () => Changed?.Invoke() }; }
        public Color Color1 { get { return color1; } set { color1 = value; Changed?.Invoke(); } }
        public Color Color2 { get; set; } = Color.Empty;
        public PaletteColorStyle ColorStyle { get; set; }
        public PaletteBorder Border { get; }
    }

    /// <summary>Text, description and image of a content control or header; the text is kept on the
    /// Windows Forms control, the rest is handed to the owner when set.</summary>
    public class ContentValues
    {
        private readonly Func<string> getText;
        private readonly Action<string> setText;
        private readonly Action changed;
        private Image image;
        private string description;

        internal ContentValues(Func<string> getText, Action<string> setText, Action changed)
        {
            this.getText = getText;
            this.setText = setText;
            this.changed = changed;
        }

        public string Text { get { return getText(); } set { setText(value); } }
        public string Heading { get { return getText(); } set { setText(value); } }
        public string Description { get { return description; } set { description = value; changed(); } }
        public Image Image { get { return image; } set { image = value; changed(); } }
    }
}

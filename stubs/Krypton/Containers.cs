// Stand-in for the Krypton Toolkit's containers: KryptonHeaderGroup (a panel with a primary and a
// secondary header bar, header buttons and an inner Panel), KryptonPanel, KryptonGroup,
// KryptonGroupBox and KryptonSplitContainer, each holding its children in an inner panel as Krypton does.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>The inner panel that holds a container's children.</summary>
    public class KryptonGroupPanel : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonSplitterPanel : KryptonGroupPanel
    {
    }

    /// <summary>A panel painted with the StateNormal colours (a gradient when Color2 is set).</summary>
    public class KryptonPanel : KryptonGroupPanel
    {
        public KryptonPanel()
        {
            StateNormal = new PaletteState { Changed = Invalidate };
        }

        public PaletteState StateNormal { get; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Color c1 = StateNormal.Color1;
            if (c1.IsEmpty || Width <= 0 || Height <= 0)
                return;
            using (var brush = new LinearGradientBrush(ClientRectangle, c1, StateNormal.Color2.IsEmpty ? c1 : StateNormal.Color2, 90f))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }

    /// <summary>A bordered group with an inner Panel.</summary>
    public class KryptonGroup : Panel, ISupportInitialize
    {
        public KryptonGroup()
        {
            BorderStyle = BorderStyle.FixedSingle;
            Panel = new KryptonGroupPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel);
        }

        public KryptonGroupPanel Panel { get; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A group box whose caption is Values.Heading, with an inner Panel.</summary>
    public class KryptonGroupBox : GroupBox, ISupportInitialize
    {
        public KryptonGroupBox()
        {
            Panel = new KryptonGroupPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel);
            Values = new ContentValues(() => Text, t => Text = t, () => { });
        }

        public KryptonGroupPanel Panel { get; }
        public ContentValues Values { get; }
        public double CaptionOverlap { get; set; }
        public PaletteBackStyle GroupBackStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A split container whose Panel1 and Panel2 are Krypton panels filling the splitter panels.</summary>
    public class KryptonSplitContainer : SplitContainer
    {
        private int designedDistance = -1;

        public KryptonSplitContainer()
        {
            Panel1 = new KryptonSplitterPanel { Dock = DockStyle.Fill };
            Panel2 = new KryptonSplitterPanel { Dock = DockStyle.Fill };
            base.Panel1.Controls.Add(Panel1);
            base.Panel2.Controls.Add(Panel2);
        }

        public new KryptonSplitterPanel Panel1 { get; }
        public new KryptonSplitterPanel Panel2 { get; }

        /// <summary>
        /// A distance set before the container has the room for it (the designer sets it before the container is docked
        /// at its size) is kept until the container is that large: Mono's split container clamped it to the default
        /// 150 px and kept that ratio, so Panel2 shrank to a strip.
        /// </summary>
        public new int SplitterDistance
        {
            get { return base.SplitterDistance; }
            set
            {
                designedDistance = HasRoomFor(value) ? -1 : value;
                base.SplitterDistance = value;
            }
        }

        private bool HasRoomFor(int distance)
        {
            return distance + SplitterWidth + Panel2MinSize <= (Orientation == Orientation.Vertical ? Width : Height);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (designedDistance >= 0 && HasRoomFor(designedDistance))
            {
                base.SplitterDistance = designedDistance;
                designedDistance = -1;
            }
        }
    }

    /// <summary>A header bar: heading with image, description and the header's buttons.</summary>
    internal class HeaderBar : ToolStrip
    {
        internal readonly ToolStripLabel Heading = new ToolStripLabel { ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText };
        internal readonly ToolStripLabel Description = new ToolStripLabel();

        internal HeaderBar(DockStyle dock)
        {
            Dock = dock;
            GripStyle = ToolStripGripStyle.Hidden;
            CanOverflow = false;
            Items.Add(Heading);
            Items.Add(Description);
        }

        /// <summary>
        /// No item leaves the bar for an overflow menu (it has none): Mono moved the items that didn't fit a still narrow
        /// header into the overflow drop-down, whose layout then put them back at its own left-hand places once the header
        /// was wide, after the bar had laid them out at its right; Step3's header buttons were drawn over its heading.
        /// </summary>
        protected override void OnItemAdded(ToolStripItemEventArgs e)
        {
            e.Item.Overflow = ToolStripItemOverflow.Never;
            base.OnItemAdded(e);
        }

        internal void SetStyle(HeaderStyle style)
        {
            Heading.Font = new Font(Font, style == HeaderStyle.Primary || style == HeaderStyle.Form ? FontStyle.Bold : FontStyle.Regular);
        }

        internal void SetOrientation(VisualOrientation orientation)
        {
            bool vertical = orientation == VisualOrientation.Left || orientation == VisualOrientation.Right;
            Dock = orientation == VisualOrientation.Top ? DockStyle.Top : orientation == VisualOrientation.Bottom ? DockStyle.Bottom
                : orientation == VisualOrientation.Left ? DockStyle.Left : DockStyle.Right;
            TextDirection = vertical ? ToolStripTextDirection.Vertical90 : ToolStripTextDirection.Horizontal;
        }

        internal ContentValues MakeValues()
        {
            ContentValues v = null;
            v = new ContentValues(() => Heading.Text, t => Heading.Text = t, () =>
            {
                Heading.Image = v.Image;
                Description.Text = v.Description;
            });
            return v;
        }
    }

    /// <summary>
    /// A panel with a primary header (top), a secondary header (bottom) and an inner Panel for the
    /// children. Header buttons of arrow type collapse and expand the group after their Click.
    /// </summary>
    public class KryptonHeaderGroup : Panel, ISupportInitialize
    {
        private readonly HeaderBar primary = new HeaderBar(DockStyle.Top);
        private readonly HeaderBar secondary = new HeaderBar(DockStyle.Bottom);
        private HeaderStyle headerStylePrimary, headerStyleSecondary;
        private VisualOrientation headerPositionPrimary;
        private bool headerVisiblePrimary = true, headerVisibleSecondary = true, collapsed;

        public KryptonHeaderGroup()
        {
            BorderStyle = BorderStyle.FixedSingle;
            Panel = new KryptonGroupPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel);
            Controls.Add(secondary);
            Controls.Add(primary);
            ValuesPrimary = primary.MakeValues();
            ValuesSecondary = secondary.MakeValues();
            ValuesPrimary.Heading = "Heading";
            ValuesSecondary.Heading = "Description";
            HeaderStylePrimary = HeaderStyle.Primary;
            HeaderStyleSecondary = HeaderStyle.Secondary;
            ButtonSpecs = new ButtonSpecHeaderGroupCollection(this, primary);
        }

        public KryptonGroupPanel Panel { get; }
        public ContentValues ValuesPrimary { get; }
        public ContentValues ValuesSecondary { get; }
        public ButtonSpecHeaderGroupCollection ButtonSpecs { get; }

        public HeaderStyle HeaderStylePrimary
        {
            get { return headerStylePrimary; }
            set { headerStylePrimary = value; primary.SetStyle(value); }
        }

        public HeaderStyle HeaderStyleSecondary
        {
            get { return headerStyleSecondary; }
            set { headerStyleSecondary = value; secondary.SetStyle(value); }
        }

        public VisualOrientation HeaderPositionPrimary
        {
            get { return headerPositionPrimary; }
            set { headerPositionPrimary = value; primary.SetOrientation(value); }
        }

        public bool HeaderVisiblePrimary
        {
            get { return headerVisiblePrimary; }
            set { headerVisiblePrimary = value; primary.Visible = value; }
        }

        public bool HeaderVisibleSecondary
        {
            get { return headerVisibleSecondary; }
            set { headerVisibleSecondary = value; secondary.Visible = value && !collapsed; }
        }

        /// <summary>Hides the Panel and the secondary header; arrow buttons point the way the group opens.</summary>
        public bool Collapsed
        {
            get { return collapsed; }
            set
            {
                collapsed = value;
                Panel.Visible = !value;
                secondary.Visible = headerVisibleSecondary && !value;
                foreach (ButtonSpecHeaderGroup spec in ButtonSpecs)
                    if (spec.Type != PaletteButtonSpecStyle.Generic)
                        spec.Type = value ? PaletteButtonSpecStyle.ArrowDown : PaletteButtonSpecStyle.ArrowUp;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// The Panel takes the group's new size at once, less the headers shown: while the designer code holds the
        /// layout, the docked Panel would keep its first size, and its anchored children would be placed from it.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            Size size = ClientSize;
            foreach (var bar in new[] { headerVisiblePrimary ? primary : null, headerVisibleSecondary && !collapsed ? secondary : null })
                if (bar != null)
                    size = bar.Dock == DockStyle.Top || bar.Dock == DockStyle.Bottom ? new Size(size.Width, size.Height - bar.Height) : new Size(size.Width - bar.Width, size.Height);
            Panel.Size = size;
            base.OnSizeChanged(e);
        }
    }

    /// <summary>The buttons of a header group, shown on its primary header.</summary>
    public class ButtonSpecHeaderGroupCollection : Collection<ButtonSpecHeaderGroup>
    {
        private readonly KryptonHeaderGroup owner;
        private readonly ToolStrip header;

        internal ButtonSpecHeaderGroupCollection(KryptonHeaderGroup owner, ToolStrip header)
        {
            this.owner = owner;
            this.header = header;
        }

        public void AddRange(ButtonSpecHeaderGroup[] specs)
        {
            foreach (ButtonSpecHeaderGroup spec in specs)
                Add(spec);
        }

        protected override void InsertItem(int index, ButtonSpecHeaderGroup item)
        {
            base.InsertItem(index, item);
            item.Owner = owner;
            header.Items.Add(item.Button);
        }
    }

    /// <summary>A header button: image or arrow, tool tip, enabled state and Click.</summary>
    public class ButtonSpecAny : Component
    {
        internal readonly ToolStripButton Button = new ToolStripButton { Alignment = ToolStripItemAlignment.Right };
        internal KryptonHeaderGroup Owner;
        private PaletteButtonSpecStyle type;
        private ButtonEnabled enabled = ButtonEnabled.Container;
        private PaletteRelativeEdgeAlign edge = PaletteRelativeEdgeAlign.Far;
        private string toolTipTitle, toolTipBody;

        public ButtonSpecAny()
        {
            Button.Click += (s, e) => OnClick(e);
        }

        public event EventHandler Click;

        public string UniqueName { get; set; }
        public Image Image { get { return Button.Image; } set { Button.Image = value; } }
        public string ToolTipTitle { get { return toolTipTitle; } set { toolTipTitle = value; ShowToolTip(); } }
        public string ToolTipBody { get { return toolTipBody; } set { toolTipBody = value; ShowToolTip(); } }

        public ButtonEnabled Enabled
        {
            get { return enabled; }
            set { enabled = value; Button.Enabled = value != ButtonEnabled.False; }
        }

        public PaletteRelativeEdgeAlign Edge
        {
            get { return edge; }
            set { edge = value; Button.Alignment = value == PaletteRelativeEdgeAlign.Near ? ToolStripItemAlignment.Left : ToolStripItemAlignment.Right; }
        }

        public PaletteButtonSpecStyle Type
        {
            get { return type; }
            set { type = value; Button.Text = value == PaletteButtonSpecStyle.ArrowUp ? "\u25B2" : value == PaletteButtonSpecStyle.ArrowDown ? "\u25BC" : ""; }
        }

        private void ShowToolTip()
        {
            Button.ToolTipText = string.IsNullOrEmpty(toolTipBody) ? toolTipTitle : toolTipTitle + "\n" + toolTipBody;
        }

        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
            if (Owner != null && type != PaletteButtonSpecStyle.Generic)
                Owner.Collapsed = !Owner.Collapsed;
        }
    }

    public class ButtonSpecHeaderGroup : ButtonSpecAny
    {
    }
}

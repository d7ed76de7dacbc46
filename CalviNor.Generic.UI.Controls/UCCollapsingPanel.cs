using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace CalviNor.Generic.UI.Controls
{
    /// <summary>
    /// A header group that the arrow button of its header collapses to the header alone and
    /// expands back to UncollapsedHeight; CollapsingChanged tells the owner to lay out again.
    /// </summary>
    public class UCCollapsingPanel : UserControl
    {
        public enum CollapseDirections { None, Up, Down }

        private const int CollapsedHeight = 26;
        private readonly ButtonSpecHeaderGroup buttonSpecCollapse = new ButtonSpecHeaderGroup();
        private CollapseDirections collapseDirection = CollapseDirections.Up;

        public KryptonHeaderGroup kryptonHeaderGroup1;

        public UCCollapsingPanel()
        {
            kryptonHeaderGroup1 = new KryptonHeaderGroup { Dock = DockStyle.Fill, HeaderVisibleSecondary = false };
            kryptonHeaderGroup1.ButtonSpecs.Add(buttonSpecCollapse);
            buttonSpecCollapse.Type = PaletteButtonSpecStyle.ArrowUp;
            buttonSpecCollapse.Click += buttonSpecCollapse_Click;
            Controls.Add(kryptonHeaderGroup1);
        }

        public event EventHandler CollapsingChanged;

        /// <summary>Height of the expanded panel.</summary>
        public int UncollapsedHeight { get; set; }

        /// <summary>Arrow of the collapse button (the way the panel closes); None disables collapsing.</summary>
        public CollapseDirections CollapseDirection
        {
            get { return collapseDirection; }
            set
            {
                collapseDirection = value;
                buttonSpecCollapse.Enabled = value == CollapseDirections.None ? ButtonEnabled.False : ButtonEnabled.Container;
                if (!kryptonHeaderGroup1.Collapsed)
                    buttonSpecCollapse.Type = value == CollapseDirections.Down ? PaletteButtonSpecStyle.ArrowDown : PaletteButtonSpecStyle.ArrowUp;
            }
        }

        public void Expand()
        {
            if (!kryptonHeaderGroup1.Collapsed) return;
            kryptonHeaderGroup1.Collapsed = false;
            CollapseDirection = collapseDirection;
            Height = UncollapsedHeight;
            CollapsingChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The header group toggles Collapsed after this click, so the new state is the opposite of the current one.</summary>
        private void buttonSpecCollapse_Click(object sender, EventArgs e)
        {
            if (collapseDirection == CollapseDirections.None) return;
            Height = kryptonHeaderGroup1.Collapsed ? UncollapsedHeight : CollapsedHeight;
            CollapsingChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

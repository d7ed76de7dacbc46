/*
 * A Krypton header group with one header button that toggles its height between a fixed collapsed
 * height and the height it had when SetInitialState was called. SetInitialState has to run once
 * the control has its full size, because before that the expanded height stays 0.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace PT.FrameworkIntegration.UI.Controls
{
    public class CollapsingHeaderGroup : KryptonHeaderGroup
    {
        private int collapsedHeight = 22;
        private readonly ButtonSpecHeaderGroup buttonSpecHeaderGroup1;
        private int uncollapsedHeight;

        public bool InitialStateCollapsed { get; set; } = false;

        public CollapsingHeaderGroup()
        {
            this.buttonSpecHeaderGroup1 = new ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroup1.Click += this.buttonSpecHeaderGroup1_Click;
            this.HeaderStylePrimary = HeaderStyle.Secondary;
            this.HeaderVisibleSecondary = false;
            this.ButtonSpecs.AddRange(new[] { this.buttonSpecHeaderGroup1 });
        }

        public void SetInitialState()
        {
            // Saves the current height as the expanded height, so the control must be expanded and
            // sized when this runs.
            this.uncollapsedHeight = this.Height;
            
            if (this.InitialStateCollapsed)
            {
                this.Collapsed = true;
                this.Height = this.collapsedHeight;
            } else
            {
                this.Collapsed = false;
            }

            ((ButtonSpecAny)this.buttonSpecHeaderGroup1).Type = this.Collapsed ? PaletteButtonSpecStyle.ArrowDown : PaletteButtonSpecStyle.ArrowUp;
        }


        private void buttonSpecHeaderGroup1_Click(object sender, EventArgs e)
        {
            // If not collapsed, shrink to collapsedHeight (22); otherwise restore the saved
            // height.
            this.Height = !this.Collapsed ? this.collapsedHeight : this.uncollapsedHeight;
        }
    }
}

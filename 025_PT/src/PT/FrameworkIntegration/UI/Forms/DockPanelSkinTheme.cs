using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace PT.FrameworkIntegration.UI.Forms
{
    /// <summary>
    /// Theme that draws the dock panel with the skin GenericMainForm's designer builds. A dock panel
    /// needs a theme before content is shown (Mono insists on it); DockPanelSuite 3.1.1 keeps its
    /// default theme internal, so the window factories are taken from it. Its pane caption has no height, so the
    /// panes get a caption of their own: the active window's text and, when it may be closed, a close button.
    /// </summary>
    internal class DockPanelSkinTheme : ThemeBase
    {
        public DockPanelSkinTheme(DockPanelSkin skin)
        {
            Skin = skin;
            ColorPalette = new DockPanelColorPalette(new NoPaletteFactory());
            var defaultTheme = (ThemeBase)Activator.CreateInstance(typeof(DockPanel).Assembly.GetType("WeifenLuo.WinFormsUI.Docking.DefaultTheme"), true);
            foreach (var property in typeof(DockPanelExtender).GetProperties().Where(p => p.CanWrite))
                property.SetValue(Extender, property.GetValue(defaultTheme.Extender));
            Extender.DockPaneCaptionFactory = new CaptionFactory();
        }

        private class CaptionFactory : DockPanelExtender.IDockPaneCaptionFactory
        {
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new Caption(pane); }
        }

        private class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane) { }

            private bool CanClose
            {
                get { return DockPane.ActiveContent != null && DockPane.ActiveContent.DockHandler.CloseButton && DockPane.ActiveContent.DockHandler.CloseButtonVisible; }
            }

            private Rectangle CloseBounds
            {
                get { return new Rectangle(Width - Height, 0, Height, Height); }
            }

            protected override int MeasureHeight() { return Font.Height + 6; }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(DockPane.IsActivated ? SystemBrushes.ActiveCaption : SystemBrushes.InactiveCaption, ClientRectangle);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Rectangle(3, 0, Width - Height - 3, Height), SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                if (CanClose)
                    TextRenderer.DrawText(e.Graphics, "X", Font, CloseBounds, SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && CanClose && CloseBounds.Contains(e.Location))
                    DockPane.CloseActiveContent();
                else
                    base.OnMouseUp(e);
            }

            protected override void OnRefreshChanges() { Invalidate(); }
        }

        /// <summary>Keeps the palette's default colours; the skin gives the colours drawn.</summary>
        private class NoPaletteFactory : IPaletteFactory
        {
            public void Initialize(DockPanelColorPalette palette) { }
        }
    }
}

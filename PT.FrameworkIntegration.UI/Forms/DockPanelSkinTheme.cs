using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace PT.FrameworkIntegration.UI.Forms
{
    /// <summary>
    /// Theme that draws the dock panel with the skin GenericMainForm's designer builds. A dock panel
    /// needs a theme before content is shown (Mono insists on it); DockPanelSuite 3.1.1 keeps its
    /// default theme internal, so the window factories are taken from it. Its pane caption and tab strip have no
    /// height, so the panes get their own: a caption with the active window's text and, when it may be closed, a close
    /// button; a strip with a tab per window (a tool window pane shows it for two windows or more), a document pane's
    /// with the close button of the active document.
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
            Extender.DockPaneStripFactory = new StripFactory();
        }

        private static bool CanClose(DockPane pane)
        {
            return pane.ActiveContent != null && pane.ActiveContent.DockHandler.CloseButton && pane.ActiveContent.DockHandler.CloseButtonVisible;
        }

        private class CaptionFactory : DockPanelExtender.IDockPaneCaptionFactory
        {
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new Caption(pane); }
        }

        private class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane) { }

            private Rectangle CloseBounds
            {
                get { return new Rectangle(Width - Height, 0, Height, Height); }
            }

            protected override int MeasureHeight() { return Font.Height + 6; }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(DockPane.IsActivated ? SystemBrushes.ActiveCaption : SystemBrushes.InactiveCaption, ClientRectangle);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Rectangle(3, 0, Width - Height - 3, Height), SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                if (CanClose(DockPane))
                    TextRenderer.DrawText(e.Graphics, "X", Font, CloseBounds, SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && CanClose(DockPane) && CloseBounds.Contains(e.Location))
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
        private class StripFactory : DockPanelExtender.IDockPaneStripFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new Strip(pane); }
        }

        private class Strip : DockPaneStripBase
        {
            public Strip(DockPane pane) : base(pane) { }

            private bool IsDocument
            {
                get { return DockPane.DockState == DockState.Document; }
            }

            private Rectangle CloseBounds
            {
                get { return new Rectangle(Width - Height, 0, Height, Height); }
            }

            protected override int MeasureHeight() { return IsDocument || Tabs.Count > 1 ? Font.Height + 8 : 0; }

            protected override void EnsureTabVisible(IDockContent content) { }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                    if (GetTabBounds(Tabs[i]).Contains(point)) return i;
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                var path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
                return path;
            }

            /// <summary>A tab is as wide as its text; when the texts don't fit the strip (less a document's close button), the tabs share it.</summary>
            protected override Rectangle GetTabBounds(Tab tab)
            {
                var widths = Tabs.Select(t => TextRenderer.MeasureText(t.Content.DockHandler.TabText ?? "", Font).Width + 12).ToArray();
                int room = IsDocument ? Width - Height : Width, total = widths.Sum();
                int x = 0;
                for (int i = 0; i < Tabs.Count; i++)
                {
                    int width = total > room ? widths[i] * room / total : widths[i];
                    if (Tabs[i] == tab) return new Rectangle(x, 0, width, Height);
                    x += width;
                }
                return Rectangle.Empty;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
                for (int i = 0; i < Tabs.Count; i++)
                {
                    var bounds = GetTabBounds(Tabs[i]);
                    if (Tabs[i].Content == DockPane.ActiveContent) e.Graphics.FillRectangle(SystemBrushes.Window, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    TextRenderer.DrawText(e.Graphics, Tabs[i].Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
                }
                if (IsDocument && CanClose(DockPane))
                    TextRenderer.DrawText(e.Graphics, "X", Font, CloseBounds, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && IsDocument && CanClose(DockPane) && CloseBounds.Contains(e.Location))
                    DockPane.CloseActiveContent();
                else
                    base.OnMouseUp(e);
            }

            protected override void OnRefreshChanges() { Invalidate(); }
        }
    }
}

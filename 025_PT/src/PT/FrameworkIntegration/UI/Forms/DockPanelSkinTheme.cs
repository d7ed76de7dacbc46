using System;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;

namespace PT.FrameworkIntegration.UI.Forms
{
    /// <summary>
    /// Theme that draws the dock panel with the skin GenericMainForm's designer builds. A dock panel
    /// needs a theme before content is shown (Mono insists on it); DockPanelSuite 3.1.1 keeps its
    /// default theme internal, so the window factories are taken from it.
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
        }

        /// <summary>Keeps the palette's default colours; the skin gives the colours drawn.</summary>
        private class NoPaletteFactory : IPaletteFactory
        {
            public void Initialize(DockPanelColorPalette palette) { }
        }
    }
}

/*
 * Declares three MEF-exported test tools with license keys 0, 7 and 8. On the studio main form it
 * checks how tool plug-ins are licensed, dropped or imported once, and that ribbon panels are
 * reused per page and name. It also checks that three tabs docked in a left pane 316 wide each get
 * a visible outline, with no two overlapping.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;
using Qios.DevSuite.Components.Ribbon;
using Tests.Common;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// A fixed group "Tests" and subgroup "Tools", a name taken from the concrete type and an
    /// InitializeTool that does nothing let the tests look tools up by those three strings.
    /// </summary>
    public abstract class TestTool : IPlugInTool
    {
        protected TestTool(long key) { PluginLicenseKey = key; }
        public Image CustomToolIcon { get { return null; } }
        public string ToolGroupName { get { return "Tests"; } }
        public string ToolSubGroupName { get { return "Tools"; } }
        public string ToolName { get { return GetType().Name; } }
        public string ToolDescription { get { return ToolName; } }
        public bool ToolActive { get { return true; } }
        public bool ToolLicensed { get; set; }
        public long PluginLicenseKey { get; }
        public void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow) { }
    }

    /// <summary>
    /// Key 0 has no studio plugin entry, while keys 7 and 8 match the PluginId strings "7" and "8"
    /// of the first test.
    /// </summary>
    [Export(typeof(IPlugInTool))] public class FreeTool : TestTool { public FreeTool() : base(0) { } }
    [Export(typeof(IPlugInTool))] public class DeselectedTool : TestTool { public DeselectedTool() : base(7) { } }
    [Export(typeof(IPlugInTool))] public class UnlicensedTool : TestTool { public UnlicensedTool() : base(8) { } }

    public class MainFormTests
    {
        [Fact]
        public void LoadToolPluginsLicensesFreeToolsDropsDeselectedAndFlagsUnlicensed()
        {
            // Plugin 7 is marked not to load and plugin 8 to load, while the licensed list holds
            // only "9". So the tool keyed 8 loads without a license, and the zero-keyed tool is
            // expected to be licensed anyway.
            var studioPlugins = new List<StudioPlugin> { new StudioPlugin { PluginId = "7", LoadPlugin = false }, new StudioPlugin { PluginId = "8", LoadPlugin = true } };
            using (var form = new ToolHost())
            {
                form.LoadTools(studioPlugins, new List<string> { "9" });

                Assert.True(form.Tools.OfType<FreeTool>().Single().ToolLicensed);
                Assert.Empty(form.Tools.OfType<DeselectedTool>());
                Assert.False(form.Tools.OfType<UnlicensedTool>().Single().ToolLicensed);
                // Every given entry, even the one that is not loaded, is expected to come back
                // flagged as installed.
                Assert.All(studioPlugins, p => Assert.True(p.InstalledPlugin));
            }
        }

        [Fact]
        public void LoadToolPluginsImportsTheToolsOfAnAssemblyMatchingTwoPatternsOnce()
        {
            using (var form = new ToolHost())
            {
                form.LoadTools();

                // Single fails if more than one FreeTool was imported.
                Assert.Single(form.Tools, t => t is FreeTool);
                Assert.IsType<FreeTool>(form.GetToolByGroupSubGroupAndName("Tests", "Tools", "FreeTool"));
            }
        }

        [Fact]
        public void GetPanelForToolCreatesEachPageAndPanelOnce()
        {
            using (var form = new ToolHost())
            {
                QRibbonPanel grid = form.GetPanelForTool("MOHID Files", "Grid");
                QRibbonPanel again = form.GetPanelForTool("MOHID Files", "Grid");
                QRibbonPanel other = form.GetPanelForTool("MOHID Files", "Grid Data");

                // Asking again for the same page and name returns the same panel, and a new name
                // adds a second panel to the same page after the first.
                Assert.Same(grid, again);
                Assert.Equal(new[] { grid, other }, ((QRibbonPage)grid.Parent).Items);
                Assert.Single(form.qRibbonMain.Controls.Cast<QRibbonPage>(), p => p.Text == "MOHID Files");
            }
        }

        [Fact]
        public void ToolWindowTabsShareANarrowPaneSoEachShows()
        {
            using (var form = new GenericMainForm())
            {
                form.Show();
                form.dockPanelMain.DockLeftPortion = 316;
                foreach (string text in new[] { "Solution Explorer", "Grid Data Time Series Location", "Nested Grid" })
                    new DockContent { Text = text }.Show(form.dockPanelMain, DockState.DockLeft);
                System.Windows.Forms.Application.DoEvents();

                var strip = form.dockPanelMain.Panes.Single().Controls.OfType<DockPaneStripBase>().Single();
                // Each tab's outline bounds are rounded and turned into the strip's client
                // coordinates before they are compared with its client rectangle.
                var tabs = Enumerable.Range(0, 3).Select(i => strip.RectangleToClient(Rectangle.Round(strip.GetOutline(i).GetBounds()))).ToList();
                Assert.All(tabs, tab => Assert.True(tab.Width > 0 && strip.ClientRectangle.Contains(tab), tab + " lies outside the strip " + strip.ClientRectangle));
                // The tabs must also run left to right in docking order without overlapping.
                Assert.True(tabs[0].Right <= tabs[1].Left && tabs[1].Right <= tabs[2].Left);
            }
        }
    }
}

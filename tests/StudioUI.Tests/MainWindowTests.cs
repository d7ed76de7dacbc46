/*
 * Checks the studio's main form and its logging: the ribbon's Project page groups, the panels of
 * two tools and the application-menu window. It also checks that log4net, configured from the
 * studio assembly's own config file, writes to a log file in the common application data folder.
 * That folder is named from the assembly's company and product attributes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net.Config;
using MOHID.UI.Studio;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using Xunit;

namespace StudioUI.Tests
{
    /// <summary>
    /// Being in the StudioUI collection with the map tool tests makes xUnit run these tests one
    /// after another rather than in parallel with them.
    /// </summary>
    [Collection("StudioUI")]
    public class MainWindowTests
    {
        [Fact]
        public void MainWindow_PutsTheProjectPageAndTheToolsOnTheRibbonAndAttachesTheMenu()
        {
            using (var form = new MainForm2())
            {
                var pages = form.qRibbonMain.Controls.Cast<QRibbonPage>().ToList();
                // Only the Project page is checked, and its groups must appear in exactly this
                // order.
                Assert.Equal(new[] { "Solution", "Domain", "Simulation", "Models" }, pages.Single(p => p.Text == "Project").Items.Select(p => p.Title));

                var grid = form.GetPanelForTool("MOHID Files", "Grid").Items.Cast<QCompositeItem>().ToList();
                // The titles are sorted before comparing, so the panel's own item order doesn't
                // matter here.
                Assert.Equal(new[] { "Constant Spaced Grid", "Nested Grid", "Variable Spaced Grid" }, grid.Select(i => i.Title).OrderBy(t => t));
                Assert.True(grid.All(i => i.Enabled));
                Assert.Contains("Generate Tidal File", form.GetPanelForTool("MOHID Files", "MOHID Water").Items.Select(i => i.Title));

                Assert.IsType<QrmwMainMenuWindow>(form.qRibbonApplicationButtonMain.CustomChildWindow);
            }
        }

        [Fact]
        public void Studio_LogsIntoTheFileItsCrashReportSendsFromItsDataFolder()
        {
            var studio = typeof(MainForm2).Assembly;
            // The folder is built under the machine-wide application data folder from the two
            // assembly attributes, so changing either attribute moves where the log is expected.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                studio.GetCustomAttribute<AssemblyCompanyAttribute>().Company, studio.GetCustomAttribute<AssemblyProductAttribute>().Product);
            Assert.EndsWith(Path.Combine("Action Telnovio", "MOHID Studio"), folder);
            // log4net reads the studio's own config file next to its assembly, so this test logs
            // through the same appenders the studio uses.
            XmlConfigurator.Configure(new FileInfo(studio.Location + ".config"));
            try
            {
                log4net.LogManager.GetLogger(typeof(MainWindowTests)).Info("Logged for the crash report");
                Assert.Contains("Logged for the crash report", File.ReadAllText(Path.Combine(folder, "log4netMohidStudio.txt")));
            }
            finally
            {
                // Resetting the configuration keeps later tests from writing into the studio's log
                // file.
                log4net.LogManager.ResetConfiguration();
            }
        }
    }
}

/*
 * Checks that opening the same module data file twice through the shared properties manager docks
 * only one text editor form for it. That form must show the file's text, and the region folding
 * strategy must fold its begin and end block. The test writes a small file into the fixture folder
 * and makes sure an entry assembly exists. It then shows a main form and points the manager at
 * that form's dock panel before asking it to display the file.
 */
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using Microsoft.CSharp;
using MOHID.Studio.UI.ModuleProperties;
using PT.FrameworkIntegration.UI.Forms;
using Xunit;

namespace StudioUI.Tests
{
    [Collection("StudioUI")]
    public class ModulePropertiesTests
    {
        private readonly StudioUIFixture fixture;

        public ModulePropertiesTests(StudioUIFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ModuleFile_OpensOnceInATextEditorWithItsBlocksFolded()
        {
            string file = Path.Combine(fixture.Folder, "Hydrodynamic_1.dat");
            // Zero-based text rows: row 0 is a key line and rows 1 to 3 are a discharge block,
            // which is the one fold the last assertion expects.
            File.WriteAllText(file, "DT : 60\n<begindischarge>\nNAME : river\n<enddischarge>\n");
            // The editor reads its syntax files beside the entry assembly; the test domain gets one from a program that does nothing.
            if (Assembly.GetEntryAssembly() == null)
            {
                var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(fixture.Folder, "Entry.exe") };
                new CSharpCodeProvider().CompileAssemblyFromSource(options, "class Entry { static void Main() { } }");
                System.AppDomain.CurrentDomain.ExecuteAssembly(options.OutputAssembly);
            }
            using (var main = new GenericMainForm())
            {
                main.Show();
                var manager = ModulePropertiesManager.Instance;
                manager.DockPanel = main.dockPanelMain;
                manager.DisplayModuleProperties(file);
                // The second call for the same path is what the single-form assertion checks: it
                // has to reuse the open editor rather than dock another.
                manager.DisplayModuleProperties(file);
                // Lets queued window messages run so the docked form finishes loading before it is
                // inspected.
                Application.DoEvents();

                var editor = manager.GetByFileName(file);
                Assert.Single(main.dockPanelMain.Contents.OfType<ModulePropertiesForm>());
                Assert.Equal("Hydrodynamic_1.dat", editor.TabText);
                Assert.False(editor.IsPropertyGridEditor);
                // The editor control is a private field of the form, so it is read by reflection,
                // and renaming that field makes this line throw.
                var text = (TextEditorControl)typeof(ModulePropertiesForm).GetField("textEditorControl1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
                Assert.Contains("NAME : river", text.Document.TextContent);
                // Single fails if the strategy folds nothing, or if it also folds the key line
                // outside the block.
                var fold = new RegionFoldingStrategy().GenerateFoldMarkers(text.Document, file, null).Single();
                Assert.Equal(new[] { 1, 3 }, new[] { fold.StartLine, fold.EndLine });
            }
        }
    }
}

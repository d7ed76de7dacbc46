/*
 * Covers a round trip through the workspace manager singleton. A one-layer workspace is created
 * and saved, closed without saving, and loaded back by name into a fresh layer manager. Instance
 * keeps the current workspace between calls, so each step depends on the one before, and the test
 * closes the workspace at the end so later tests start with none open. The second test shows the
 * save-or-discard dialog modally and reads the name it proposes before cancelling.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.Domain;
using MOHID.Studio.Domain;
using MOHID.Studio.UI;
using MOHID.UI.Studio;
using Xunit;

namespace StudioUI.Tests
{
    [Collection("StudioUI")]
    public class WorkspaceTests
    {
        private readonly StudioUIFixture fixture;

        public WorkspaceTests(StudioUIFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void SavedWorkspace_LoadsByNameWithTheLayersOfItsLayerManagerFile()
        {
            string gridFile = Path.Combine(fixture.Folder, "Coast.grd");
            var grid = Grid.BuildConstantGrid(-9, 38, 0, 0.01, 0.01, 10, 10, 1, LayerManager.WGS84_Proj4String);
            grid.FileName = gridFile;
            grid.Save();
            var layerManager = new LayerManager();
            layerManager.AddLayer(LayerFactory.GridLayer(gridFile, StyleFactory.GetDefaultLineStyle()));

            var manager = WorkSpaceManager.Instance;
            // An empty string means success; the same call later returns a message because the
            // name is already taken.
            Assert.Equal("", manager.CreateNewWorkSpace("Coast", layerManager));
            manager.SaveCurrentWorkSpace(layerManager);
            // Saving writes the layer list to a file named after the workspace with
            // _LayerManager.xml appended, in the configured layer manager folder.
            Assert.True(File.Exists(Path.Combine(MOHID.Studio.Configuration.Configuration.CurrentConfiguration.LayerManagerFolder, "Coast_LayerManager.xml")));
            // Closing clears both the current workspace and the layers of the manager passed in.
            manager.CloseWorkSpaceWithoutSaving(layerManager);
            Assert.Null(manager.CurrentWorkSpace);
            Assert.Empty(layerManager.Layers);

            var loaded = new LayerManager();
            // An empty string again signals success.
            Assert.Equal("", manager.LoadWorkSpaceByName("Coast", loaded, new Progress<Tuple<int, string>>(), CancellationToken.None));
            Assert.Equal("Coast", manager.CurrentWorkSpace.Name);
            Assert.Equal(gridFile, loaded.Layers.Single().FileName);

            Assert.NotEmpty(manager.CreateNewWorkSpace("Coast", loaded));
            // An unknown name returns this message rather than throwing.
            Assert.Equal("Workspace does not exits.", manager.LoadWorkSpaceByName("Nowhere", loaded, new Progress<Tuple<int, string>>(), CancellationToken.None));
            manager.CloseWorkSpaceWithoutSaving(loaded);
        }

        [Fact]
        public void SaveOrDiscardDialog_ProposesTheNameOfTheWorkspaceBeingClosed()
        {
            string proposed = null;
            using (var dlg = new DlgSaveOrDischardWorkSpace(true, new WorkSpace("Estuary work")))
                StudioUIFixture.Answer(() => dlg.ShowDialog(), form =>
                {
                    proposed = ((DlgSaveOrDischardWorkSpace)form).WorkSpaceName;
                    StudioUIFixture.Click(form, "Cancel");
                });
            Assert.Equal("Estuary work", proposed);
        }
    }
}

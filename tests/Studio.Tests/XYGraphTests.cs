/*
 * Checks that the real-time graph manager's list of small graphs survives a round trip through
 * XML. The first test saves graphs that refer to a time series stored in the database, then reads
 * the file back with a plain XmlSerializer to see what the XML alone restores. The second goes
 * through the manager's own Load with graphs whose charts cannot be built, and expects both the
 * list and the file on disk to stay as saved.
 */
using System.IO;
using System.Xml.Serialization;
using CalviNor.Shared.Domain;
using CalviNor.XYGraph.Manager;
using CalviNor.XYGraph.UI;
using PT.FrameworkIntegration.DAL;
using Xunit;

namespace Studio.Tests
{
    [Collection("Studio")]
    public class XYGraphTests
    {
        private readonly StudioFixture fixture;

        public XYGraphTests(StudioFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void SavedSmallGraphs_ReadBackWithTheirSeriesFromTheDatabase()
        {
            var measured = new TimeSeries { ModelDomainName = "Estuary" };
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(measured);
            var manager = new UCRealTimeGraphManager();
            manager.SmallGraphs.Add(new RealTimeGraph("level.xml", measured, null) { BackHours = 12 });
            manager.SmallGraphs.Add(new TimeSeriesGraph("flow.xml", measured));
            string file = Path.Combine(fixture.Folder, "SmallGraphs.xml");

            manager.Save(file);

            UCRealTimeGraphManager read;
            using (var stream = File.OpenRead(file))
                read = (UCRealTimeGraphManager)new XmlSerializer(typeof(UCRealTimeGraphManager)).Deserialize(stream);
            var realTime = Assert.IsType<RealTimeGraph>(read.SmallGraphs[0]);
            Assert.Equal(measured.ID, realTime.MeasuredSeries.ID);
            Assert.Equal("Estuary", realTime.MeasuredSeries.ModelDomainName);
            Assert.Null(realTime.ModelledSeries);
            Assert.Equal(12, realTime.BackHours);
            // ToString gives the file name without extension, "level" from "level.xml".
            Assert.Equal("level", realTime.ToString());
            var timeSeries = Assert.IsType<TimeSeriesGraph>(read.SmallGraphs[1]);
            Assert.Null(timeSeries.TimeSeries);
        }

        [Fact]
        public void LoadKeepsTheSavedGraphsWhenTheirChartsCannotBeBuilt()
        {
            var manager = new UCRealTimeGraphManager();
            // No file exists at either path, so no chart can be built from these graphs.
            manager.SmallGraphs.Add(new RealTimeGraph(Path.Combine(fixture.Folder, "removed.xml"), null, null));
            manager.SmallGraphs.Add(new RealTimeGraph(Path.Combine(fixture.Folder, "also removed.xml"), null, null) { BackHours = 6 });
            string file = Path.Combine(fixture.Folder, "KeptSmallGraphs.xml");
            manager.Save(file);
            string saved = File.ReadAllText(file);

            var read = UCRealTimeGraphManager.Load(file);

            Assert.Equal(new[] { "removed", "also removed" }, read.SmallGraphs.ConvertAll(g => g.ToString()));
            // Load must not rewrite the file: its text stays exactly as Save wrote it.
            Assert.Equal(saved, File.ReadAllText(file));
        }
    }
}

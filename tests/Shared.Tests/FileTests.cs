/*
 * Writes the shared file formats to temporary files and reads them back: model time series output,
 * drainage networks, named geometry XML and XYZ points. Temp gives every test, in this class and
 * in the other test classes, a path of its own. Each test compares the object it reads back with
 * the values it wrote, field by field.
 */
using System;
using System.IO;
using System.Linq;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using Xunit;

namespace Shared.Tests
{
    public class FileTests
    {
        internal static string Temp(string extension)
        {
            // The "N" format gives 32 hex digits with no dashes; the extension is appended as
            // given, so it must include its dot.
            return Path.Combine(Path.GetTempPath(), "shared_tests_" + Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void ModelOutputDateColumnsAndTimeUnitsAreRead()
        {
            var file = Temp(".srw");
            // Columns after the six date columns become series named by the header, and rows are 0
            // and 2 hours after the initial date.
            File.WriteAllLines(file, new[] {
                "NAME : out", "SERIE_INITIAL_DATA : 2021 3 4 0 0 0", "TIME_UNITS : HOURS", "",
                "Hours YY MM DD hh mm ss temperature salinity", "<BeginTimeSerie>",
                "0 2021 3 4 0 0 0 12.5 35", "2 2021 3 4 2 0 0 13 35.5", "<EndTimeSerie>" });

            var series = new MOHIDTimeSeriesReader(file, FileAccess.Read).GetTimeSeries();

            // Only the two value columns become series; the hours and date columns do not.
            Assert.Equal(new[] { "temperature", "salinity" }, series.Select(s => s.ParameterName));
            Assert.Equal(new DateTime(2021, 3, 4, 2, 0, 0), series[1].EndInstant);
            Assert.Equal(35.5, series[1].Values[1].Value);
            // The file has no location header, so the series has no location.
            Assert.Null(series[0].Location);
        }

        [Fact]
        public void NetworkFileRoundTrip()
        {
            var network = new Network { FileName = Temp(".dnt"), ProjProjectionString = "+proj=longlat" };
            for (int id = 1; id <= 3; id++)
                network.Nodes.Add(new NetworkNode(network, id, new Coordinate(id * 100, 0)) { DrainedArea = id * 1e6, Manning = 0.03 });
            // Node 1 gets an irregular section of two points, and the test checks that its shape
            // and type survive the file.
            network.Nodes[0].CrossSection.SectionType = CrossSection.CrossSectionTypes.Irregular;
            network.Nodes[0].CrossSection.SectionValues.Add(new Point(0, 2));
            network.Nodes[0].CrossSection.SectionValues.Add(new Point(3, 0));
            network.Reaches.Add(new NetworkReach(network, 1, 1, 2) { StrahlerOrder = 1 });
            network.Reaches.Add(new NetworkReach(network, 2, 2, 3) { StrahlerOrder = 2, Active = false });
            network.Save();

            var read = new Network(network.FileName);

            Assert.True(Network.IsNetworkFile(network.FileName));
            Assert.Equal("+proj=longlat", read.ProjProjectionString);
            Assert.Equal(new[] { 1e6, 2e6, 3e6 }, read.Nodes.Select(n => n.DrainedArea));
            Assert.Equal(new[] { "0 2", "3 0" }, read.GetNodeByID(1).CrossSection.SectionValues.Select(p => p.X + " " + p.Y));
            Assert.Equal(CrossSection.CrossSectionTypes.Irregular, read.GetNodeByID(1).CrossSection.SectionType);
            // Reach 2 leaves node 2 and reach 1 enters it, while node 3 has no reach leaving it.
            Assert.Equal(2, read.GetNodeByID(2).DownStreamReach.ID);
            Assert.Equal(1, read.GetNodeByID(2).UpStreamReaches.Single().ID);
            Assert.Null(read.GetNodeByID(3).DownStreamReach);
            Assert.False(read.Reaches[1].Active);
            // The length is worked out from the coordinates: node 1 at x = 100 to node 2 at x =
            // 200.
            Assert.Equal(100, read.Reaches[0].Length);
            // The point (290, 5) lies nearest node 3 at (300, 0).
            Assert.Equal(3, read.GetNearestNode(new Point(290, 5)).ID);
        }

        [Fact]
        public void NamedGeometryFilesKeepNamesAndShapes()
        {
            var collection = new NamedGeometryCollection { Proj4String = "+proj=utm +zone=29" };
            collection.AddNamedGeometry(new NamedGeometry("a", new Point(1, 2), "ext"));
            collection.AddNamedGeometry(new NamedGeometry("b", new LineString(new[] { new Coordinate(0, 0), new Coordinate(1, 1) })));
            var xml = Temp(".xml");
            collection.SaveAs(xml);
            var read = NamedGeometryCollection.Load(xml);
            Assert.Equal("+proj=utm +zone=29", read.Proj4String);
            // Geometry "b" has no external ID, so its text ends in a bare space.
            Assert.Equal(new[] { "a POINT (1 2) ext", "b LINESTRING (0 0, 1 1) " }, read.NamedGeometries.Select(g => g.Name + " " + g.Geometry.AsText() + " " + g.ExternalID));
            // The path was never created, so the check returns false.
            Assert.False(NamedGeometryCollection.IsGeometryFile(Temp(".xy")));
        }

        [Fact]
        public void XYZPointsFileRoundTrip()
        {
            var file = Temp(".xyz");
            new XYZPoints(new IPoint[] { new Point(1, 2, 3), new Point(4.5, 5, -6) }) { ProjProjectionString = "+proj=longlat" }.SaveAs(file);
            var read = XYZPoints.CreateFromFile(file);
            Assert.Equal("+proj=longlat", read.ProjProjectionString);
            // Decimal and negative coordinates, Z included, come back unchanged.
            Assert.Equal(new[] { "1 2 3", "4.5 5 -6" }, read.Geometries.Cast<IPoint>().Select(p => p.X + " " + p.Y + " " + p.Z));
            Assert.True(XYZPoints.IsXYZPointsFile(file));
        }
    }
}

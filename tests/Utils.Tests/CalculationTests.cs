/*
 * Small checks of the utility library: interpolation over a triangulation of four points,
 * line-mode text diffs and their semantic cleanup, the shared display clock, distance between
 * coordinates, and sorting a binding list by a property. The clock test uses the shared
 * DateTimeManager instance and removes its handler before asserting, so it leaves no subscription
 * behind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CalviNor.Utils;
using CalviNor.Utils.DiffMatchPatch;
using CalviNor.Utils.Triangulator;
using GeoAPI.Geometries;
using Xunit;

namespace Utils.Tests
{
    public class CalculationTests
    {
        [Fact]
        public void TriangulatorInterpolatesOnTheTrianglePlaneAndNotOutside()
        {
            var points = new List<Coordinate> { new Coordinate(0, 0, 0), new Coordinate(10, 0, 10), new Coordinate(0, 10, 20), new Coordinate(10, 10, 30) };
            // The corners of a 10 by 10 square all lie on z = x + 2y; NaN is the value asked for
            // outside the triangles.
            var triangulator = new Triangulator(points, double.NaN);
            Assert.Equal(2, triangulator.Triangles.NumGeometries);
            // Both triangles lie on that plane, so (2.5, 2.5) gives 2.5 + 5 = 7.5 whichever
            // diagonal splits the square.
            Assert.Equal(7.5, triangulator.InterpolatePoint(new Coordinate(2.5, 2.5)), 9);
            Assert.Equal(30, triangulator.InterpolatePoint(new Coordinate(10, 10)), 9);
            // x = 11 lies outside the square, so the outside value comes back.
            Assert.True(double.IsNaN(triangulator.InterpolatePoint(new Coordinate(11, 5))));
        }

        [Fact]
        public void LineDiffFindsChangedLinesAndCleanupAbsorbsShortEqualities()
        {
            var dmp = new diff_match_patch();
            // Lines are compared whole, and the final d has no newline, so it is a separate
            // inserted line.
            List<Diff> diffs = dmp.diff_lineMode("a\nb\nc\n", "a\nx\nc\nd");
            Assert.Equal(new[] { "EQUAL a\n", "DELETE b\n", "INSERT x\n", "EQUAL c\n", "INSERT d" }, diffs.Select(d => d.operation + " " + d.text));

            diffs = dmp.diff_lineMode("a\nb\nc\nd\n", "x\nb\ny\nd\n");
            // The shared line b is shorter than the edits around it, so cleanup folds it into one
            // delete and one insert.
            dmp.diff_cleanupSemantic(diffs);
            Assert.Equal(new[] { "DELETE a\nb\nc\n", "INSERT x\nb\ny\n", "EQUAL d\n" }, diffs.Select(d => d.operation + " " + d.text));
        }

        [Fact]
        public void DisplayTimeFollowsTheClockAndResetNotifies()
        {
            DateTimeManager clock = DateTimeManager.Instance;
            int changes = 0;
            EventHandler<EventArgs> handler = (s, e) => changes++;
            clock.DisplayTimeChanged += handler;
            // Reset must raise DisplayTimeChanged exactly once; the handler is removed straight
            // away so other users of the singleton never see it.
            clock.ResetOffSet();
            clock.DisplayTimeChanged -= handler;

            Assert.Equal(1, changes);
            Assert.InRange((clock.DisplayTime - DateTime.Now).Duration(), TimeSpan.Zero, TimeSpan.FromSeconds(1));
            Assert.Equal(0, clock.PreviousFullMinute.Second);
            Assert.InRange(DateTime.Now - clock.PreviousFullMinute, TimeSpan.Zero, TimeSpan.FromMinutes(1));
            // DefaultDate drops the time part.
            Assert.Equal("2020-03-01", DateTimeManager.FormattedDate(new DateTime(2020, 3, 1, 5, 6, 7), DateTimeManager.DateTimeFormats.DefaultDate));
            Assert.Equal("01-03-2020", DateTimeManager.FormattedDate(new DateTime(2020, 3, 1), DateTimeManager.DateTimeFormats.dd_MM_yyyy));
        }

        [Fact]
        public void GpsDistanceOfOneDegreeOfLongitudeAtTheEquator()
        {
            // 111195 m is one degree of arc on a sphere of radius 6371 km (6371000 × π / 180),
            // compared to the nearest metre.
            Assert.Equal(111195, GPSUtility.CalculateDistanceBetweenGPSCoordinates(0, 0, 1, 0), 0);
        }

        [Fact]
        public void SortableBindingListSortsByTheColumnProperty()
        {
            IBindingList list = new SortableBindingList<string>(new[] { "bb", "a", "ccc" }.ToList());
            // The sort goes through a PropertyDescriptor, here string Length, descending, so the
            // lengths come out as 3, 2, 1.
            list.ApplySort(TypeDescriptor.GetProperties(typeof(string))["Length"], ListSortDirection.Descending);
            Assert.Equal(new[] { "ccc", "bb", "a" }, list.Cast<string>());
        }
    }
}

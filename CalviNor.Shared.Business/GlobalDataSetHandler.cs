/*
 * Turns elevation sources into XYZ text files that start with a PROJ4_STRING header line and wrap
 * the points in <begin_xyz> and <end_xyz> markers. The first method streams a delimited text file
 * and keeps only points inside an envelope. The second negates Z on an in-memory point set and
 * saves it. The third samples each raster layer of a group on a grid of cell centres. Progress
 * goes out as (percent, message) tuples, and each method checks a cancellation token at its own
 * points.
 */
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using DotSpatial.Projections;
using GeoAPI.Geometries;
using NetTopologySuite.Features;
using NetTopologySuite.Utilities;
using SharpMap.Data;
using SharpMap.Layers;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;


namespace CalviNor.Shared.Business
{
    public static class GlobalDataSetHandler
    {
        /// <summary>
        /// Copies the X, Y and Z of every input line whose X and Y lie inside env, inclusive on
        /// both bounds, into xyzFile under a WGS84 header.
        /// </summary>
        public static void ExtractDataFromETOPO_v1(string etopoXYZFile, string xyzFile, IEnvelope env,
            bool invertAxis, IProgress<Tuple<int, string>> progress, CancellationToken cts)
        {

            using (StreamReader reader = new StreamReader(etopoXYZFile))
            {
                using (FileStream fstream = new FileStream(xyzFile, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    using (StreamWriter writer = new StreamWriter(fstream, Encoding.Default))
                    {
                        writer.WriteLine("PROJ4_STRING  : " + KnownCoordinateSystems.Geographic.World.WGS1984.ToProj4String());
                        writer.WriteLine("<begin_xyz>");
                        string line;
                        int index = 0;
                        int indexInside = 0;

                        while (reader.EndOfStream == false)
                        {
                            line = reader.ReadLine();
                            // Fields may be split by spaces, commas or both, and empty entries are
                            // dropped. A line needs at least three fields, but Y and Z are parsed
                            // only after X passes its bounds test.
                            string[] items = line.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                            double Xcoord = EnterData.ConvertToDouble(items[0]);
                            if (Xcoord >= env.MinX && Xcoord <= env.MaxX)
                            {
                                double Ycoord = EnterData.ConvertToDouble(items[1]);
                                if (Ycoord >= env.MinY && Ycoord <= env.MaxY)
                                {
                                    double Zcoord = EnterData.ConvertToDouble(items[2]);
                                    // Negation flips the sign, so a Z of 120 is written as -120.
                                    if (invertAxis)
                                        Zcoord *= -1;
                                    writer.WriteLine(Xcoord.ToString() + " " + Ycoord.ToString() + " " + Zcoord.ToString());
                                    indexInside++;
                                }
                            }
                            index++;
                            // Cancellation and progress are handled once every 1000 lines, so a
                            // cancel can take up to 1000 more lines to be noticed.
                            if (index == 1000)
                            {
                                if (cts.IsCancellationRequested)
                                {
                                    // On cancel the output still gets its end marker. It is
                                    // deleted if no point fell inside the envelope.
                                    writer.WriteLine("<end_xyz>");
                                    writer.Close();
                                    writer.Dispose();
                                    fstream.Close();
                                    fstream.Dispose();
                                    reader.Close();
                                    reader.Dispose();
                                    if (indexInside == 0)
                                        File.Delete(xyzFile);
                                    return;
                                }
                                // The percent comes from the raw stream position, which is ahead
                                // of the parsed lines because of the reader's buffering. For
                                // example, position 5,000,000 of 20,000,000 reports 25.
                                progress.Report(new Tuple<int, string>(Convert.ToInt32((double)reader.BaseStream.Position / reader.BaseStream.Length * 100), "Reading..."));
                                index = 0;
                            }
                        }
                        writer.WriteLine("<end_xyz>");
                        writer.Close();
                        writer.Dispose();
                        fstream.Close();
                        fstream.Dispose();
                        reader.Close();
                        reader.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Optionally negates Z on every point in place, then writes the set to xyzFile with
        /// SaveAs.
        /// </summary>
        public static void ExtractDataFromHGT(XYZPoints points, string xyzFile, GeoAPI.Geometries.IEnvelope env,
            bool invertAxis, IProgress<Tuple<int, string>> progress, CancellationToken cts)
        {
            // Cancellation is checked only here, before any work starts.
            if (cts.IsCancellationRequested)
                return;

            if (invertAxis)
            {
                progress.Report(new Tuple<int, string>(60, "Inverting Axis"));
                foreach (IGeometry item in points.Geometries)
                {
                    // Each geometry is cast to IPoint, so any other geometry type throws.
                    IPoint pt = (IPoint)item;
                    pt.Z = pt.Z * -1;
                }
            }
            progress.Report(new Tuple<int, string>(80, "Saving file"));
            points.SaveAs(xyzFile);
        }

        /// <summary>
        /// Returns an empty string on success, "Canceled" on cancellation, and the exception text
        /// on failure.
        /// </summary>
        public static string ExtractDataFromRasterGroup(LayerGroup rasterGroup, string xyzFile, double minValue, 
            GeoAPI.Geometries.Envelope envelope, IProgress<Tuple<int, string>> progress, CancellationToken cts)
        {
            string result = string.Empty;
            progress.Report(new Tuple<int, string>(0, "Starting..."));
            StreamWriter sw = File.CreateText(xyzFile);
            sw.AutoFlush = false;
            sw.WriteLine("PROJ4_STRING : " + rasterGroup.Proj4Projection);
            sw.WriteLine("<begin_xyz>");
            try
            {
                foreach (GdalRasterLayerCachingProxy rasterLayer in rasterGroup.Layers)
                {
                    // Half the GSD puts each sample at a cell centre. With GSD 10, minx 0 and maxx
                    // 50, x takes the values 5, 15, 25, 35 and 45.
                    double cellSize = rasterLayer.GSD / 2;
                    double minx, maxx, miny, maxy;
                    // Casting to object tests the reference for null directly, without any ==
                    // overload on Envelope.
                    if ((object)envelope == null)
                    {
                        minx = rasterLayer.Envelope.MinX;
                        maxx = rasterLayer.Envelope.MaxX;
                        miny = rasterLayer.Envelope.MinY;
                        maxy = rasterLayer.Envelope.MaxY;
                    }
                    else
                    {
                        // Clips the layer extent to the requested envelope. If the two don't
                        // overlap, min exceeds max and the loops below do not run.
                        minx = Math.Max(rasterLayer.Envelope.MinX, envelope.MinX);
                        maxx = Math.Min(rasterLayer.Envelope.MaxX, envelope.MaxX);
                        miny = Math.Max(rasterLayer.Envelope.MinY, envelope.MinY);
                        maxy = Math.Min(rasterLayer.Envelope.MaxY, envelope.MaxY);
                    }
                    for (double x = minx + cellSize; x <= maxx - cellSize; x += rasterLayer.GSD)
                    {
                        for (double y = miny + cellSize; y <= maxy - cellSize; y += rasterLayer.GSD)
                        {
                            FeatureDataSet ds = new FeatureDataSet();
                            NetTopologySuite.Geometries.Point pt = new NetTopologySuite.Geometries.Point(x, y);
                            rasterLayer.InnerLayer.ExecuteIntersectionQuery(pt, ds);
                            if (ds.Tables.Count > 0)
                            {
                                // The third column of the first row of the first result table is
                                // taken as the elevation.
                                double value = Convert.ToDouble(ds.Tables[0].Rows[0].ItemArray[2]);
                                // Values below minValue are left out, so those grid nodes are
                                // missing from the file.
                                if (value >= minValue)
                                {
                                    sw.WriteLine(x.ToString() + " " + y.ToString() + " " + value.ToString());
                                }
                            }
                        }
                        // Reports how far x has moved across the sampled span. With x running from
                        // 5 to 45, x = 25 gives 50.
                        progress.Report(new Tuple<int, string>(Convert.ToInt32((x - (minx + cellSize)) / ((maxx - cellSize) - (minx + cellSize)) * 100), "Processing data"));
                        // Cancellation is checked once per completed column of y samples, across
                        // all layers in turn.
                        if (cts.IsCancellationRequested)
                        {
                            result = "Canceled";
                            sw.WriteLine("<end_xyz>");
                            sw.Close();
                            sw.Dispose();
                            return result;
                        }
                    }
                }
                sw.WriteLine("<end_xyz>");
                sw.Close();
                sw.Dispose();
            }
            catch (Exception ex)
            {
                // On an exception the writer is closed and the file stays partial without an
                // end marker.
                sw.Dispose();
                return ex.ToString();
            }

            return string.Empty;
        }
    }
}

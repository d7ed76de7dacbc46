/*
 * Reads an ODIM HDF5 radar volume from memory using PureHDF. The constructor opens the file and
 * takes the site name, position and wavelength from the root groups. It turns each SCAN dataset
 * into a Scan whose moments are scaled ray by ray, and skips all other datasets. GetSensorName
 * opens the stream separately and builds a label from the RAD source entry and the band worked out
 * from the wavelength. Both methods rewind the stream before opening it and dispose the file after
 * reading.
 */
using Cudafy.Translator;
using PureHDF;
using PureHDF.VOL.Native;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GURU2.Data
{
    /// <summary>
    /// Opens an ODIM HDF5 volume held in memory. It reads the root what/how/where attribute names,
    /// the product name of each datasetN group, the radar's place and wavelength, and its scans.
    /// </summary>
    public class ODIM
    {
        /// <summary>
        /// One polar scan (a datasetN of product SCAN): its geometry, times, and each moment
        /// scaled to physical values, by ray. Gates without a value (nodata, undetect) are
        /// negative infinity.
        /// </summary>
        public class Scan
        {
            /// <summary>
            /// RangeStart holds rstart times 1000; RangeScale is kept as read.
            /// </summary>
            public double Elevation, RangeStart, RangeScale;
            public int Rays, Bins, FirstRay;
            public DateTime StartTime, EndTime;
            public List<string> Quantities = new List<string>();
            /// <summary>
            /// Runs parallel to Quantities: entry k holds the [ray][bin] values for quantity k.
            /// </summary>
            public List<float[][]> Data = new List<float[][]>();

            /// <summary>Rays are collected from FirstRay (a1gate) on, evenly over the scan's time.</summary>
            public DateTime RayTime(int ray)
            {
                // The offset from FirstRay wraps around the scan. For example, with Rays = 360 and
                // FirstRay = 10, ray 10 maps to StartTime and ray 9 maps to 359/360 of the way to
                // EndTime. Ticks are multiplied before dividing so the fraction is not rounded
                // away.
                return StartTime.AddTicks((EndTime - StartTime).Ticks * ((ray - FirstRay + Rays) % Rays) / Rays);
            }
        }

        public string RadarName;
        public double Latitude, Longitude, Height, Wavelength;
        public List<Scan> Scans = new List<Scan>();

        public ODIM(MemoryStream m)
        {
            m.Position = 0;
            NativeFile file = H5File.Open(m, true, null);
            // find root level variables of primary radar scan profiles
            List<IH5Object> FirstObjects = file.Children().ToList();
            List<string> FirstObjectsNames = FirstObjects.Select(x => x.Name).ToList();
            IH5Group What = file.Group("what");
            List<string> WhatContents = What.Attributes().Select(x => x.Name).ToList();
            IH5Group How = file.Group("how");
            List<string> HowContents = How.Attributes().Select(x => x.Name).ToList();
            IH5Group Where = file.Group("where");
            List<string> WhereContents = Where.Attributes().Select(x => x.Name).ToList();
            // Datasets are opened by number, dataset1 to datasetN, where N is the number of root
            // children whose names start with "dataset".
            int DatasetCount = FirstObjectsNames.Where(x => x.StartsWith("dataset")).Count();
            List<IH5Group> DataSets = new List<IH5Group>();
            for (int i = 1; i <= DatasetCount; i++)
                DataSets.Add(file.Group("dataset" + i));
            List<string> DataSetProducts = new List<string>();
            for (int i = 0; i < DataSets.Count; i++)
            {
                IH5Group What2 = DataSets[i].Group("what");
                List<string> What2Contents = What2.Attributes().Select(x => x.Name).ToList();
                DataSetProducts.Add((What2.Attribute("product")).Read<string>());
            }

            // source holds comma-separated key:value pairs, and the value after RAD is kept; for
            // example "NOD:abc,RAD:XY" gives "XY". First throws when there is no RAD entry.
            RadarName = What.Attribute("source").Read<string>().Split(',').Select(x => x.Split(':')).First(x => x[0] == "RAD")[1];
            Latitude = Where.Attribute("lat").Read<double>();
            Longitude = Where.Attribute("lon").Read<double>();
            Height = Where.Attribute("height").Read<double>();
            Wavelength = How.Attribute("wavelength").Read<double>();
            for (int i = 0; i < DataSets.Count; i++)
            {
                if (DataSetProducts[i] != "SCAN") continue;
                IH5Group What2 = DataSets[i].Group("what"), Where2 = DataSets[i].Group("where");
                Scan scan = new Scan();
                scan.Elevation = Where2.Attribute("elangle").Read<double>();
                scan.Rays = Where2.Attribute("nrays").Read<int>();
                scan.Bins = Where2.Attribute("nbins").Read<int>();
                // ODIM gives rstart in kilometres and rscale in metres, so multiplying by 1000
                // puts both in metres.
                scan.RangeStart = Where2.Attribute("rstart").Read<double>() * 1000;
                scan.RangeScale = Where2.Attribute("rscale").Read<double>();
                scan.FirstRay = Where2.Attribute("a1gate").Read<int>();
                // The date and time strings are joined into 14 digits and parsed as one timestamp.
                scan.StartTime = DateTime.ParseExact(What2.Attribute("startdate").Read<string>() + What2.Attribute("starttime").Read<string>(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                scan.EndTime = DateTime.ParseExact(What2.Attribute("enddate").Read<string>() + What2.Attribute("endtime").Read<string>(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                // Each child named data1, data2 and so on holds one moment with its own scaling.
                foreach (string name in DataSets[i].Children().Select(x => x.Name).Where(x => x.StartsWith("data")))
                {
                    IH5Group Moment = DataSets[i].Group(name), What3 = Moment.Group("what");
                    double gain = What3.Attribute("gain").Read<double>(), offset = What3.Attribute("offset").Read<double>();
                    double nodata = What3.Attribute("nodata").Read<double>(), undetect = What3.Attribute("undetect").Read<double>();
                    // The dataset is read as one flat array in ray-major order, so gate b of ray r
                    // is at r*Bins + b.
                    float[] raw = Moment.Dataset("data").Read<float[]>();
                    float[][] rays = new float[scan.Rays][];
                    for (int r = 0; r < scan.Rays; r++)
                    {
                        rays[r] = new float[scan.Bins];
                        for (int b = 0; b < scan.Bins; b++)
                        {
                            float v = raw[r * scan.Bins + b];
                            // The nodata and undetect markers are compared against the raw value
                            // before scaling. Other values become v*gain + offset; for example,
                            // raw 100 with gain 0.5 and offset -32 gives 18.
                            rays[r][b] = (v == nodata || v == undetect) ? float.NegativeInfinity : (float)(v * gain + offset);
                        }
                    }
                    scan.Quantities.Add(What3.Attribute("quantity").Read<string>());
                    scan.Data.Add(rays);
                }
                Scans.Add(scan);
            }
            file.Dispose();

        }

        public static string GetSensorName(MemoryStream m)
        {

            m.Position = 0;
            NativeFile file = H5File.Open(m, true, null);
            // find root level variables of primary radar scan profiles
            List<IH5Object> FirstObjects = file.Children().ToList();
            List<string> FirstObjectsNames = FirstObjects.Select(x => x.Name).ToList();
            IH5Group What = file.Group("what");
            IH5Attribute src = What.Attribute("source");
            string src_string = src.Read<string>();
            string[] split1 = src_string.Split(',');
            Dictionary<string, string> source = new Dictionary<string, string>();
            for (int i = 0; i < split1.Length; i++)
            {
                string[] split2 = split1[i].Split(':');
                // Each pair must contain ':' and each key must be unique; otherwise the index
                // after Split or Dictionary.Add throws.
                source.Add(split2[0], split2[1]);
            }
             
            IH5Group How = file.Group("how");
            List<string> HowContents = How.Attributes().Select(x => x.Name).ToList();
            double SensorWL = (How.Attribute("wavelength").Read<double>());
            // The wavelength in centimetres is converted to metres, and 3e8 divided by that gives
            // the frequency in hertz. For example, 5.3 cm gives about 5.66e9.
            string SensorBand = GURU2.Data.Radar.GetBand(300000000.0 / (SensorWL / 100.0));
            file.Dispose();
            return source["RAD"] + " (" + SensorBand + ")";
        }

    }
}

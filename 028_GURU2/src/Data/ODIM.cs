using Cudafy.Translator;
using PureHDF;
using PureHDF.VOL.Native;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GURU2.Data
{
    /// <summary>
    /// Opens an ODIM HDF5 volume held in memory. It reads the root what/how/where attribute names
    /// and the product name of each datasetN group.
    /// </summary>
    public class ODIM
    {
        public ODIM(MemoryStream m)
        {
            m.Position = 0;
            // Rewinds first, because the stream may already have been read.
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
            int DatasetCount = FirstObjectsNames.Where(x => x.StartsWith("dataset")).Count();
            List<IH5Group> DataSets = new List<IH5Group>();
            // Assumes the dataset groups are numbered 1..N consecutively, where N counts the root
            // names starting with "dataset".
            for (int i = 1; i <= DatasetCount; i++)
                DataSets.Add(file.Group("dataset" + i));
            List<string> DataSetProducts = new List<string>();
            for (int i = 0; i < DataSets.Count; i++)
            {
                IH5Group What2 = DataSets[i].Group("what");
                List<string> What2Contents = What2.Attributes().Select(x => x.Name).ToList();
                DataSetProducts.Add((What2.Attribute("product")).Read<string>());
            }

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
            // The source attribute is comma-separated key:value pairs. A duplicate key throws on
            // Add, a pair without ':' throws on split2[1], and a missing RAD key throws at the
            // return.
            string[] split1 = src_string.Split(',');
            Dictionary<string, string> source = new Dictionary<string, string>();
            for (int i = 0; i < split1.Length; i++)
            {
                string[] split2 = split1[i].Split(':');
                source.Add(split2[0], split2[1]);
            }
             
            IH5Group How = file.Group("how");
            List<string> HowContents = How.Attributes().Select(x => x.Name).ToList();
            double SensorWL = (How.Attribute("wavelength").Read<double>());
            // The wavelength is in cm; it is converted to metres, then the frequency is taken as
            // 3e8/λ. For example, 5.3 cm gives about 5.66e9 Hz.
            string SensorBand = GURU2.Data.Radar.GetBand(300000000.0 / (SensorWL / 100.0));
            file.Dispose();
            return source["RAD"] + " (" + SensorBand + ")";
        }

    }
}

/*
 * Reads city placemarks from a CSV file, indexes each as a point in an R-tree, and builds label
 * geometry for all of them. PlacemarkSet derives three population cut-offs from the sorted entries
 * and asks each PlacemarkEntry for a font size against them. Parallel coordinate, size and name
 * lists, all in ascending population order, then go to the renderer's label factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.FileIO;
using GURU2.Rendering;
using System.Windows;
using GURU2.GIS.RTree;


namespace GURU2.GIS
{
    /// <summary>
    /// Database entry for a city
    /// </summary>
    public class PlacemarkEntry
    {
        public int ID;
        public String Name;
        public float Latitude;
        public float Longitude;
        public int Population;
        public float FontSize;

        /// <summary>Creates an entry from a name, coordinates and population</summary>
        public PlacemarkEntry(String name, float lat, float lon, int pop)
        {
            Name = name;
            Latitude = lat;
            Longitude = lon;
            Population = pop;
        }

        /// <summary>
        /// Thresholds must be in descending order: the first one the population exceeds sets the
        /// tier, and each earlier threshold adds 0.15 of the base size. With three thresholds and
        /// base 12, a population above the first gives 12 × 1.45 = 17.4, above only the second
        /// 15.6, above only the third 13.8, otherwise 12.
        /// </summary>
        public float GetFontSize(int[] Thresholds, float base_size = 12.0f)
        {
            for (int i = 0; i < Thresholds.Length; i++)
            {
                if (Population > Thresholds[i])
                {
                    return base_size * (1.0f + (Thresholds.Length - i) * 0.15f);
                }
            }
            return base_size;
        }
    }

    public class PlacemarkSet
    {
        public List<PlacemarkEntry> Entries = new List<PlacemarkEntry>();
        public RTree<PlacemarkEntry> SpatialIndex = new RTree<PlacemarkEntry>();
        public PlaceLabelGeometry LabelGeometry;

        public PlacemarkSet(string file, bool merz = false)
        {
            using (TextFieldParser tfp = new TextFieldParser(file))
            {
                tfp.TextFieldType = FieldType.Delimited;
                tfp.SetDelimiters(",");
                tfp.HasFieldsEnclosedInQuotes = true;
                // Reads and discards the header row.
                tfp.ReadFields();
                while (!tfp.EndOfData)
                {
                    // Column 0 is taken as the name and columns 8, 9 and 10 as latitude, longitude
                    // and population; population is parsed as a float and truncated.
                    string[] fields = tfp.ReadFields().Select(x => x.Replace("\"", "")).ToArray();
                    PlacemarkEntry NewPlacemark = new PlacemarkEntry(
                        name: fields[0],
                        lat: Convert.ToSingle(fields[8], System.Globalization.CultureInfo.InvariantCulture),
                        lon: Convert.ToSingle(fields[9], System.Globalization.CultureInfo.InvariantCulture),
                        pop: (int)Convert.ToSingle(fields[10], System.Globalization.CultureInfo.InvariantCulture)
                    ); 
                    Entries.Add(NewPlacemark);
                    SpatialIndex.Add(new Rectangle(NewPlacemark.Longitude, NewPlacemark.Latitude, NewPlacemark.Longitude, NewPlacemark.Latitude, 0f, 0f), NewPlacemark);
                }
            }
            // Sorting descending makes the entries at 0.1%, 1% and 5% of the count descending
            // cut-offs, as GetFontSize needs; with 5000 entries these are indices 5, 50 and 250.
            // An empty file makes the first lookup fail.
            Entries = Entries.OrderByDescending(x => x.Population).ToList();
            int[] fthresh = new List<int>()
            {
                Entries[(int)(Entries.Count * 0.001)].Population,
                Entries[(int)(Entries.Count * 0.01)].Population,
                Entries[(int)(Entries.Count * 0.05)].Population
            }.ToArray();


            Entries = Entries.OrderBy(x => x.Population).ToList();
            // IDs follow ascending population, so ID 0 is the least populous place and each ID
            // equals the entry's position in the lists built below.
            for (int i = 0; i < Entries.Count; i++) Entries[i].ID = i;

            List<double[]> LonLats = Entries.Select(x => new double[2]{ x.Longitude, x.Latitude}).ToList();
            List<float> FontSizes = Entries.Select(x => x.GetFontSize(fthresh, Renderer.BasePlaceLabelFontSize)).ToList();
            List<String> LabelNames = Entries.Select(x => x.Name).ToList();
            // With merz set, every 'a' and 'A' in the label text becomes 'e' and 'E'; the entries'
            // own names stay unchanged.
            if (merz) LabelNames = Entries.Select(x => x.Name.Replace('a', 'e').Replace('A', 'E')).ToList();

            LabelGeometry = Renderer.OpenSans.labelFactory.GenerateDottedPlaceLabelVBO(LonLats, FontSizes, LabelNames);
        }
    }
}

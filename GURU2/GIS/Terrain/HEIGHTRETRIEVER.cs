/*
 * Returns the elevation at a latitude and longitude from a table of loaded GridFloat tiles, with
 * one slot per whole-degree cell. Initialize must run first: it builds the table and loads one
 * .flt file from each subfolder of DataStore. GetValue then finds the slot through GetFile and
 * returns 0 when the point is out of range, has no tile or has no data.
 */
using System;
using System.IO;
using System.Linq;

namespace GURU2.GIS.Terrain
{
    public class HeightRetriever
    {
        public static int MaxLatitude = 50;
        public static int MinLatitude = 10;
        public static int MaxLongitude = -65;
        public static int MinLongitude = -129;
        public static string DataStore = "D:\\Data\\Terrain\\Elevation";

        static GridFloat[][] Grids;

        public static void Initialize()
        {
            // The default bounds give 65 longitude slots by 41 latitude slots; a missing DataStore
            // leaves every slot null.
            int width = MaxLongitude - MinLongitude + 1;
            int height = MaxLatitude - MinLatitude + 1;
            Grids = new GridFloat[width][];
            for (int i = 0; i < width; i++)
                Grids[i] = new GridFloat[height];

            if (!Directory.Exists(DataStore)) return;

            String[] folders = Directory.GetDirectories(DataStore);
            foreach(string folder in folders)
            {
                // Takes the first .flt file in each folder, which must contain one; a point half a
                // degree inside the tile's upper-left corner chooses its slot.
                string lastFolder = Directory.GetFiles(folder).Where(x => x.EndsWith(".flt")).ToArray()[0];
                GridFloat g = new GridFloat(lastFolder);
                int[] key = GetFile(g.yulcorner - 0.5, g.xllcorner + 0.5);
                if (key == null) continue;
                Grids[key[0]][key[1]] = g;
            }
        }

        public static int[] GetFile(double Latitude, double Longitude)
        {
            if (Latitude > MaxLatitude || Latitude < MinLatitude) return null;
            else if (Longitude > MaxLongitude || Longitude < MinLongitude) return null;
            else
            {
                // Casting truncates toward zero: (35.7, -100.3) gives 35 and -100, so slot
                // [29][25], longitude first.
                int uLat = (int)Latitude;
                int uLon = (int)Longitude;
                int lLat = uLat - MinLatitude;
                int lLon = uLon - MinLongitude;
                return new int[] { lLon, lLat };
            }
        }

        public static float GetValue(double Latitude, double Longitude)
        {
            int[] file = GetFile(Latitude, Longitude);
            if (file == null) return 0;
            GridFloat g = Grids[file[0]][file[1]];
            if (g == null) return 0;
            else
            {
                float height = g.getValue(Latitude, Longitude);
                if (float.IsNegativeInfinity(height))
                    return 0;
                else
                    return height;
            }
        }
    }
}

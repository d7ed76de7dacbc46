/*

  USGS DATA HEADERS
  
        ncols           3601
        nrows           1201
        xllcorner       -180
        yllcorner       -40
        cellsize        0.000833333
        NODATA_value    -32768
        byteorder       LSBFIRST

*/


using System;
using System.Globalization;
using GURU.Core.IO;
using System.IO;

namespace GURU2.GIS.Terrain
{
    /// <summary>
    /// Reads elevation samples stored as 4-byte floats row by row, with row 0 at the upper edge.
    /// The constructor parses the header before opening the data, because every lookup needs width,
    /// cellsize and the corners.
    /// </summary>
    public class GridFloat
    {
        public String filename = "";

        // HEADER FIELDS
        public int width = -1;
        public int height = -1;
        public double xllcorner = -999999.9;
        public double yllcorner = -999999.9;
        public double cellsize = -999999.9;
        public int NODATA_value = -999999;
        public int byteorder = -1;
        public double yulcorner = -999999.9;
        public float minVal = 999999.9f;
        public float maxVal = -999999.9f;
        public float range = 0;

        private float[] buffer;
        private VariableBinaryReader br;

        public GridFloat(string file)
        {
            // filename must be set before LoadHeader, which derives the header path from it.
            filename = file;
            LoadHeader();
            br = new VariableBinaryReader(new FileStream(file, FileMode.Open));
        }

        // Parses header file
        public void LoadHeader()
        {
            // The header path replaces every occurrence of flt in the file name with hdr.
            StreamReader s = new StreamReader(filename.Replace("flt", "hdr"));
            String[] lines = s.ReadToEnd().Replace("\r", "").Split(new char[] {'\n'}, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < lines.Length; i++)
            {
                // Tabs become spaces so both separators split the same way; lines whose first
                // token matches no key are ignored.
                while (lines[i].IndexOf("\t") != -1)
                    lines[i] = lines[i].Replace("\t", " ");

                string[] tokens = lines[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens[0].Equals("ncols")) width = Convert.ToInt32(tokens[1]);
                if (tokens[0].Equals("nrows")) height = Convert.ToInt32(tokens[1]);
                if (tokens[0].Equals("xllcorner")) xllcorner = Convert.ToDouble(tokens[1], CultureInfo.InvariantCulture);
                if (tokens[0].Equals("yllcorner")) yllcorner = Convert.ToDouble(tokens[1], CultureInfo.InvariantCulture);
                if (tokens[0].Equals("cellsize")) cellsize = Convert.ToDouble(tokens[1], CultureInfo.InvariantCulture);
                if (tokens[0].Equals("NODATA_value")) NODATA_value = Convert.ToInt32(tokens[1]);
                if (tokens[0].Equals("byteorder"))
                {
                    // Any other byteorder text leaves byteorder at -1.
                    if (tokens[1].Equals("LSBFIRST")) byteorder = 0;
                    else if (tokens[1].Equals("MSBFIRST")) byteorder = 1;
                }
            }

            // Upper edge of the grid, e.g. yllcorner 35 plus 1000 rows of 0.001 gives 36.
            yulcorner = yllcorner + (height*cellsize);
        }

        // x,y coordinates
        public float getValue(int x, int y)
        {
            // Offset is (row × width + column) × 4 bytes; no bounds or NODATA check is made here.
            br.BaseStream.Position = ((long)y * width + x) * 4;
            return br.ReadSingle();
        }

        // Returns elevation at specified latlon
        public float getValue(double latitude, double longitude)
        {
            // Rows count down from the upper edge and columns right from the left edge, truncated.
            // With yulcorner 36, xllcorner -101 and cellsize 0.001, the point (35.9995, -100.9985)
            // gives row 0, column 1.
            int y = (int)((yulcorner - latitude) / cellsize);
            int x = (int)((longitude - xllcorner) / cellsize);

            // Points outside the grid and NODATA cells both return negative infinity.
            if (y < 0 || y >= height) return float.NegativeInfinity;
            else if (x < 0 || x >= width) return float.NegativeInfinity;
            else
            {
                long offset = ((y * width) * 4) + (x * 4);
                br.BaseStream.Position = offset;
                float height = br.ReadSingle();
                if (height == NODATA_value)
                    return float.NegativeInfinity;
                else
                    return height;
            }
        }

        // Computes subgrid. y,x index. 0,0 is upper left of array.
        public float[][] getSubgrid(double lat1, double lon1, double lat2, double lon2)
        {
            // lat2 and lon1 give the upper-left corner, so lat2 > lat1 and lon2 > lon1 are
            // expected; a 0.5-degree span at cellsize 0.01 yields 50 cells.
            int ystart = (int)((yulcorner - lat2) / cellsize);
            int xstart = (int)((lon1 - xllcorner) / cellsize);
            int w = (int)((lon2 - lon1) / cellsize);
            int h = (int)((lat2 - lat1) / cellsize);


            float[][] data = CreateJaggedArray<float[][]>(h, w);

            for (int x = 0; x < w; x++)
            {
                for (int y = 0; y < h; y++)
                    data[y][x] = getValue(x + xstart, y + ystart);
            }

            return data;
        }

        /// <summary>
        /// Creates a jagged array.
        /// </summary>
        /// <typeparam name="T">Type of the array to create. Must be an array.</typeparam>
        /// <param name="lengths">The length of each dimension of the array.</param>
        /// <returns>A multi-dimensional jagged array.</returns>
        /// <remarks>This method calls itself recursively to instantiate each dimension of the array.</remarks>
        public static T CreateJaggedArray<T>(params int[] lengths)
        {
            // For float[][] the element type passed down is float[], giving h rows, each created
            // as a float[w].
            return (T)InitializeJaggedArray(typeof(T).GetElementType(), 0, lengths);
        }

        public static object InitializeJaggedArray(Type type, int index, int[] lengths)
        {
            // Recursion stops once the element type is not an array; lengths needs one entry per
            // array level.
            Array array = Array.CreateInstance(type, lengths[index]);
            Type elementType = type.GetElementType();

            if (elementType != null)
            {
                for (int i = 0; i < lengths[index]; i++)
                {
                    array.SetValue(
                        InitializeJaggedArray(elementType, index + 1, lengths), i);
                }
            }
            return array;
        }
    }
}

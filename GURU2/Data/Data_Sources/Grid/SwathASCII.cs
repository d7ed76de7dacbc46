/*
 * Parses a text grid in which leading two-word lines set header fields, matched
 * case-insensitively, and the first line with more than two words begins the rows. fromText reads
 * the header and then nY rows into Data, checking the sizes. fromText_nodata runs only the header
 * pass and leaves Data null. Both split lines and words the same way, so a header line counts only
 * if it comes before the first data line.
 */
using System;

namespace GURU2.Data.Data_Sources.Grid
{
    public class SwathASCII {
        /// <summary>
        /// Negative infinity, -1 and the string defaults mark fields that no header line set. Only
        /// nX and nY are checked for that, and only by fromText.
        /// </summary>
        public UInt32 UnixTime = 0;
        public Double OriginLatitude = Double.NegativeInfinity;
        public Double OriginLongitude = Double.NegativeInfinity;
        public float OriginAltitude = Single.NegativeInfinity;
        public float X0 = Single.NegativeInfinity;
        public float Y0 = Single.NegativeInfinity;
        public int nX = -1;
        public int nY = -1;
        public float dX = Single.NegativeInfinity;
        public float dY = Single.NegativeInfinity;
        public string Sensor = "unknown";
        public string Product = "none";
        public string Unit = "unitless";
        /// <summary>
        /// Indexed [x, y] with nX columns and nY rows. The first text row lands at the highest y
        /// index.
        /// </summary>
        public float[,] Data = null;

        /// <summary>
        /// Protected, so outside code gets instances only through the two parsers or a subclass.
        /// </summary>
        protected SwathASCII() { }

        public static SwathASCII fromText(string inText) {
            SwathASCII ret = new SwathASCII();
            // Carriage returns are stripped and empty lines dropped, so CRLF and LF text split
            // alike and blank lines never count as data rows.
            string[] lines = inText.Replace("\r", "").Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[][] words = new string[lines.Length][];

            for (int i = 0; i < lines.Length; i++) {
                // Runs of spaces collapse into one separator. Tabs are not separators, so a
                // tab-separated line stays a single word.
                words[i] = lines[i].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            }

            int firstDataLine = -1;

            for (int i = 0; i < words.Length; i++) {
                // A line with more than two words ends the header. With nX of 1 or 2, a data row
                // has at most two words and is read as a header line, so firstDataLine stays -1
                // and the check below throws when nY is positive.
                if (words[i].Length > 2) {
                    //we found the first line of data
                    firstDataLine = i;
                    break;
                } else if (words[i].Length == 2) {
                    // Unknown keys are ignored, and a repeated key overwrites the earlier value.
                    // Lines of one word match no branch and are passed over.
                    switch (words[i][0].ToLower()) {
                        case "ut":
                            ret.UnixTime = Convert.ToUInt32(words[i][1]);
                            break;
                        case "xg":
                            ret.OriginLongitude = Convert.ToDouble(words[i][1], System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "yg":
                            ret.OriginLatitude = Convert.ToDouble(words[i][1], System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "zg":
                            ret.OriginAltitude = Convert.ToSingle(words[i][1], System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "x0":
                            // Parsed as an integer and widened to float, so text such as 1.5
                            // throws FormatException here, as it does for y0, dx and dy.
                            ret.X0 = Convert.ToInt32(words[i][1]);
                            break;
                        case "y0":
                            ret.Y0 = Convert.ToInt32(words[i][1]);
                            break;
                        case "nx":
                            ret.nX = Convert.ToInt32(words[i][1]);
                            break;
                        case "ny":
                            ret.nY = Convert.ToInt32(words[i][1]);
                            break;
                        case "dx":
                            ret.dX = Convert.ToInt32(words[i][1]);
                            break;
                        case "dy":
                            ret.dY = Convert.ToInt32(words[i][1]);
                            break;
                        case "sn":
                            ret.Sensor = words[i][1];
                            break;
                        case "pr":
                            ret.Product = words[i][1];
                            break;
                        case "un":
                            ret.Unit = words[i][1];
                            break;
                    }
                    continue;
                } else if (words[i].Length == 0) {
                    continue;
                }
            }

            // The size is the only required header; every other field may keep its default.
            if (ret.nX == -1 || ret.nY == -1) throw new Exception("Swath size not defined!");
            // With nY of 0, no data line is needed and Data becomes an nX by 0 array that the loop
            // below never touches.
            if (ret.nY > 0) {
                // Every line after the first data line is counted, so text beyond the nY rows is
                // accepted and ignored.
                if (firstDataLine < 0 || ret.nY > words.Length - firstDataLine) throw new Exception("Swath does not contain enough data lines!");
                if (words[firstDataLine].Length != ret.nX) throw new Exception("Data line does not contain enough elements!");
            }
            ret.Data = new float[ret.nX, ret.nY];

            for (int i = firstDataLine; i < firstDataLine + ret.nY; i++) {
                if (words[i].Length != ret.nX) throw new Exception("Data line does not contain enough elements!");
                // Rows are flipped vertically. With nY = 3, text row 0 goes to y = 2 and text row
                // 2 to y = 0, while word j keeps column j.
                for (int j = 0; j < ret.nX; j++)
                    ret.Data[j, ret.nY - 1 - (i - firstDataLine)] = Convert.ToSingle(words[i][j], System.Globalization.CultureInfo.InvariantCulture);
            }

            return ret;
        }

        /// <summary>
        /// Header pass only: it neither requires nX and nY nor throws on a short or missing data
        /// block, and Data stays null.
        /// </summary>
        public static SwathASCII fromText_nodata(string inText) {
            SwathASCII ret = new SwathASCII();
            string[] lines = inText.Replace("\r", "").Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[][] words = new string[lines.Length][];

            for (int i = 0; i < lines.Length; i++) {
                words[i] = lines[i].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            }

            for (int i = 0; i < words.Length; i++) {
                if (words[i].Length > 2) {
                    //we found the first line of data
                    break;
                } else if (words[i].Length == 2) {
                    switch (words[i][0].ToLower()) {
                        case "ut":
                            ret.UnixTime = Convert.ToUInt32(words[i][1]);
                            break;
                        case "xg":
                            ret.OriginLongitude = Convert.ToDouble(words[i][1], System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "yg":
                            ret.OriginLatitude = Convert.ToDouble(words[i][1], System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "zg":
                            ret.OriginAltitude = Convert.ToSingle(words[i][1], System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "x0":
                            ret.X0 = Convert.ToInt32(words[i][1]);
                            break;
                        case "y0":
                            ret.Y0 = Convert.ToInt32(words[i][1]);
                            break;
                        case "nx":
                            ret.nX = Convert.ToInt32(words[i][1]);
                            break;
                        case "ny":
                            ret.nY = Convert.ToInt32(words[i][1]);
                            break;
                        case "dx":
                            ret.dX = Convert.ToInt32(words[i][1]);
                            break;
                        case "dy":
                            ret.dY = Convert.ToInt32(words[i][1]);
                            break;
                        case "sn":
                            ret.Sensor = words[i][1];
                            break;
                        case "pr":
                            ret.Product = words[i][1];
                            break;
                    }
                    continue;
                } else if (words[i].Length == 0) {
                    continue;
                }
            }

            return ret;
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using CalviNor.Utils.Geometry;
using Common.Logging;
using CalviNor.Utils;
using GeoAPI.Geometries;

namespace CalviNor.CoastalRisk.Business
{
    /// <summary>
    /// Parses the sensitivity map KML as raw text with regular expressions rather than as XML, so
    /// it depends on the exact layout of the file.
    /// </summary>
    public static class KMLHandler
    {
        #region KML Parsing Procedures

        /// <summary>
        /// Method that parses the KML file provided and returns the geoLocations identified in it
        /// </summary>
        /// <param name="filename">Path to the KML File</param>
        /// <returns>IList of the GeoLocations Found</returns>
        public static IList<KMLParserView> ParseKMLfile(string filename)
        {
            // Logger resolved per call; this class keeps no static state.
            var log = LogManager.GetLogger(typeof(KMLHandler));
            log.Debug("KML Reader: Start");

            IList<KMLParserView> geoLocations = new List<KMLParserView>(); // LIst to be returned
            // A missing file returns null instead of an empty list; callers have to handle both.
            if (!File.Exists(filename))

            {
                log.Debug("KML Reader: File not found");
                return null;
            }

            try
            {
                var myXPathDoc = new XPathDocument(filename);
                var nav = myXPathDoc.CreateNavigator();
                string sectionStart = "<name>Carta";
                // The end marker follows the layout InnerXml writes (two-space indentation, line
                // breaks of the platform, CRLF or LF); other nesting yields no matches and so no
                // locations.
                string sectionEnd = "</Placemark>\\r?\\n      </Folder>\\r?\\n    </Folder>\\r?\\n";
                // The lazy group stops at the first end marker, so each match covers one top-level
                // section.
                Regex sectionSearch = new Regex(sectionStart + "((.|\n)*?)" + sectionEnd, RegexOptions.IgnoreCase);
                foreach (Match match in sectionSearch.Matches(nav.InnerXml))
                {
                    try
                    {
                        string folderStart = "<Folder>";
                        string folderEnd = "</Folder>";
                        Regex folderSearch = new Regex(folderStart + "((.|\n)*?)" + folderEnd, RegexOptions.IgnoreCase);
                        // Substring(5) drops the leading "<name" so that the outer name tag is not
                        // matched again; the match is always longer than 5 characters because it
                        // starts with the "<name>Carta" pattern.
                        foreach (Match folder in folderSearch.Matches(match.Value.Substring(5)))
                        {

                            KMLParserView view = new KMLParserView();

                            String tagFrom = "<name>";
                            String tagEnd = "</name>";
                            var search = new Regex(tagFrom + "((.|\n)*?)" + tagEnd, RegexOptions.IgnoreCase);
                            var result = search.Match(folder.Value);
                            view.Name = result.Value.Replace(tagFrom, "").Replace(tagEnd, "");

                            tagFrom = "<description>";
                            tagEnd = "</description>";
                            search = new Regex(tagFrom + "((.|\n)*?)" + tagEnd, RegexOptions.IgnoreCase);
                            result = search.Match(folder.Value);
                            // Fixed offsets strip a 45-character prefix and a 44-character suffix
                            // (45 + 44 = 89); a shorter or missing description throws and the
                            // whole folder is skipped.
                            view.Description = result.Value.Substring(45, result.Value.Length - 89);

                            tagFrom = "<coordinates>";
                            tagEnd = "</coordinates>";
                            search = new Regex(tagFrom + "((.|\n)*?)" + tagEnd, RegexOptions.IgnoreCase);
                            result = search.Match(folder.Value);
                            view.Geometry = coordinatesKMLtoGeometry(result.Value.Replace(tagFrom, "").Replace(tagEnd, ""));

                            // A null geometry means a single point; the folder is skipped without
                            // logging an error.
                            if (view.Geometry == null) continue; // Do not parse this stuff, there is no geometry.. Probably a Point which is unsupprted

                            tagFrom = "(ISL)";
                            tagEnd = "tr";
                            search = new Regex(tagFrom + "((.|\n)*?)" + tagEnd, RegexOptions.IgnoreCase);
                            result = search.Match(folder.Value);
                            // The text after "(ISL)" up to the next "tr" is cut at the first '('
                            // and split on ';', and the last piece is taken as the index.
                            var islParts = result.Value.Replace(tagFrom, "").Replace(tagEnd, "").Split('(');
                            var islFields = islParts[0].Split(';');
                            view.EnvironmentalIndexStr = islFields[islFields.Length - 1].Trim();

                            tagFrom = "Índice Socio-Económico";
                            tagEnd = "tr";
                            search = new Regex(tagFrom + "((.|\n)*?)" + tagEnd, RegexOptions.IgnoreCase);
                            result = search.Match(folder.Value);
                            var socioEconomicParts = result.Value.Replace(tagFrom, "").Replace(tagEnd, "").Split('-');
                            // Splitting socioEconomicParts[0] on '-' again has no effect, because the first
                            // split already removed every '-'.
                            var socioEconomicFields = socioEconomicParts[0].Split('-');
                            // The value is assumed to start at character 39 of the matched text;
                            // anything shorter throws and the folder is skipped.
                            view.SocioEconomicIndexStr = socioEconomicFields[0].Substring(39).Trim();

                            // The ecological index is always stored as zero.
                            view.EcologicalIndexStr = "0.0";

                            geoLocations.Add(view);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A bad folder is logged and the parser carries on with the next match, so
                        // one malformed entry does not drop the others.
                        log.Error("Parse KML minor error detected!",ex);
                    }
                }
                log.Debug("GeoLocations #Founded = "+geoLocations.Count);
            }
            catch (Exception ex)
            {
                log.Error("Error detected on KML File parsing method. Possible cause: Is the path to the KML file correct??",ex);
                // Any failure to read the file is passed on to the caller.
                throw;
            }
            return geoLocations;
        }

        #region Helper Methods

        /// <summary>
        /// Auxiliar function used to convert KML Geometry to the NetTopology.Geometries.LineString used in MOHID
        /// </summary>
        /// <param name="parsedKML"></param>
        /// <returns></returns>
        private static IGeometry coordinatesKMLtoGeometry(string parsedKML)
        {
            try
            {
                // Removing ",0" turns "x,y,0 x,y,0" into "x,y, x,y," so the pairs are simply
                // adjacent entries; a coordinate that itself contains ",0" would be corrupted by
                // this.
                var coordinateValues = parsedKML.Replace(",0", ",").Replace("\r\n", "").Trim().Split(',');
                IList<Coordinate> coordinates = new List<Coordinate>();
                // The bound coordinateValues.Length - 2 skips the last pair. For example, 3 points give 7
                // entries (the last one empty), so the loop reads i = 0, 2, 4 and all three points
                // are kept. A variable j is counted but never read.
                for (int i = 0, j = 0; i < coordinateValues.Length - 2; i += 2, j++)
                {
                    var xDouble = NumberConverter.ConvertSpecialStringToDouble(coordinateValues[i]);
                    var yDouble = NumberConverter.ConvertSpecialStringToDouble(coordinateValues[i + 1]);
                    coordinates.Add(new Coordinate(xDouble, yDouble));

                }

                // A single coordinate cannot form a LineString, so it is logged and reported as
                // null. Zero coordinates fall through to the constructor and throw.
                if (coordinates.Count == 1)
                {
                    var log = LogManager.GetLogger(typeof(KMLHandler));
                    log.Info("Point excluded: The Geometry is not a line ("+coordinateValues[0].ToString()+","+coordinateValues[1].ToString()+")");
                    Console.WriteLine("Point excluded: The Geometry is not a line (" + coordinateValues[0].ToString() + "," + coordinateValues[1].ToString() + ")");
                    return null;
                }

                return new NetTopologySuite.Geometries.LineString(coordinates.ToArray());

            }
            catch (Exception ex)
            {
                // Every parse error is wrapped as FormatException, and the caller's per-folder
                // catch then skips that location.
                throw new FormatException("Invalid KML coordinates.", ex);
            }

        }
        #endregion

        #endregion


    }
}

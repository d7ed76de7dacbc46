/*
 * Verifies that the KML file and shallow-water shapefile paths from the current configuration
 * exist on disk.
 */
using System.IO;

namespace CalviNor.CoastalRisk.Business
{
    public static class CoastalRiskManagement
    {
        public static string CheckForDependencyFiles()
        {
            // Only the first missing file is reported, KML before shapefile; an empty string means
            // both were found.
            if (!File.Exists(Configuration.CurrentConfiguration.PathToFileKml))
                return "Configuration: KML File not found   (in " + Configuration.CurrentConfiguration.PathToFileKml + ")";
            else if (!File.Exists(Configuration.CurrentConfiguration.PathToShapeFileShallowWaterFile))
                return "Configuration: ShapeFile 3 Miles Zone not found   (in " + Configuration.CurrentConfiguration.PathToShapeFileShallowWaterFile + ")";
            else 
                return "";
        }
    }
}

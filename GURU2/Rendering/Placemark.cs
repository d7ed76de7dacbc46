using System.Collections.Generic;
using System.Linq;
using GURU2.GIS;

namespace GURU2.Rendering
{
    /// <summary>
    /// The user's placemark labels drawn over the map, when there are any and Render is set.
    /// </summary>
    public static class Placemark
    {
        public static bool Render = true;
        public static PlaceLabelGeometry PlacemarkGeometry = null;
        public static List<PlacemarkEntry> Entries = new List<PlacemarkEntry>();

        /// <summary>
        /// Builds the labels of the entries (none when there are no entries) and redraws.
        /// </summary>
        public static void Update()
        {
            PlacemarkGeometry = Entries.Count == 0 ? null : Renderer.OpenSans.labelFactory.GeneratePlaceLabelVBO(Entries.Select(x => new double[] { x.Longitude, x.Latitude }).ToList(),
                Entries.Select(x => Renderer.BasePlaceLabelFontSize).ToList(), Entries.Select(x => x.Name).ToList());
            Renderer.RerenderAll();
        }
    }
}

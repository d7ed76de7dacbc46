namespace GURU2.Rendering
{
    /// <summary>
    /// The user's placemark labels drawn over the map, when there are any and Render is set.
    /// </summary>
    public static class Placemark
    {
        public static bool Render = true;
        public static PlaceLabelGeometry PlacemarkGeometry = null;
    }
}

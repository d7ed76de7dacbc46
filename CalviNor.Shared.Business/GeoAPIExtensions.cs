using GeoAPI.Geometries;

namespace CalviNor.Shared.Business
{
    /// <summary>
    /// Envelope.Contains of a point, which HDFFileHandler.WritingAndRegridding.cs calls and the GeoAPI stand-in lacks.
    /// </summary>
    internal static class GeoAPIExtensions
    {
        public static bool Contains(this Envelope envelope, IPoint point)
        {
            return envelope.Contains(point.X, point.Y);
        }
    }
}

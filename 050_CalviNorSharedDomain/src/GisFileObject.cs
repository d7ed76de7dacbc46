using GeoAPI;
using DotSpatial.Projections;

namespace CalviNor.Shared.Domain
{
    public enum FileTypes
    {
        None,
        XYZFile,
        GridFile,
        GridDataFile,
        DrainageNetwork,
        /// <summary>
        /// The explicit 7 leaves 5 and 6 unused; the members after it continue from 8, so stored
        /// numbers depend on this order.
        /// </summary>
        HDFFile = 7,
        XMLFile,
        DataFile,
        ShapeFile,
        TimeSeries,
        ZippedSolution,
        PDFFile,
        PowerPointShow,
        Video,
        InternetLink
    }

    public enum FileSubTypes
    {
        None,
        HDFGridData,
        HDFVectorField,
        HDFNetworkData,
        HDFNetworkVector,
        HDFParticle,
        HDFPolygons,
        NamedPoints,
        NamedLines,
        NamedPolygons
    }
}

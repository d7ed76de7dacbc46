/*
 * Declares two enums that classify files by type and subtype; many members are aliases that reuse
 * an earlier member's value, so different names compare equal.
 */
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
        InternetLink,
        /// <summary>
        /// These aliases add no new values: Grid and Model equal GridFile (2), and the five after
        /// them equal GridDataFile (3).
        /// </summary>
        Grid = GridFile,
        Model = GridFile,
        GridData = GridDataFile,
        Hydrodynamic = GridDataFile,
        SHAPEFILE_TO_GRIDDATA = GridDataFile,
        File2D = GridDataFile,
        Gis = GridDataFile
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
        NamedPolygons,
        /// <summary>
        /// NotSet, NONE and the three members after them all equal None (0).
        /// </summary>
        NotSet = None,
        NONE = None,
        Bathymetry = None,
        Connectivity = None,
        GridData = None
    }
}

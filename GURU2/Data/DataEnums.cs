namespace GURU2.Data
{
    /// <summary>
    /// The kind of layer, which also selects the viewport it is drawn in.
    /// </summary>
    public enum DatasetLayerType { Unset, PPI, RHI, GeoPPI, GeoRHI, Grid, GeoGrid, AirborneVertical }

    public enum DatasetType { Unknown, RadarVolume, Grid3D }

    public enum DataSeriesType { Live, Perusal, Analysis }

    public enum LayerGroupType { Unknown, Sweep }

    /// <summary>
    /// Stored as an Int16 in GURU grid files: 1 conformal grid, 2 conformal dual-Doppler grid.
    /// </summary>
    public enum GridType { Unknown = 0, ConformalGrid = 1, ConformalDualDopplerGrid = 2, TangentialGrid = 3 }

    public enum DataBindingMove { NextByTime, PreviousByTime, NextByLevel, PreviousByLevel, UpLevel, DownLevel, HighestLevel, LowestLevel }

    /// <summary>
    /// A geographic area of interest; a cross-section has none until one is set.
    /// </summary>
    public class GeographicalRegion { }

    public partial class Radar
    {
        /// <summary>
        /// Sigmet (IRIS) data type codes, as numbered in the data type mask words.
        /// </summary>
        public enum DataType
        {
            DB_XHDR, DB_DBT, DB_DBZ, DB_VEL, DB_WIDTH, DB_ZDR, DB_DBZC = 7, DB_DBT2, DB_DBZ2, DB_VEL2, DB_WIDTH2, DB_ZDR2,
            DB_RAINRATE2, DB_KDP, DB_KDP2, DB_PHIDP, DB_VELC, DB_SQI, DB_RHOHV, DB_RHOHV2, DB_DBZC2, DB_VELC2, DB_SQI2,
            DB_PHIDP2, DB_LDRH, DB_LDRH2, DB_LDRV, DB_LDRV2, SPARE1, SPARE2, SPARE3, DB_HEIGHT, DB_VIL2, DB_RAW, DB_SHEAR,
            DB_DIVERGE2, DB_FLIQUID2, DB_USER, DB_OTHER, DB_DEFORM2, DB_VVEL2, DB_HVEL2, DB_HDIR2, DB_AXDIL2, DB_TIME2,
            DB_RHOH, DB_RHOH2, DB_RHOV, DB_RHOV2, DB_PHIH, DB_PHIH2, DB_PHIV, DB_PHIV2, DB_USER2, DB_HCLASS, DB_HCLASS2,
            DB_ZDRC, DB_ZDRC2
        }

        /// <summary>Sigmet product type codes (product configuration); 15 is a raw data product.</summary>
        public enum ProductType { RAW = 15 }

        /// <summary>Sigmet product scheduling code.</summary>
        public enum SchedulingCode { }

        /// <summary>Sigmet product projection code.</summary>
        public enum ProjectionType { }
    }
}

namespace GURU2
{
    /// <summary>
    /// Where a moving radar's pointing correction comes from.
    /// </summary>
    public enum GeoreferenceType { Manual, GPSBearing, CompassHeading, Deployment }
}

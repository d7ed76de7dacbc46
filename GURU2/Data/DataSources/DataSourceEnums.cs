/*
 * Enumerations used when reading radar, satellite and grid files: file formats, scan and
 * deployment kinds, and codes stored in DORADE, MDV, TIFF and GeoTIFF headers. The members with
 * explicit values hold the numbers the files store, so they can be cast straight from fields read
 * from disk. The Unknown, NULL and Undefined members sit at zero, so a default value of each type
 * means unset.
 */
namespace GURU2.Data.DataSources
{
    /// <summary>
    /// Unknown is first, so it is 0 and the default for an unset field.
    /// </summary>
    public enum FileFormat { Unknown, DORADESweep, NEXRADMessage, CFRadial, HRDGrid, SigmetRAW, UFVolume, GeoTIFF, MDVFile, GURUGridFile, NetCDF_GOES, SwathASCII, ODIM, GURU_PK, MRMS }

    /// <summary>
    /// Whether a file holds measured (raw) data or data derived from it.
    /// </summary>
    public enum DataType { Unknown, Raw, Derivative }

    /// <summary>
    /// NULL is 0, the default before a scan type is known.
    /// </summary>
    public enum ScanType { NULL, PPI, RHI }

    /// <summary>DORADE radar descriptor scan mode codes.</summary>
    public enum DORADEScanMode { Calibration, PPI, Coplane, RHI, VerticalScan, Target, Manual, Idle, Surveillance, VerticalSweep }

    /// <summary>DORADE radar descriptor radar type codes.</summary>
    public enum DORADERadarType { Ground, AirborneFore, AirborneAft, AirborneTail, AirborneLF, Shipborne, AirborneNose }

    /// <summary>DORADE parameter binary format codes.</summary>
    public enum BinaryFormat { INT8 = 1, INT16 = 2, INT32 = 3, FLOAT32 = 4 }

    /// <summary>MDV field compression, read from the field header's magic cookie.</summary>
    public enum CompressionScheme : uint { ZLibCompressed = 0xf7f7f7f5 }

    /// <summary>
    /// Each value is the tag number found in a TIFF directory entry; the GT_ members are GeoTIFF
    /// and GDAL tags in the same numbering.
    /// </summary>
    public enum TIFFTag
    {
        ImageWidth = 256, ImageLength = 257, BitsPerSample = 258, Compression = 259, PhotometricInterpretation = 262,
        StripOffsets = 273, SamplesPerPixel = 277, RowsPerStrip = 278, StripByteCounts = 279, PlanarConfiguration = 284,
        Predictor = 317, ColorMap = 320, TileWidth = 322, TileLength = 323, TileOffsets = 324, TileByteCounts = 325,
        SampleFormat = 339, GT_ModelPixelScaleTag = 33550, GT_ModelTiepointTag = 33922, GT_GeoKeyDirectoryTag = 34735,
        GT_GeoDoubleParamsTag = 34736, GT_GeoAsciiParamsTag = 34737, GT_GDALMetadata = 42112
    }

    /// <summary>
    /// BYTE is set to 1 and the rest count up from it, so the values match TIFF field type codes:
    /// ASCII is 2, FLOAT 11 and DOUBLE 12.
    /// </summary>
    public enum TIFFDataType { BYTE = 1, ASCII, SHORT, LONG, RATIONAL, SBYTE, UNDEFINED, SSHORT, SLONG, SRATIONAL, FLOAT, DOUBLE }

    /// <summary>
    /// Values are TIFF Compression tag codes.
    /// </summary>
    public enum TIFFCompression { Unknown = 0, Uncompressed = 1, LZW = 5 }

    /// <summary>
    /// Unknown is -1 because the tag is an unsigned SHORT, so no file can store -1.
    /// </summary>
    public enum TIFFPhotometricInterpretation { Unknown = -1, RGBPalette = 3 }

    public enum TIFFPlanarConfiguration { Unknown = 0 }

    public enum TIFFSampleFormat { Unknown = 0, UnsignedInteger = 1, SignedInteger = 2, FloatingPoint = 3, Undefined = 4 }

    /// <summary>
    /// Key IDs as they appear in the GeoKeyDirectory entries.
    /// </summary>
    public enum GeoKeyType
    {
        GTModelTypeGeoKey = 1024, GTRasterTypeGeoKey = 1025, GTCitationGeoKey = 1026, GeographicTypeGeoKey = 2048,
        GeogCitationGeoKey = 2049, GeogAngularUnitsGeoKey = 2054, GeogSemiMajorAxisGeoKey = 2057, GeogInvFlatteningGeoKey = 2059,
        ProjectedCSTypeGeoKey = 3072, ProjectionGeoKey = 3074, ProjCoordTransGeoKey = 3075, ProjLinearUnitsGeoKey = 3076,
        ProjStdParallel1GeoKey = 3078, ProjStdParallel2GeoKey = 3079, ProjNatOriginLongGeoKey = 3080, ProjNatOriginLatGeoKey = 3081,
        ProjFalseEastingGeoKey = 3082, ProjFalseNorthingGeoKey = 3083
    }

    /// <summary>
    /// Each of these starts from 0 as Undefined so that an unset key reads as undefined.
    /// </summary>
    public enum GTModelType { Undefined = 0 }
    public enum GTRasterType { Undefined = 0 }
    public enum GTGeographicCS { Undefined = 0 }
    public enum GTProjectedCS { Undefined = 0 }
    public enum GTProjection { Undefined = 0 }
    public enum GTCoordinateTransform { Undefined = 0, CT_AlbersEqualArea = 11 }
    /// <summary>
    /// Unit codes are the numbers stored in the angular and linear units keys.
    /// </summary>
    public enum GTAngularUnit { Angular_Radian = 9101, Angular_Degree = 9102 }
    public enum GTLinearUnit { Linear_Meter = 9001 }
}

namespace GURU2.Data.DataSources
{
    public partial class DORADESweep
    {
        /// <summary>Whether the radar is on a vehicle or at a fixed site.</summary>
        public enum Deployment { Fixed, Mobile }
    }
}

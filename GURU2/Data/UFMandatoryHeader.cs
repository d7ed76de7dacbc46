/*
 * Reads the UF mandatory header that begins every ray, in a fixed order of 16-bit values and
 * fixed-width text. From the raw integers it derives latitude, longitude and angles in degrees,
 * and it replaces blank names with "Unnamed". UFRay uses MissingData as the gate value that marks
 * an absent sample, and RecordSize and OptionalHeaderOffset to decide what follows.
 */
using GURU.Core.IO;
using GURU2.Utilities;
using System;

namespace GURU2.Data;

public class UFMandatoryHeader
{
    public string MagicHeader;
    public short RecordSize, OptionalHeaderOffset, LocalUseHeaderPosition, DataHeaderPosition, RecordNumberOrigin,
        VolumeNumberOnTape, RayNumber, RecordNumber, SweepNumber;
    public string RadarName, SiteName;
    public short LatitudeDegrees, LatitudeMinutes, LatitudeSeconds, LongitudeDegrees, LongitudeMinutes, LongitudeSeconds, AntennaHeightASL,
        Year, Month, Day, Hour, Minute, Second;
    public string TimeZone;
    public short AzimuthInteger, ElevationInteger, SweepMode, FixedAngleInteger, SweepRate, YearGenerated, MonthGenerated, DayGenerated;
    public string GeneratorProgram;
    public short MissingData;

    public double Latitude, Longitude, FixedAngle, Azimuth, Elevation;

    public static UFMandatoryHeader FromReader(BinaryReaderBE br)
    {
        UFMandatoryHeader MandatoryHeader = new UFMandatoryHeader();

        MandatoryHeader.MagicHeader = new string(br.ReadChars(2));
        MandatoryHeader.RecordSize = br.ReadInt16();
        MandatoryHeader.OptionalHeaderOffset = br.ReadInt16();
        MandatoryHeader.LocalUseHeaderPosition = br.ReadInt16();
        MandatoryHeader.DataHeaderPosition = br.ReadInt16();
        MandatoryHeader.RecordNumberOrigin = br.ReadInt16();
        MandatoryHeader.VolumeNumberOnTape = br.ReadInt16();
        MandatoryHeader.RayNumber = br.ReadInt16();
        MandatoryHeader.RecordNumber = br.ReadInt16();
        MandatoryHeader.SweepNumber = br.ReadInt16();
        // Trim strips whitespace but not NUL characters, so the name checks below remove NULs
        // separately.
        MandatoryHeader.RadarName = new string(br.ReadChars(8)).Trim();
        MandatoryHeader.SiteName = new string(br.ReadChars(8)).Trim();
        MandatoryHeader.LatitudeDegrees = br.ReadInt16();
        MandatoryHeader.LatitudeMinutes = br.ReadInt16();
        MandatoryHeader.LatitudeSeconds = br.ReadInt16();
        MandatoryHeader.LongitudeDegrees = br.ReadInt16();
        MandatoryHeader.LongitudeMinutes = br.ReadInt16();
        MandatoryHeader.LongitudeSeconds = br.ReadInt16();
        MandatoryHeader.AntennaHeightASL = br.ReadInt16();
        MandatoryHeader.Year = br.ReadInt16();
        MandatoryHeader.Month = br.ReadInt16();
        MandatoryHeader.Day = br.ReadInt16();
        MandatoryHeader.Hour = br.ReadInt16();
        MandatoryHeader.Minute = br.ReadInt16();
        MandatoryHeader.Second = br.ReadInt16();
        MandatoryHeader.TimeZone = new string(br.ReadChars(2));
        MandatoryHeader.AzimuthInteger = br.ReadInt16();
        MandatoryHeader.ElevationInteger = br.ReadInt16();
        MandatoryHeader.SweepMode = br.ReadInt16();
        MandatoryHeader.FixedAngleInteger = br.ReadInt16();
        MandatoryHeader.SweepRate = br.ReadInt16();
        MandatoryHeader.YearGenerated = br.ReadInt16();
        MandatoryHeader.MonthGenerated = br.ReadInt16();
        MandatoryHeader.DayGenerated = br.ReadInt16();
        MandatoryHeader.GeneratorProgram = new string(br.ReadChars(8));
        MandatoryHeader.MissingData = br.ReadInt16();

        // Angles are stored in 64ths, so a fixed angle of 320 gives 5.0.
        MandatoryHeader.FixedAngle = MandatoryHeader.FixedAngleInteger / 64.0;
        // Seconds are stored in 64ths: 35° 30′ with seconds 2304 gives 35 + 0.5 + 2304/3600/64 =
        // 35.51. Each part is added as stored, with no separate handling of sign.
        MandatoryHeader.Latitude = MandatoryHeader.LatitudeDegrees + MandatoryHeader.LatitudeMinutes / 60.0 + MandatoryHeader.LatitudeSeconds / 60.0 / 60.0 / 64.0;
        MandatoryHeader.Longitude = MandatoryHeader.LongitudeDegrees + MandatoryHeader.LongitudeMinutes / 60.0 + MandatoryHeader.LongitudeSeconds / 60.0 / 60.0 / 64.0;
        // Unlike elevation, the azimuth is passed through AngleMath.BoundAngle after scaling.
        MandatoryHeader.Azimuth = AngleMath.BoundAngle(MandatoryHeader.AzimuthInteger / 64.0);
        MandatoryHeader.Elevation = MandatoryHeader.ElevationInteger / 64.0;

        // A name that is empty or made only of NULs becomes "Unnamed".
        if (MandatoryHeader.RadarName.Replace("\0", "") == "")
            MandatoryHeader.RadarName = "Unnamed";

        if (MandatoryHeader.SiteName.Replace("\0", "") == "")
            MandatoryHeader.SiteName = "Unnamed";

        return MandatoryHeader;
    }
}

using GURU.Core.IO;
using System;

namespace GURU2.Data
{
    /// <summary>
    /// Parses the GRIB2 product definition section after the common header read by the base
    /// constructor. Every field is read in stream order, so no read can be moved or dropped without
    /// shifting all the fields after it.
    /// </summary>
    public class MRMSGRIB2ProductDefinitionSection : GRIB2Section
    {
        public MRMSGRIB2ProductDefinitionSection(DualBinaryReader br) : base(br)
        {
            // The stream is left right after the second fixed surface value. The vertical
            // coordinate values counted here are never read by this constructor.
            this.CoordinateValueCount = br.ReadUInt16BE();
            this.ProductDefinitionTemplate = br.ReadUInt16BE();
            // Only template 0 has the layout read below. Any other template is rejected before
            // reading on, because its fields would be misread.
            if (this.ProductDefinitionTemplate != 0) throw new NotSupportedException();
            this.ParameterCategory = br.ReadByte();
            this.ParameterNumber = br.ReadByte();
            this.GeneratingProcess = br.ReadByte();
            this.BackgroundProcess = br.ReadByte();
            this.AnalysisProcess = br.ReadByte();
            // The cutoff is split unevenly: two bytes of hours, then one byte of minutes.
            this.ObservationHoursCutoff = br.ReadUInt16BE();
            this.ObservationMinutesCutoff = br.ReadByte();
            this.TimeUnit = br.ReadByte();
            this.Time = br.ReadUInt32BE();
            // Each surface value is an unsigned scaled integer; its scale factor is kept as read
            // and not applied here.
            this.FirstFixedSurfaceType = br.ReadByte();
            this.FirstFixedSurfaceScale = br.ReadByte();
            this.FirstFixedSurfaceValueScaled = br.ReadUInt32BE();
            this.SecondFixedSurfaceType = br.ReadByte();
            this.SecondFixedSurfaceScale = br.ReadByte();
            this.SecondFixedSurfaceValueScaled = br.ReadUInt32BE();
        }

        public ushort CoordinateValueCount;                 // number of vertical coordinate values after end of section, zero if no values
        public ushort ProductDefinitionTemplate;            // number of product definition section template used
        public byte ParameterCategory;                      // parameter category defined in code table 4.1.
        public byte ParameterNumber;                        // parameter number defined in code table 4.2.
        public byte GeneratingProcess;                      // type of generating process using code table 4.3.
        public byte BackgroundProcess;                      // background generating process identifier defined in code table X.X.
        public byte AnalysisProcess;                        // analysis or forecasts generating process identifier using code table 4.100.
        public ushort ObservationHoursCutoff;               // hours after reference time data cut off
        public byte ObservationMinutesCutoff;               // minutes aftger reference time data cut off
        public byte TimeUnit;                               // indicatr of unit of time range using code table 4.4
        public uint Time;                                   // length of the time range specified in TimeUnits
        public byte FirstFixedSurfaceType;                  // type of first fixed surface type using code table 4.5
        public byte FirstFixedSurfaceScale;                 // scale factor of first fixed surface
        public uint FirstFixedSurfaceValueScaled;           // scaled value of fixed surface
        public byte SecondFixedSurfaceType;                 // type of second fixed surface type using code table 4.5
        public byte SecondFixedSurfaceScale;                // scale factor of second fixed surface
        public uint SecondFixedSurfaceValueScaled;          // scaled value of fixed surface
    }
}

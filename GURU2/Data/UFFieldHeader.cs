/*
 * Reads one UF field header: a fixed run of 16-bit values and two-character codes, followed by
 * extra words that depend on the field code. It derives beam widths and frequency from the stored
 * integers. ScaleFactor and GateCount are what UFRay uses to size and decode the field's gates.
 */
using GURU.Core.IO;

namespace GURU2.Data;

public class UFFieldHeader
{
    public short DataOffset, ScaleFactor, StartRangeKilometers, StartRangeMeters, GateSize, GateCount, PulseWidthMeters, HorizontalBeamWidthInteger,
        VerticalBeamWidthInteger, ReceiverBandwidth, Polarization, WavelengthCentimeters, SampleSize;
    public string ThresholdType;
    public short ThresholdValue, Scale;
    public string EditCode;
    public short PRTMicroseconds, BitsPerBin;

    public double HorizontalBeamWidth, VerticalBeamWidth, Frequency;
    
    // DM
    public short RadarConstant, NoisePower, ReceiverGain, PeakPower, AntennaGain, PulseDuration;
    // VF, VE, VR, VT, VP
    public short NyquistVelocity, Spare;

    /// <summary>
    /// Field is the two-character code from UFDataHeader.DataTypes and selects which extra words
    /// are read.
    /// </summary>
    public static UFFieldHeader FromReader(BinaryReaderBE br, string Field)
    {
        UFFieldHeader FieldHeader = new UFFieldHeader();

        FieldHeader.DataOffset = br.ReadInt16();
        FieldHeader.ScaleFactor = br.ReadInt16();
        FieldHeader.StartRangeKilometers = br.ReadInt16();
        FieldHeader.StartRangeMeters = br.ReadInt16();
        FieldHeader.GateSize = br.ReadInt16();
        FieldHeader.GateCount = br.ReadInt16();
        FieldHeader.PulseWidthMeters = br.ReadInt16();
        FieldHeader.HorizontalBeamWidthInteger = br.ReadInt16();
        FieldHeader.VerticalBeamWidthInteger = br.ReadInt16();
        FieldHeader.ReceiverBandwidth = br.ReadInt16();
        FieldHeader.Polarization = br.ReadInt16();
        FieldHeader.WavelengthCentimeters = br.ReadInt16();
        FieldHeader.SampleSize = br.ReadInt16();
        FieldHeader.ThresholdType = new string(br.ReadChars(2));
        FieldHeader.ThresholdValue = br.ReadInt16();
        FieldHeader.Scale = br.ReadInt16();
        FieldHeader.EditCode = new string(br.ReadChars(2));
        FieldHeader.PRTMicroseconds = br.ReadInt16();
        FieldHeader.BitsPerBin = br.ReadInt16();

        // Dividing by 64 turns the stored integer into degrees, so 64 gives 1.0.
        FieldHeader.HorizontalBeamWidth = FieldHeader.HorizontalBeamWidthInteger / 64.0;
        FieldHeader.VerticalBeamWidth = FieldHeader.VerticalBeamWidthInteger / 64.0;
        // Divides the speed of light by the wavelength in metres: 640 gives 10 cm, then 0.1 m,
        // then about 2.998e9 Hz. A stored wavelength of 0 gives positive infinity.
        FieldHeader.Frequency = 299792458 / ((FieldHeader.WavelengthCentimeters / 64.0) / 100.0);

        // Velocity codes read two more words and DM reads six. Other codes read none, so they keep
        // 0 in those fields.
        switch (Field)
        {
            case "VF":
            case "VE":
            case "VR":
            case "VT":
            case "VP":
                FieldHeader.NyquistVelocity = br.ReadInt16();
                FieldHeader.Spare = br.ReadInt16();
                break;

            case "DM":
                FieldHeader.RadarConstant = br.ReadInt16();
                FieldHeader.NoisePower = br.ReadInt16();
                FieldHeader.ReceiverGain = br.ReadInt16();
                FieldHeader.PeakPower = br.ReadInt16();
                FieldHeader.AntennaGain = br.ReadInt16();
                FieldHeader.PulseDuration = br.ReadInt16();
                break;
        }

        return FieldHeader;
    }
}

/*
 * Parses a UF file from the data file's decompressed stream. FromFile reads rays back to back
 * until the stream ends and groups consecutive rays with the same sweep number into sweeps.
 * GetSensorName reads only the first ray's headers and adds the band of its first field's
 * frequency. isUFVolume checks for the UF marker after the first length word. The two helpers
 * rewind the stream to 0 so later reads start at the beginning.
 */
using GURU.Core.IO;
using GURU2.Data.DataSources;
using System.Collections.Generic;
using System.IO;

namespace GURU2.Data;

public class UFVolume
{
    public List<UFRay> Rays = new List<UFRay>();
    public List<List<UFRay>> Sweeps = new List<List<UFRay>>();

    public static UFVolume FromFile(DataFile df)
    {
        BinaryReaderBE reader = new BinaryReaderBE(df.DecompressedStream);
        UFVolume Volume = new UFVolume();

        int CurrentSweep = -1;
        // The loop relies on each ray ending exactly where the next one starts.
        while (reader.BaseStream.Position < reader.BaseStream.Length)
        {
            UFRay Ray = UFRay.FromReader(reader);
            // Stops the loop with an error if a ray does not move the stream forward, instead of
            // reading the same bytes forever.
            if (reader.BaseStream.Position <= Ray.RayStart)
                throw new InvalidDataException("UF ray does not advance past its start position.");
            Volume.Rays.Add(Ray);

            // A group changes only when the sweep number changes, so the sequence 1, 1, 2, 2, 1
            // gives three sweeps. The first ray always opens a group, because CurrentSweep starts
            // at -1.
            if (Ray.MandatoryHeader.SweepNumber != CurrentSweep)
                Volume.Sweeps.Add(new List<UFRay>());
            Volume.Sweeps[Volume.Sweeps.Count - 1].Add(Ray);

            CurrentSweep = Ray.MandatoryHeader.SweepNumber;
        }

        return Volume;
    }

    public static string GetSensorName(DataFile df)
    {
        BinaryReaderBE reader = new BinaryReaderBE(df.DecompressedStream);
        long CurrentPosition = reader.BaseStream.Position;

        int RayLength = reader.ReadInt32();

        UFMandatoryHeader MandatoryHeader = UFMandatoryHeader.FromReader(reader);
        // Here the position is compared on its own, without subtracting a ray start.
        if (MandatoryHeader.OptionalHeaderOffset > 0 && reader.BaseStream.Position / 2 - 1 == MandatoryHeader.OptionalHeaderOffset)
            UFOptionalHeader.FromReader(reader);

        UFDataHeader DataHeader = UFDataHeader.FromReader(reader);

        // Only the first field is used, because Radar.GetBand needs just its frequency.
        reader.BaseStream.Position = CurrentPosition + (1 + DataHeader.FieldHeaderPointers[0]) * 2;
        UFFieldHeader FieldHeader = UFFieldHeader.FromReader(reader, DataHeader.DataTypes[0]);

        reader.BaseStream.Position = 0;

        string SensorName = MandatoryHeader.RadarName;
        if (SensorName.Replace("\0", "") == "")
            SensorName = "Unnamed";

        return SensorName + " (" + Radar.GetBand(FieldHeader.Frequency) + ")";
    }

    public static bool isUFVolume(DataFile df)
    {
        BinaryReaderBE reader = new BinaryReaderBE(df.DecompressedStream);

        // The four-byte length is read only to move past it, so the next two characters can be
        // compared with "UF".
        int DescriptorLength = reader.ReadInt32();
        string MagicHeader = new string(reader.ReadChars(2));

        reader.BaseStream.Position = 0;

        return (MagicHeader == "UF");
    }
}

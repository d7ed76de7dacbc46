using System.Linq;

namespace GURU2.Data.DataSources
{
    /// <summary>
    /// Holds parameter block fields only; nothing here reads or writes them.
    /// </summary>
    public class RadarParameter
    {
        public uint BlockOffset;
        public string ID; // 'P','A','R','M'
        public int Length; //number of subsequent bytes in this structure
        public int SystemStatus; // 0=normal,1=transmitter failure,2=receiver failure,3=barometric pressure failure,4=radome pressure failure,5=antenna pedestal failure,6=other system failure, 999=missing datum
        public string Name; // Name of radar
        public float TestPulseLevel;
        public float TestPulseDistance;
        public float TestPulse;
        public float TestPulseFrequency; //Hz*10^9
        public short TestPulseAttenuation; //dB
        public short TestPulseFrequencyNumber; //count of test pulse frequency used
        public float NoisePower; // Noise power from receiver in dBZ
        public int RayCount; //Count of rays recorded
        public short FirstRecordedGate; //Counter of reordered gated in each ray, first gate
        public short LastRecordedGate; // Counter of reordered gated in each ray, last gate
        /// <summary>
        /// Sum of the listed field sizes, 52 bytes, kept apart from Length so the two can be
        /// compared; the Name string is not counted.
        /// </summary>
        public uint IntendedLength = 4 + 4 + 2 + 2 + 4 + 4 + 4 + 4 + 4 + 2 + 2 + 2 + 2 + 4 + 4 + 2 + 2;
    }
}

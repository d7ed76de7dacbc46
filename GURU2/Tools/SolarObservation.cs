/*
 * Plain data holder for one observation: a time, a byte frequency, an azimuth and a power. The
 * constructor overwrites all four field defaults.
 */
using System;

namespace GURU2.Tools
{
    public class SolarObservation
    {
        public DateTime Time = DateTime.MinValue;
        public byte Frequency = 0;
        public float Azimuth = float.NegativeInfinity;
        public float Power = float.NegativeInfinity;
        public SolarObservation(DateTime Time, byte Frequency, float Azimuth, float Power)
        {
            this.Time = Time;
            this.Frequency = Frequency;
            this.Azimuth = Azimuth;
            this.Power = Power;
        }
    }
}

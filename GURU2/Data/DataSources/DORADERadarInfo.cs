/*
 * Holds one sweep's radar description as public fields, with no logic of its own: the radar's
 * location and altitude, antenna heading and speed, beam, pulse and velocity settings, volume and
 * sweep numbers, start and stop times, scan type and deployment.
 */
using System;

namespace GURU2.Data.DataSources
{
    public class DORADERadarInfo
    {
        public string Name;
        public double Latitude;
        public double Longitude;
        public double AltitudeMSL;
        public double AntennaHeading;
        public double AntennaSpeed;
        public double BeamWidth;
        public double Frequency;
        public double PRT1;
        public double PRT2;
        public double NyquistVelocity;
        public double FixedAngle;
        public double PulseWidth;
        public int NumHits;
        public DateTime StartTime;
        public DateTime StopTime;
        public int VolNum;
        public int SwpNum;
        public ScanType ScanType;
        public DORADESweep.Deployment Deploy;
    }
}

using System;

namespace GURU.Core.Data.IQ
{
    /// <summary>
    /// The state of the IQ (time-series) feed: connection, packet rates and the last pulse's scan parameters.
    /// </summary>
    public class RPGStatus
    {
        public bool TCP_connected = false;
        public double PacketRate = 0;
        public long Bitrate = 0;
        public long Pulse_Sequence = 0;
        public double LastAzimuth = 0, LastElevation = 0, LastRange = 0, LastNyquist = 0;
        public int LastScan = 0, LastPRFMode = 0, LastNGates = 0;
        public double LastPRT1 = 0, LastPRT2 = 0, LastGateSize = 0, LastPulseWidth = 0;
        public float LastFrequencyGHz_0 = 0, LastFrequencyGHz_1 = 0;
        public double LastLatitude = -999, LastLongitude = -999, LastAltitudeMSL = 0;
        public DateTime LastPacketTime = DateTime.MinValue;
        public string LastStatusTime = "";
    }

    /// <summary>
    /// The radar's IQ processor link. No IQ device is attached on this machine, so it reports a
    /// disconnected status and sends no bursts or solar observations.
    /// </summary>
    public static class RPG
    {
        public static bool RPG_solar_observation = false;
        static readonly RPGStatus Status = new RPGStatus();

        public static RPGStatus GetRPGStatus()
        {
            return Status;
        }
    }
}

using System;
using System.Linq;

namespace GURU2.Data
{
    public static class StandardAtmosphere
    {
        /// <summary>
        /// Air density (kg/m^3) of the ICAO standard troposphere at an altitude (m above sea level).
        /// </summary>
        public static double GetDensity(double Altitude)
        {
            return 1.225 * Math.Pow(1 - 2.25577e-5 * Altitude, 4.25588);
        }
    }

    /// <summary>
    /// Progress of grid loading, as steps of an operation counter.
    /// </summary>
    public static class DataGridMap
    {
        public enum Operations { LoadGrid = 1 }
    }

    /// <summary>
    /// One sample of a sidelobe study: a beam elevation and its reflectivity difference (dB).
    /// </summary>
    public class AngleEntry
    {
        public double Angle;
        public double DBOffset;

        public AngleEntry(double Angle, double DBOffset)
        {
            this.Angle = Angle;
            this.DBOffset = DBOffset;
        }
    }

    /// <summary>
    /// Two-dimensional (along and across rays) continuity dealiasing of radial velocity, after
    /// Zhang and Wang (2006). A gate is unfolded by the multiple of twice the Nyquist velocity that
    /// brings it nearest to a reference from gates already processed; the flag array marks those
    /// with 11. Invalid velocities (NaN, -Infinity) are left alone.
    /// </summary>
    public static class Zhang2D
    {
        const float Done = 11;

        static bool Valid(float v) { return !float.IsNaN(v) && !float.IsInfinity(v); }

        static float Unfold(float v, double reference, float nyquist)
        {
            return (float)(v + 2 * nyquist * Math.Round((reference - v) / (2 * nyquist)));
        }

        /// <summary>
        /// Unfolds a ray along its gates starting from the reference velocity Vr, then its neighbour
        /// rays against it gate by gate.
        /// </summary>
        public static void ProcessInitialRay(float[] Velocity, float[] Flags, float[][] NeighborVelocity, float[][] NeighborFlags, float nyquist, float Vr)
        {
            double reference = Vr;
            for (int g = 0; g < Velocity.Length; g++)
            {
                if (!Valid(Velocity[g])) continue;
                Velocity[g] = Unfold(Velocity[g], reference, nyquist);
                Flags[g] = Done;
                reference = Velocity[g];
            }
            for (int n = 0; n < NeighborVelocity.Length; n++)
                for (int g = 0; g < Math.Min(Velocity.Length, NeighborVelocity[n].Length); g++)
                    if (Valid(NeighborVelocity[n][g]) && Flags[g] == Done && NeighborFlags[n][g] != Done)
                    {
                        NeighborVelocity[n][g] = Unfold(NeighborVelocity[n][g], Velocity[g], nyquist);
                        NeighborFlags[n][g] = Done;
                    }
        }

        /// <summary>
        /// Unfolds the gates not yet processed against the mean of processed gates at the same range
        /// in the neighbour rays (nearest first, up to three) or, failing those, the previous gate.
        /// </summary>
        public static void ProcessRayFirstPass(int Ray, float[] Velocity, float[] Flags, float[][] NeighborVelocity, float[][] NeighborFlags, float nyquist, float GateSize, int MinReferences, int Window)
        {
            for (int g = 0; g < Velocity.Length; g++)
            {
                if (!Valid(Velocity[g]) || Flags[g] == Done) continue;
                var refs = Enumerable.Range(0, NeighborVelocity.Length).Where(n => g < NeighborVelocity[n].Length && NeighborFlags[n][g] == Done && Valid(NeighborVelocity[n][g])).Take(3).Select(n => (double)NeighborVelocity[n][g]).ToList();
                if (refs.Count == 0 && g > 0 && Flags[g - 1] == Done) refs.Add(Velocity[g - 1]);
                if (refs.Count == 0 || refs.Count < MinReferences) continue;
                Velocity[g] = Unfold(Velocity[g], refs.Average(), nyquist);
                Flags[g] = Done;
            }
        }

        /// <summary>
        /// Unfolds the gates left against the mean of processed gates within Window gates in the rays
        /// on both sides, when at least MinReferences of them are found.
        /// </summary>
        public static void ProcessRayMultipass(int Ray, float[] Velocity, float[] Flags, float[][] Velocity1, float[][] Flags1, float[][] Velocity2, float[][] Flags2, float nyquist, float GateSize, int MinReferences, int Window)
        {
            for (int g = 0; g < Velocity.Length; g++)
            {
                if (!Valid(Velocity[g]) || Flags[g] == Done) continue;
                double sum = 0; int count = 0;
                foreach (var side in new[] { new { V = Velocity1, F = Flags1 }, new { V = Velocity2, F = Flags2 } })
                    for (int n = 0; n < side.V.Length; n++)
                        for (int k = Math.Max(0, g - Window); k <= Math.Min(side.V[n].Length - 1, g + Window); k++)
                            if (side.F[n][k] == Done && Valid(side.V[n][k])) { sum += side.V[n][k]; count++; }
                if (count == 0 || count < MinReferences) continue;
                Velocity[g] = Unfold(Velocity[g], sum / count, nyquist);
                Flags[g] = Done;
            }
        }
    }
}

/*
 * Internal Ray subtype whose constructor passes all of its arguments unchanged to the Ray base
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace GURU2.Data
{
    internal class TimeSeriesRay : Ray
    {
        public TimeSeriesRay(double Azimuth, double Elevation, DateTime Time, double GateStart, double GateSpacing, List<float[]> MomentData)
            : base(Azimuth, Elevation, Time, GateStart, GateSpacing, MomentData)
        {
        }
    }
}

/*
 * After a georeferenced PPI sweep loads, finds for each ray the farthest gate whose position is at
 * least as close to this sweep's radar as to every other listed radar. Those gate indexes are
 * stored as a 1-D texture in the mosaic binding's GateRestrictors, keyed by radar name and sweep
 * start time. An earlier entry for the same time is replaced. A null target series makes the task
 * run for sweeps from every series.
 */
using System;
using System.Collections.Generic;
using GURU2.Data;
using GURU2.GIS;
using System.Linq;
using GURU2.Operations;

namespace GURU2.Events.Tasks
{
    public class MosaicRayTask : TriggerableTask
    {
        DataSeries TargetDataSeries;
        List<DeployedRadar> MosaicRadars;
        MosaicBinding Binding;

        public MosaicRayTask(DataSeries ds, MosaicBinding Binding, List<DeployedRadar> OtherRadars)
        {
            this.Name = "Mosaic Ray Processing";
            this.TargetDataSeries = ds;
            this.Binding = Binding;
            this.MosaicRadars = OtherRadars;
        }

        public override bool ConditionsMet(Event e)
        {
            if (!(e as SweepLoadedEvent is SweepLoadedEvent evt)) return false;
            if (TargetDataSeries == null) return true;

            return (evt.DataSeries == TargetDataSeries);
        }

        public override void Run(Object e)
        {
            SweepLoadedEvent se = (e as SweepLoadedEvent);
            if (!(se.Sweep as GeoreferencedPPI is GeoreferencedPPI sw)) return;      
            var gc = new Gavaghan.Geodesy.GeodeticCalculator();
            float[] g = new float[sw.Rays.Count];

            List<Gavaghan.Geodesy.GlobalCoordinates> RadarPositions = new List<Gavaghan.Geodesy.GlobalCoordinates>();
            RadarPositions.Add(new Gavaghan.Geodesy.GlobalCoordinates(sw.RadarInfo.Latitude, sw.RadarInfo.Longitude));
            MosaicRadars.ForEach(x => RadarPositions.Add(new Gavaghan.Geodesy.GlobalCoordinates(x.Latitude, x.Longitude)));

            // Rays are sorted by azimuth, so g is indexed in azimuth order rather than stored
            // order; a ray where no gate qualifies keeps 0.
            var Rays = sw.Rays.OrderBy(x => x.Azimuth).ToList();
            for (int r = 0; r < sw.Rays.Count; r++)
            {
                double Az = Rays[r].Azimuth;
                double EL = Rays[r].Elevation;

                // Walks from the outermost gate inward and stops at the first gate where this
                // radar is nearest, with ties counted as this radar's. Example: distances of 36,
                // 38 and 50 km make that gate the limit.
                for (int gate = Rays[r].GateCount - 1; gate >= 0; gate--)
                {
                    double MaxRange = Rays[r].GetGateRange(gate);

                    BeamGeometry bg = sw.GeometryToTarget(Az, EL, MaxRange);

                    var Ranges = new List<double>();
                    RadarPositions.ForEach(x => Ranges.Add(gc.CalculateGeodeticCurve(
                        Gavaghan.Geodesy.Ellipsoid.WGS84, x, bg.FinalPosition).EllipsoidalDistance));

                    if (Ranges.Min() == Ranges[0])
                    {
                        g[r] = gate;
                        break;
                    }
                }
            }


            var mo = GURU2.Rendering.TextureObject1D.FromArray(g);

            var rid = sw.RadarInfo.Name;
            // DOW or COW names are cut to their first four characters, so DOW7A becomes DOW7 and
            // shares that key.
            if (rid.StartsWith("DOW") || rid.StartsWith("COW")) 
                rid = rid.Substring(0, 4);

            if (!Binding.GateRestrictors[rid].ContainsKey(sw.GetStartTime()))
                Binding.GateRestrictors[rid].Add(sw.GetStartTime(), mo);
            else
                Binding.GateRestrictors[rid][sw.GetStartTime()] = mo;
        }
    }
}

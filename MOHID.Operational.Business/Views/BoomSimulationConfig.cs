/*
 * Holds the settings of one spill-and-barrier simulation as a serializable data contract: a time
 * window, a spill point with an hour count, barrier anchor points with an install hour count,
 * barrier grid size and a model domain name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MOHID.Studio.Business.Views;

namespace MOHID.Operational.Business.Views
{
    [Serializable]
    [DataContract]
    public class BoomSimulationConfig
    {
        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public NamedPoint SpillPoint { get; set; }

        [DataMember]
        public int HoursToSpill { get; set; }

        [DataMember]
        public List<NamedPoint> BarrierAnchors { get; set; }

        [DataMember]
        public int HoursToInstallBarrier { get; set; }

        [DataMember]
        public int BarrierGridCells { get; set; }
        [DataMember]
        public double BarrierGridCellSize { get; set; }
        [DataMember]
        public string ModelDomainName { get; set; }

        /// <summary>
        /// Leaves every property at its default (DateTime.MinValue, null or zero) for callers that
        /// set properties afterwards.
        /// </summary>
        public BoomSimulationConfig()
        {
        }

        /// <summary>
        /// Sets six of the nine properties; BarrierGridCells, BarrierGridCellSize and
        /// ModelDomainName stay 0, 0.0 and null until assigned separately.
        /// </summary>
        public BoomSimulationConfig(DateTime startDate, DateTime endDate, NamedPoint spillPoint, int hoursToSpill, List<NamedPoint> barrierAnchors, int hoursToInstallBarrier)
        {
            StartDate = startDate;
            EndDate = endDate;
            SpillPoint = spillPoint;
            HoursToSpill = hoursToSpill;
            // Keeps the caller's list object itself, so later edits to that list show here.
            BarrierAnchors = barrierAnchors;
            HoursToInstallBarrier = hoursToInstallBarrier;
        }
    }
}

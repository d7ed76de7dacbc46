using System;

namespace CalviNor.Shared.Business.WindFrequency
{
    /// <summary>
    /// A period of characteristic wind, run as one scenario of a probabilistic simulation.
    /// </summary>
    public class WindCaracteristicPeriod
    {
        public DateTime StartInstant { get; set; }

        public DateTime EndInstant { get; set; }

        public override string ToString()
        {
            return StartInstant.ToString("yyyy-MM-dd HH:mm") + " - " + EndInstant.ToString("yyyy-MM-dd HH:mm");
        }
    }
}

using System;
using System.Globalization;
using CalviNor.Utils;
using CalviNor.VehicleTracking.Domain;

namespace CalviNor.CoastalRisk.Business
{
    /// <summary>
    /// One line of a vessel position file: MMSI, longitude, latitude, speed, course, AIS navigation status
    /// (0-15), time stamp, length, breadth and dead weight. The file gives no vessel type, so it starts as
    /// NotDefined.
    /// </summary>
    public class VesselPositionView
    {
        public string MMSI { get; set; }
        public Vessel.VesselTypes VesselType { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public double Speed { get; set; }
        public double Course { get; set; }
        public VehiclePosition.VehicleStatusTypes Status { get; set; }
        public DateTime DateTimeStamp { get; set; }
        public double DeadWeight { get; set; }

        /// <summary>
        /// Length and breadth are read by nothing further on and are not kept.
        /// </summary>
        public VesselPositionView(string mmsi, string longitude, string latitude, string speed, string course,
            string status, string dateTimeStamp, string length, string breadth, string deadWeight)
        {
            MMSI = mmsi.Trim();
            VesselType = Vessel.VesselTypes.NotDefined;
            Longitude = EnterData.ConvertToDouble(longitude);
            Latitude = EnterData.ConvertToDouble(latitude);
            Speed = EnterData.ConvertToDouble(speed);
            Course = EnterData.ConvertToDouble(course);
            Status = VehiclePosition.GetTypeFromAIVDMProtocol(Convert.ToByte(status.Trim()));
            DateTimeStamp = DateTime.Parse(dateTimeStamp, CultureInfo.InvariantCulture);
            DeadWeight = EnterData.ConvertToDouble(deadWeight);
        }
    }
}

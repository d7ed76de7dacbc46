using System;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using CalviNor.VehicleTracking.Domain;

namespace CalviNor.VehicleTracking.Business
{
    /// <summary>
    /// A vessel as read from a downloaded snapshot or details page, before it is written to a Vessel.
    /// </summary>
    public class VesselView
    {
        public string Name { get; set; }
        public string Flag { get; set; }
        public string MMSI { get; set; }
        public string IMO { get; set; }
        public int Year { get; set; }
        public double Length { get; set; }
        public double Breadth { get; set; }
        public double DeadWeight { get; set; }
        public double Draught { get; set; }
        public string Photo { get; set; }
        public Vessel.VesselTypes VesselType { get; set; }
        public VehiclePosition.VehicleStatusTypes StatusType { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public double SpeedCurrent { get; set; }
        public double SpeedHeading { get; set; }
        public string PortDestination { get; set; }
        public DateTime? PortDestinationETA { get; set; }

        /// <summary>
        /// The position as a point, x = longitude, y = latitude.
        /// </summary>
        public IPoint Position
        {
            get { return new Point(Longitude, Latitude); }
        }
    }
}

/*
 * Models a station that owns its time series and moving series as NHibernate one-to-many bags. The
 * bags are inverse, so the link is stored through each child's MonitoringStation reference;
 * AddTimeSeries and AddMovingTimeSeries set that reference before adding. The all-delete-orphan
 * cascade saves children with the station and deletes series removed from the lists. The location
 * is stored as WKT through a custom mapper and exposed again as Geometry, Latitude and Longitude.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A place where series are measured. Latitude and Longitude are the Y and X of Location.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class MonitoringStation : IMonitoringStation
    {
        public enum MonitoringStationTypes
        {
            None,
            Hidro,
            HidrometricStation,
            Hydrometric,
            Meteorology,
            Metereological,
            QualimetricStation,
            QualityStationWithMeteo,
            Reservoir,
            ReservoirWaterLevel,
            Seawater,
            Sensor,
            Sensors,
            ShellFish,
            Tides,
            Time_Serie,
            UserSensor,
            WaterStructure
        }

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        [Property]
        public virtual MonitoringStationTypes StationType { get; set; }

        // The REST answers carry Latitude and Longitude instead of the geometry.
        [IgnoreDataMember]
        [Property(Type = "PT.FrameworkIntegration.DAL.GeometryWKTMapper, PT.FrameworkIntegration.DAL")]
        public virtual IGeometry Location { get; set; }

        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(Column = "MONITORINGSTATION_ID")]
        [OneToMany(ClassType = typeof(TimeSeries))]
        public virtual IList<TimeSeries> TimeSeries { get; set; }

        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(Column = "MONITORINGSTATION_ID")]
        [OneToMany(ClassType = typeof(MovingTimeSeries))]
        public virtual IList<MovingTimeSeries> MovingTimeSeries { get; set; }

        /// <summary>
        /// Both lists start empty, so the Add methods work on a new, unsaved station.
        /// </summary>
        public MonitoringStation()
        {
            TimeSeries = new List<TimeSeries>();
            MovingTimeSeries = new List<MovingTimeSeries>();
        }

        public MonitoringStation(string name)
            : this()
        {
            Name = name;
        }

        public MonitoringStation(string name, MonitoringStationTypes stationType)
            : this(name)
        {
            StationType = stationType;
        }

        public MonitoringStation(string name, MonitoringStationTypes stationType, IGeometry location)
            : this(name, stationType)
        {
            Location = location;
        }

        /// <summary>
        /// Alias of Location, and also hidden from serialization.
        /// </summary>
        [IgnoreDataMember]
        public virtual IGeometry Geometry
        {
            get { return Location; }
            set { Location = value; }
        }

        public virtual double Latitude
        {
            // A station without a location reports 0 for both coordinates.
            get { return Location == null ? 0 : Location.Coordinate.Y; }
            // Setting replaces Location with a new Point that keeps the current longitude. On a
            // station without a location, the other coordinate starts at 0, and any non-point
            // geometry becomes a point.
            set { Location = new Point(Longitude, value); }
        }

        public virtual double Longitude
        {
            get { return Location == null ? 0 : Location.Coordinate.X; }
            // Mirror of Latitude's setter: the current latitude is kept and only X changes.
            set { Location = new Point(value, Latitude); }
        }

        public virtual void AddTimeSeries(TimeSeries timeSeries)
        {
            // The back reference must be set here because the inverse bag stores the link from the
            // child's side only.
            timeSeries.MonitoringStation = this;
            TimeSeries.Add(timeSeries);
        }

        public virtual void AddMovingTimeSeries(MovingTimeSeries movingTimeSeries)
        {
            movingTimeSeries.MonitoringStation = this;
            MovingTimeSeries.Add(movingTimeSeries);
        }

        /// <summary>
        /// The moving series of the parameter (matched by name) taken at the date, or null.
        /// </summary>
        public virtual MovingTimeSeries GetMovingTimeSeriesByParameterAndDate(Parameter parameter, DateTime date)
        {
            // Matches on the parameter's name rather than the object, so a separately loaded
            // Parameter still finds its series. The date must match to the tick, the first match
            // wins, and every moving series needs a non-null Parameter here.
            return MovingTimeSeries.FirstOrDefault(m => m.Parameter.Name == parameter.Name && m.Date == date);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}

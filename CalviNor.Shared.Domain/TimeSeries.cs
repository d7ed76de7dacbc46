using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using CalviNor.Shared.Domain.Properties;
using GeoAPI.Geometries;
using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// Values of one parameter over time, at a station (measured) or from a model domain
    /// (modelled, ModelDomainName set). Values are kept in the order they were added.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class TimeSeries
    {
        public enum TimeSeriesTypes
        {
            NotDefine,
            Unknown,
            Surface,
            Middle,
            Bottom,
            Composed,
            Hourly,
            AVERAGE,
            CUMULATIVE,
            INSTANT,
            FLOW,
            UNDEFINED,
            Background,
            Completed_depth,
            Water_column,
            HarmonicCyclic,
            Predicted
        }

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [ManyToOne(Column = "PARAMETER_ID")]
        public virtual Parameter Parameter { get; set; }

        // Left out of the REST answers, which carry MonitoringStationName: the station lists its series.
        [IgnoreDataMember]
        [ManyToOne(Column = "MONITORINGSTATION_ID")]
        public virtual MonitoringStation MonitoringStation { get; set; }

        [ManyToOne(Column = "SIMULATIONSCENARIO_ID")]
        public virtual SimulationScenario SimulationScenario { get; set; }

        [Property]
        public virtual TimeSeriesTypes TimeSeriesType { get; set; }

        /// <summary>
        /// Null for measured series.
        /// </summary>
        [Property]
        public virtual string ModelDomainName { get; set; }

        // The REST answers carry Latitude and Longitude instead of the geometry.
        [IgnoreDataMember]
        [Property(Type = "PT.FrameworkIntegration.DAL.GeometryWKTMapper, PT.FrameworkIntegration.DAL")]
        public virtual IGeometry Location { get; set; }

        [Property]
        public virtual bool SameMonitoringStationLocation { get; set; }

        [Property]
        public virtual bool IsCyclic { get; set; }

        [Bag(Inverse = true, Cascade = "all-delete-orphan", OrderBy = "Instant")]
        [Key(Column = "TIMESERIES_ID")]
        [OneToMany(ClassType = typeof(TimeSeriesValue))]
        public virtual IList<TimeSeriesValue> Values { get; set; }

        public TimeSeries()
        {
            Values = new List<TimeSeriesValue>();
        }

        public TimeSeries(MonitoringStation monitoringStation)
            : this()
        {
            MonitoringStation = monitoringStation;
        }

        public TimeSeries(Parameter parameter, TimeSeriesTypes type)
            : this()
        {
            Parameter = parameter;
            TimeSeriesType = type;
        }

        public TimeSeries(Parameter parameter, IGeometry location)
            : this()
        {
            Parameter = parameter;
            Location = location;
        }

        public TimeSeries(Parameter parameter, IGeometry location, string modelDomainName)
            : this(parameter, location)
        {
            ModelDomainName = modelDomainName;
        }

        public TimeSeries(Parameter parameter, IGeometry location, TimeSeriesTypes type)
            : this(parameter, location)
        {
            TimeSeriesType = type;
        }

        public virtual string ParameterName
        {
            get { return Parameter == null ? null : Parameter.Name; }
        }

        public virtual string MonitoringStationName
        {
            get { return MonitoringStation == null ? null : MonitoringStation.Name; }
        }

        /// <summary>
        /// The station (or model domain) name, followed by the type when one is set.
        /// </summary>
        public virtual string NameWithoutParameter
        {
            get
            {
                string name = MonitoringStationName ?? ModelDomainName;
                return TimeSeriesType == TimeSeriesTypes.NotDefine ? name : name + " (" + TimeSeriesType + ")";
            }
        }

        public virtual string Name
        {
            get { return NameWithoutParameter + " - " + ParameterName; }
        }

        public virtual double Latitude
        {
            get { return Location == null ? 0 : Location.Coordinate.Y; }
        }

        public virtual double Longitude
        {
            get { return Location == null ? 0 : Location.Coordinate.X; }
        }

        /// <summary>The first instant of the values; a query reads it from the stored values.</summary>
        [Property(Formula = "(select min(v.Instant) from TimeSeriesValue v where v.TIMESERIES_ID = ID)", Access = "readonly")]
        public virtual DateTime? StartInstant
        {
            get { return Values.Count == 0 ? (DateTime?)null : Values.Min(v => v.Instant); }
        }

        [Property(Formula = "(select max(v.Instant) from TimeSeriesValue v where v.TIMESERIES_ID = ID)", Access = "readonly")]
        public virtual DateTime? EndInstant
        {
            get { return Values.Count == 0 ? (DateTime?)null : Values.Max(v => v.Instant); }
        }

        public virtual TimeSeriesValue[] ValuesAsArray
        {
            get { return Values.ToArray(); }
        }

        public virtual void AddSeriesValue(TimeSeriesValue value)
        {
            value.TimeSeries = this;
            Values.Add(value);
        }

        public virtual void AddSeriesValues(IList<TimeSeriesValue> values)
        {
            foreach (TimeSeriesValue value in values)
                AddSeriesValue(value);
        }

        public virtual void InsertSeriesValue(int index, TimeSeriesValue value)
        {
            value.TimeSeries = this;
            Values.Insert(index, value);
        }

        /// <summary>
        /// The value leaves the list; the mapping deletes its row when the series is saved.
        /// </summary>
        public virtual void RemoveSeriesValues(TimeSeriesValue value)
        {
            Values.Remove(value);
            value.TimeSeries = null;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Each type with its display name (the type name where the resources hold none).
        /// </summary>
        public static IList<KeyValuePair<TimeSeriesTypes, string>> GetAllTypesValues()
        {
            return Enum.GetValues(typeof(TimeSeriesTypes)).Cast<TimeSeriesTypes>()
                .Select(t => new KeyValuePair<TimeSeriesTypes, string>(t, Resources.ResourceManager.GetString("StrTimeSeriesType" + t) ?? t.ToString())).ToList();
        }

        /// <summary>
        /// The type whose name or English or Portuguese display name is given; Unknown when none
        /// matches.
        /// </summary>
        public static TimeSeriesTypes GetTypesValue(string type)
        {
            foreach (TimeSeriesTypes t in Enum.GetValues(typeof(TimeSeriesTypes)))
                if (type == t.ToString() || type == Resources.ResourceManager.GetString("StrTimeSeriesType" + t)
                    || type == Resources.ResourceManager.GetString("StrTimeSeriesType" + t + "PT"))
                    return t;
            return TimeSeriesTypes.Unknown;
        }

        /// <summary>
        /// The name of the type whose name or display name is given (see GetTypesValue).
        /// </summary>
        public static string GetStringTypesValue(string type)
        {
            return GetTypesValue(type).ToString();
        }
    }
}

using CalviNor.Shared.Domain;
using NetTopologySuite.Geometries;
using NHibernate.Mapping.Attributes;

namespace CalviNor.EnvironmentalMonitoring.Domain
{
    /// <summary>
    /// Monitoring station of the Inag (SNIRH) network, with the number that the Inag site knows it by.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(MonitoringStation), DynamicUpdate = true)]
    public class InagMonitoringStation : MonitoringStation
    {
        [Property]
        virtual public long InagID { get; set; }

        /// <summary>
        /// Station code in the Inag files.
        /// </summary>
        [Property]
        virtual public string Code { get; set; }

        [Property]
        virtual public bool IsVirtualStation { get; set; }

        [Property]
        virtual public bool IsActive { get; set; }

        /// <summary>
        /// The station type as the SNIRH tool's station list shows it.
        /// </summary>
        virtual public string StationTypeName { get { return StationType.ToString(); } }

        public InagMonitoringStation()
        {
        }

        public InagMonitoringStation(string name)
            : base(name)
        {
        }

        public InagMonitoringStation(string name, string code, long inagId, double longitude, double latitude, bool isVirtualStation, bool isActive)
            : base(name)
        {
            this.Code = code;
            this.InagID = inagId;
            this.Location = new Point(longitude, latitude);
            this.IsVirtualStation = isVirtualStation;
            this.IsActive = isActive;
        }

        /// <summary>
        /// The altitude is the Z of Location.
        /// </summary>
        public InagMonitoringStation(string name, string code, long inagId, double longitude, double latitude, double altitude, bool isVirtualStation, bool isActive)
            : this(name, code, inagId, longitude, latitude, isVirtualStation, isActive)
        {
            this.Location = new Point(longitude, latitude, altitude);
        }
    }
}

using System;
using CalviNor.Shared.Domain;
using NHibernate.Mapping.Attributes;

namespace MOHID.Operational.Domain
{
    /// <summary>
    /// DynamicUpdate makes NHibernate write only changed columns in UPDATE statements. All mapped
    /// members are virtual so NHibernate can build lazy-loading proxies.
    /// </summary>
    [Serializable]
    [Class(DynamicUpdate = true)]
    public class StorageTimeSeries
    {
        /// <summary>
        /// Generator "native" lets the database choose identity, sequence or hilo, so ID stays
        /// unset until the entity is saved.
        /// </summary>
        private long _ID;
        /// <summary>
        /// Mapped to MODELDOMAIN_ID without NotNull, so a record may have no model domain.
        /// </summary>
        private ModelDomain _ModelDomain;
        /// <summary>
        /// Marked NotNull, so saving with a null value fails at the database.
        /// </summary>
        private string _WaterStructureID;
        private CalviNor.Shared.Domain.Parameter _Parameter;
        /// <summary>
        /// Mapped to STATION_ID with ClassType naming the shared MonitoringStation type; NotNull
        /// makes the schema reject a record without a station.
        /// </summary>
        private MonitoringStation _Station;  
        
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>        
        [Id(Name = "ID"), Generator(1, Class = "native")]
        public virtual long ID
        {
            get { return this._ID; }
            set { this._ID = value; }
        }

        /// <summary>
        /// Gets or sets the model domain.
        /// </summary>        
        [ManyToOne(Column = "MODELDOMAIN_ID")]
        public virtual ModelDomain ModelDomain
        {
            get { return this._ModelDomain; }
            set { this._ModelDomain = value; }
        }

        /// <summary>
        /// Gets or sets the water structure ID.
        /// </summary>
        /// <value>The water structure ID.</value>
        [Property(NotNull = true)]
        public virtual string WaterStructureID
        {
            get { return _WaterStructureID; }
            set { _WaterStructureID = value; }
        }

        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        [ManyToOne(Column = "PARAMETER_ID", ClassType = typeof(CalviNor.Shared.Domain.Parameter), NotNull = true)]
        public virtual CalviNor.Shared.Domain.Parameter Parameter
        {
            get { return this._Parameter; }
            set { this._Parameter = value; }
        }


        /// <summary>
        /// Gets or sets the station.
        /// </summary>
        /// <value>The station.</value>
        [ManyToOne(Column = "STATION_ID", ClassType = typeof(CalviNor.Shared.Domain.MonitoringStation), NotNull = true)]
        public virtual MonitoringStation Station
        {
            get { return this._Station; }
            set { this._Station = value; }
        }

       
    }
}

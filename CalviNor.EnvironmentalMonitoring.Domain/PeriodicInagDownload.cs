/*
 * Stores, through NHibernate attributes, which InagMonitoringStation and InagParameter to pair, an
 * Active flag, a BackWardHour span, a multiplication factor, a value to add and an optional
 * FlowConverter. The default constructor sets starting values; the four-argument constructor runs
 * it first, then replaces station, parameter, Active and BackWardHour.
 */
using NHibernate.Mapping.Attributes;

namespace CalviNor.EnvironmentalMonitoring.Domain
{
    /// <summary>
    /// Instrucitons to periodic inag data base download
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class PeriodicInagDownload
    {
        /// <summary>
        /// With the native generator the database assigns the key on save; before that ID keeps the
        /// long default 0.
        /// </summary>
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        virtual public long ID { get; set; }

        [ManyToOne]
        virtual public InagMonitoringStation InagMonitoringStation { get; set; }

        [ManyToOne]
        virtual public InagParameter InagParameter { get; set; }

        [Property]
        virtual public bool Active { get; set; }

        [Property]
        virtual public double BackWardHour { get; set; }

        [Property]
        virtual public double MultiplicationFactor { get; set; }

        [Property]
        virtual public double ValueToAdd { get; set; }

        [ManyToOne]
        virtual public FlowConverter FlowConverter { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public PeriodicInagDownload()
        {
            this.ValueToAdd = 0;
            this.MultiplicationFactor = 1;
            this.BackWardHour = 25;
            this.Active = true;
            this.FlowConverter = null;
        }

        /// <summary>
        /// Since this() runs first, MultiplicationFactor 1, ValueToAdd 0 and a null FlowConverter
        /// survive.
        /// </summary>
        public PeriodicInagDownload(InagMonitoringStation inagMonitStation, InagParameter inagParameter, bool active, double backWardHour)
            : this()
        {
            this.InagMonitoringStation = inagMonitStation;
            this.InagParameter = inagParameter;
            this.Active = active;
            this.BackWardHour = backWardHour;
        }

    } //End of class PeriodicInagDownload
} //End of namespace CalviNor.EnvironmentalMonitoring.Domain

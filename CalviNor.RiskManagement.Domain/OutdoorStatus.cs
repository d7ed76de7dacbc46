/*
 * Records one timestamped reading from an outdoor unit: risk level, battery, GSM signal, software
 * version, last reset time and door flag. Each reading must be linked to a RiskLevel and to its
 * Outdoor before it is persisted.
 */
using System;
using NHibernate.Mapping.Attributes;

namespace CalviNor.RiskManagement.Domain
{
    [ClassAttribute(DynamicUpdate = true)]
    public class OutdoorStatus
    {
        [IdAttribute(Name = "ID")]
        [GeneratorAttribute(1, Class = "native")]
        public virtual long ID { set; get; }

        /// <summary>
        /// Outdoor.OrderStatusList sorts readings by this value.
        /// </summary>
        [PropertyAttribute]
        public virtual DateTime UpdateDate { set; get; }

        [ManyToOneAttribute(Column = "OUTDOORRISKLEVEL_ID", NotNull = true)]
        public virtual RiskLevel RiskLevel { set; get; }

        [PropertyAttribute]
        public virtual double BatteryLevel { set; get; }

        [PropertyAttribute]
        public virtual double GSMSignal { set; get; }

        [PropertyAttribute]
        public virtual string SoftwareVersion { set; get; }

        [PropertyAttribute]
        public virtual DateTime TimeOfLastReset { set; get; }

        [PropertyAttribute]
        public virtual Boolean DoorState { set; get; }

        /// <summary>
        /// Uses the same STATUSLIST_ID column that keys Outdoor's inverse status bag, so this
        /// property alone writes the link. Because it is not-null, it must be set before saving, as
        /// Outdoor.AddNewState does.
        /// </summary>
        [ManyToOneAttribute(Name = "Outdoor", Column = "STATUSLIST_ID", NotNull = true)]//Set property name and column name for the Class- SAME TYPE ManyToOne case
        public virtual Outdoor Outdoor { set; get; }//Set property name for the Class- SAME TYPE ManyToOne case

        public OutdoorStatus()
        {
        }

        /// <summary>
        /// Leaves Outdoor null, so the reading has to be attached through Outdoor.AddNewState
        /// before it can be saved.
        /// </summary>
        public OutdoorStatus(DateTime updateDate, double battery, double gsmSignal, string swVersion
            , DateTime resetTime, Boolean door, RiskLevel rlevel)
        {
            this.UpdateDate = updateDate;
            this.BatteryLevel = battery;
            this.GSMSignal = gsmSignal;
            this.SoftwareVersion = swVersion;
            this.TimeOfLastReset = resetTime;
            this.DoorState = door;
            this.RiskLevel = rlevel;
        }

    }
}

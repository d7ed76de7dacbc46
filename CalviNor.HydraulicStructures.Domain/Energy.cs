/*
 * Describes energy costs in NHibernate-mapped entities: a tariff with its fixed terms owns one
 * active-power price per schedule type and daylight saving period, and schedules say which
 * schedule type applies at what time on which kind of day. The enum values are stored as mapped
 * properties. The static Get...Description methods turn them into display names, and the unmapped
 * description properties on prices and schedules call those methods so views show text rather than
 * enum names.
 */
using System;
using System.Collections.Generic;
using CalviNor.LogicalTests.Domain;
using NHibernate.Mapping.Attributes;

namespace CalviNor.HydraulicStructures.Domain
{
    /// <summary>
    /// An electricity tariff: fixed terms and the active power price of each schedule type.
    /// </summary>
    [Serializable]
    [Class(DynamicUpdate = true)]
    public class EnergyTariff
    {
        public enum EnergyTariffTypes { Simple, BiHourly, TriHourly, TetraHourly }

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual Guid GUID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        [Property]
        public virtual EnergyTariffTypes EnergyTariffType { get; set; }

        [Property]
        public virtual double ContractedPower { get; set; }

        [Property]
        public virtual double FixTerm { get; set; }

        [Property]
        public virtual double PowerPeakHours { get; set; }

        [Property]
        public virtual double ReactivePowerProvided { get; set; }

        [Property]
        public virtual double ReactivePowerReceived { get; set; }

        /// <summary>
        /// Inverse bag: each price's ENERGYTARIFF_ID comes from its EnergyTariff, which
        /// AddEnergyTariffPrice sets; prices removed from the list are deleted on flush, and
        /// deleting the tariff deletes its prices.
        /// </summary>
        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(1, Column = "ENERGYTARIFF_ID")]
        [OneToMany(2, ClassType = typeof(EnergyTariffPrice))]
        public virtual IList<EnergyTariffPrice> EnergyTariffPrices { get; set; }

        /// <summary>
        /// A new tariff gets a fresh GUID and an empty price list; for loaded tariffs NHibernate
        /// replaces both.
        /// </summary>
        public EnergyTariff()
        {
            GUID = Guid.NewGuid();
            EnergyTariffPrices = new List<EnergyTariffPrice>();
        }

        /// <summary>
        /// Nothing stops two prices with the same schedule type and period from both being added.
        /// </summary>
        public virtual void AddEnergyTariffPrice(EnergyTariffPrice energyTariffPrice)
        {
            EnergyTariffPrices.Add(energyTariffPrice);
            energyTariffPrice.EnergyTariff = this;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Price of the active power of a tariff in one schedule type and daylight saving period.
    /// </summary>
    [Serializable]
    [Class(DynamicUpdate = true)]
    public class EnergyTariffPrice
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual Guid GUID { get; set; }

        [ManyToOne(Column = "ENERGYTARIFF_ID", ClassType = typeof(EnergyTariff))]
        public virtual EnergyTariff EnergyTariff { get; set; }

        /// <summary>
        /// Together with EnergyTariffScheduleType this picks the period the price applies to, e.g.
        /// Summertime with ponta.
        /// </summary>
        [Property]
        public virtual EnergyTariffSchedule.DaylightSavingTimePeriodTypes DayLightSavingPeriodType { get; set; }

        [Property]
        public virtual EnergyTariffSchedule.EnergyTariffScheduleTypes EnergyTariffScheduleType { get; set; }

        [Property]
        public virtual double ActivePower { get; set; }

        /// <summary>
        /// Not mapped: recomputed from the stored enum on each read, with the same names
        /// EnergyTariffSchedule shows.
        /// </summary>
        public virtual string DayLightSavingPeriodTypeDescription { get { return EnergyTariffSchedule.GetDaylightSavingTimePeriodTypeDescription(DayLightSavingPeriodType); } }

        public virtual string EnergyTariffScheduleTypeDescription { get { return EnergyTariffSchedule.GetEnergyTariffScheduleTypeTypeDescription(EnergyTariffScheduleType); } }

        public EnergyTariffPrice()
        {
            GUID = Guid.NewGuid();
        }

        public EnergyTariffPrice(EnergyTariffSchedule.DaylightSavingTimePeriodTypes dayLightSavingPeriodType, EnergyTariffSchedule.EnergyTariffScheduleTypes energyTariffScheduleType, double activePower) : this()
        {
            DayLightSavingPeriodType = dayLightSavingPeriodType;
            EnergyTariffScheduleType = energyTariffScheduleType;
            ActivePower = activePower;
        }
    }

    /// <summary>
    /// The tariff schedule type in force from TimeStart to TimeEnd (time of day) on a kind of day, in
    /// summer or in winter time.
    /// </summary>
    [Serializable]
    [Class(DynamicUpdate = true)]
    public class EnergyTariffSchedule
    {
        /// <summary>
        /// From the most to the least expensive (peak to off-peak).
        /// </summary>
        public enum EnergyTariffScheduleTypes { ponta, cheias, vazio, superVazio }

        /// <summary>
        /// Summertime is daylight saving time.
        /// </summary>
        public enum DaylightSavingTimePeriodTypes { Summertime, Wintertime }

        /// <summary>
        /// The name of the schedule type ("Ponta", "Cheias", "Vazio Normal", "Super Vazio").
        /// </summary>
        public static string GetEnergyTariffScheduleTypeTypeDescription(EnergyTariffScheduleTypes type)
        {
            // Any value other than the first three, including one cast from an out-of-range
            // number, reads "Super Vazio".
            switch (type)
            {
                case EnergyTariffScheduleTypes.ponta: return "Ponta";
                case EnergyTariffScheduleTypes.cheias: return "Cheias";
                case EnergyTariffScheduleTypes.vazio: return "Vazio Normal";
                default: return "Super Vazio";
            }
        }

        public static string GetDaylightSavingTimePeriodTypeDescription(DaylightSavingTimePeriodTypes type)
        {
            // Every value but Summertime reads "Wintertime".
            return type == DaylightSavingTimePeriodTypes.Summertime ? "Summertime" : "Wintertime";
        }

        public static string GetDayOfWeekTypeDescription(DayOfWeekTypes type)
        {
            // Only Sunday and Saturday are named; every other DayOfWeekTypes value reads
            // "Workday".
            return type == DayOfWeekTypes.Sunday ? "Sunday" : type == DayOfWeekTypes.Saturday ? "Saturday" : "Workday";
        }

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual EnergyTariffScheduleTypes EnergyTariffScheduleType { get; set; }

        [Property]
        public virtual DaylightSavingTimePeriodTypes DaylightSavingTimePeriod { get; set; }

        /// <summary>
        /// DayOfWeekTypes comes from CalviNor.LogicalTests.Domain, which is why that namespace is
        /// imported.
        /// </summary>
        [Property]
        public virtual DayOfWeekTypes DayOfWeek { get; set; }

        /// <summary>
        /// Only the time of day is shown; the formatted properties below drop the date.
        /// </summary>
        [Property]
        public virtual DateTime TimeStart { get; set; }

        [Property]
        public virtual DateTime TimeEnd { get; set; }

        [Property]
        public virtual int MaximumPumpingDays { get; set; }

        [Property]
        public virtual int MaximumStartStopPerYear { get; set; }

        [Property]
        public virtual int ScheduleAnnualRepetitions { get; set; }

        public virtual string EnergyTariffScheduleTypeDescription { get { return GetEnergyTariffScheduleTypeTypeDescription(EnergyTariffScheduleType); } }

        public virtual string DaylightSavingTimePeriodDescription { get { return GetDaylightSavingTimePeriodTypeDescription(DaylightSavingTimePeriod); } }

        public virtual string DayOfWeekDescription { get { return GetDayOfWeekTypeDescription(DayOfWeek); } }

        /// <summary>
        /// "HH:mm" gives the 24-hour time with two-digit hours, e.g. 7:05 in the evening reads
        /// "19:05" and 7:05 in the morning "07:05".
        /// </summary>
        public virtual string TimeStartFormated { get { return TimeStart.ToString("HH:mm"); } }

        public virtual string TimeEndFormated { get { return TimeEnd.ToString("HH:mm"); } }
    }
}

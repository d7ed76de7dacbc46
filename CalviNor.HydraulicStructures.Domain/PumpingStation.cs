/*
 * Groups pumps into a station, mapped by NHibernate as a joined subclass of WaterObjectConnector.
 * The station holds accumulated energy in kWh and euros, an energy price series, a tariff name and
 * an optional fixed delivery level. It owns its Pumps bag, and AddPump sets both ends of the
 * pump–station link. ActivePumpsBinding offers a filtered view of the active pumps for property
 * grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CalviNor.Generic;
using CalviNor.LogicalTests.Domain;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NHibernate.Mapping.Attributes;
using CalviNor.Shared.Domain;

namespace CalviNor.HydraulicStructures.Domain
{

    [Serializable]
    [TypeConverter(typeof(ListExpandableConverter))]
    [JoinedSubclassAttribute(ExtendsType = typeof(WaterObjectConnector), DynamicUpdate = true)]
    [KeyAttribute(Column = "ID")]
    public class PumpingStation : WaterObjectConnector, IEnergy
    {
        #region Fields

        private IList<Pump> pumps;
        private bool pumpsToFixedLevel;
        private double fixedLevel;
        private double accumlateEnergyKWh;
        private double accumulateEnergyEuros;
        private TimeSeries energyPricesSeries;

        private bool externalReforcingOn;
        private string energyTariffName;

        #endregion

        #region Properties

        /// <summary>
        /// The bag is inverse, so NHibernate saves the link from each Pump's PumpingStation
        /// property, not from this list. The all-delete-orphan cascade applies every operation to
        /// the pumps and deletes any pump removed from the list.
        /// </summary>
        [BagAttribute(Name = "Pumps", Inverse = true, Cascade = "all-delete-orphan")]
        [NHibernate.Mapping.Attributes.Key(1, Column = "PUMP_ID")]
        [System.ComponentModel.Browsable(false)]
        [OneToManyAttribute(2, ClassType = typeof(Pump))]
        public virtual IList<Pump> Pumps
        {
            get { return pumps; }
            set { this.pumps = value; }
        }

        [System.ComponentModel.Description("The pumps inside of the Pumping Station")]
        [DisplayName("Active Pumps")]
        [TypeConverter(typeof(ListConverter<Pump>))]
        public virtual BindingList<Pump> ActivePumpsBinding
        {
            get
            {
                // Builds a new list on each read from the pumps whose status is exactly Active, so
                // Reserve, Undefined and other statuses are left out. Adding to or removing from
                // the returned list does not change Pumps, although the pump objects themselves
                // are shared.
                return
                    new BindingList<Pump>(
                        Pumps.Where(x => x.PumpStatusType == Pump.PumpStatusTypes.Active).ToList());
            }
        }

        [System.ComponentModel.Description("If the pump pumps to a fixed height")]
        [PropertyAttribute]
        [DisplayName("Pumps to fixed level")]
        public virtual bool PumpsToFixedLevel
        {
            get { return this.pumpsToFixedLevel; }
            set { this.pumpsToFixedLevel = value; }
        }

        [PropertyAttribute]
        [System.ComponentModel.Description("The fixed level to which the water is elevated")]
        [DisplayName("Fixed Level [m]")]
        public virtual double FixedLevel
        {
            get { return this.fixedLevel; }
            set { this.fixedLevel = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual double AccumlateEnergyKWh
        {
            get
            {
                return accumlateEnergyKWh;
            }
            set
            {
                this.accumlateEnergyKWh = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual double AccumulateEnergyEuros
        {
            get
            {
                return accumulateEnergyEuros;
            }
            set
            {
                this.accumulateEnergyEuros = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual TimeSeries EnergyPricesSeries
        {
            get { return energyPricesSeries; }
            set { energyPricesSeries = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual bool ExternalReforcingOn
        {
            get { return externalReforcingOn; }
            set { externalReforcingOn = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual string EnergyTariffName
        {
            get { return energyTariffName; }
            set { energyTariffName = value; }
        }

        #endregion

        #region Constructors

        public PumpingStation()
        {
            // The list is created here so that AddPump and ActivePumpsBinding work on a new
            // station before anything is loaded.
            Pumps = new List<Pump>();

            this.AccumulateEnergyEuros = 0;
            this.AccumlateEnergyKWh = 0;
            
            // WriteTimeSeries comes from the base class and starts true for every new station.
            this.WriteTimeSeries = true;
            this.PumpsToFixedLevel = false;
        }

        #endregion

        public PumpingStation(string name) : this() 
        {
            Name = name;
        }

        #region Methods

        public virtual void AddPump(Pump pump)
        {
            // Both sides are set because the inverse mapping persists the pump's PumpingStation,
            // and that mapping also requires it to be non-null. The list does not reject
            // duplicates, so adding the same pump twice lists it twice.
            this.Pumps.Add(pump);
            pump.PumpingStation = this;
        }

        #endregion
    }
}

/*
 * Models a pump belonging to a pumping station: nominal flow and head, status and speed types,
 * efficiency, three curve coefficients, start and stop conditions, energy balances and
 * optimisation results. NHibernate maps it as a joined subclass of WaterStructure keyed by ID,
 * with a required many-to-one link to its PumpingStation through PUMP_ID. Two static helpers turn
 * text labels into status and speed values, falling back to Undefined. Every constructor starts a
 * pump Stopped with an empty energy-balance list.
 */
using System;
using System.Collections.Generic;
using CalviNor.LogicalTests.Domain;
using NHibernate.Mapping.Attributes;
using CalviNor.Generic;
using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
    [JoinedSubclassAttribute(ExtendsType = typeof(WaterStructure), DynamicUpdate = true)]
    [KeyAttribute(Column = "ID")]
    [System.ComponentModel.TypeConverter(typeof(ListExpandableConverter))]
    public class Pump : WaterStructure, IManageableObject
    {
        #region Enums

        /// <summary>
        /// ON and OFF are aliases with the same values as Pumping and Stopped, so ON == Pumping
        /// compares true.
        /// </summary>
        public enum PumpStates
        {
            Pumping = 1,
            Stopped = 2,
            ON = Pumping, OFF = Stopped
        }

        /// <summary>
        /// The members after Undefined take the next values in order: Inactive is 100, manual is
        /// 101 and off is 102.
        /// </summary>
        public enum PumpStatusTypes
        {
            Active = 1,
            Reserve = 2,
            Undefined = 99,
            Inactive, manual, off
        }

        public enum PumpSpeedTypes
        {
            Continued = 1,
            Variable = 2,
            Undefined = 99
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Matches exact, case-sensitive text in two languages. "Activa" and "Active" give Active,
        /// and "Reserva" and "Reserve" give Reserve. Any other text, including null or "Inactive",
        /// gives Undefined.
        /// </summary>
        public static PumpStatusTypes GetPumpStatusTypeValue(string name)
        {
            switch (name)
            {
                case "Activa":
                case "Active": return PumpStatusTypes.Active;
                case "Reserva":
                case "Reserve": return PumpStatusTypes.Reserve;
            }

            return PumpStatusTypes.Undefined;
        }

        /// <summary>
        /// Works like GetPumpStatusTypeValue: "Continua" or "Continue" map to Continued, "Variavel"
        /// or "Variable" map to Variable, and any other text or null maps to Undefined.
        /// </summary>
        public static PumpSpeedTypes GetPumpSpeedTypeValue(string name)
        {
            switch (name)
            {
                case "Continua":
                case "Continue": return PumpSpeedTypes.Continued;
                case "Variavel":
                case "Variable": return PumpSpeedTypes.Variable;
            }

            return PumpSpeedTypes.Undefined;
        }


        #endregion

        #region Fields

        private IList<EnergyBalance> energyBalances;
        private double nominalFlow;
        private double nominalHeight;
        /// <summary>
        /// The constructors leave this at 0, which is no named status, so PumpStatusType reads 0
        /// until it is set or loaded.
        /// </summary>
        private PumpStatusTypes pumpStatusType;
        private double headLoss;
        private double efficiency;
        private double coeficientA;
        private double coeficientB;
        private double coeficientC;
        private LogicalTest startOperationCondition;
        private LogicalTest stopOperationCondition;

        private PumpStates pumpState;

        private PumpingStation pumpingStation;

        /// <summary>
        /// Consumo energético em suporte a tempo de ligação efectivo do bombeamento saído [kwatt]
        /// </summary>
        private double currentEnergyConsumption;

        private bool isOptimized;
        private double optimizedFlow;

        //Cota da Actividade

        private double optimizedLevel;

        #endregion

        #region Properties

        [System.ComponentModel.Browsable(false)]
        public virtual IList<EnergyBalance> EnergyBalances
        {
            get { return energyBalances; }
            set { this.energyBalances = value; }
        }

        [PropertyAttribute]
        public virtual double NominalFlow
        {
            get { return nominalFlow; }
            set { this.nominalFlow = value; }
        }

        [PropertyAttribute]
        public virtual double NominalHeight
        {
            get { return nominalHeight; }
            set { this.nominalHeight = value; }
        }

        [PropertyAttribute]
        public virtual PumpStatusTypes PumpStatusType
        {
            get { return pumpStatusType; }
            set { this.pumpStatusType = value; }
        }


        /// <summary>
        /// A stored 0 means no origin id was set, and the getter then falls back to this pump's own
        /// ID. Example: a pump created with ID 42 reports 42. A copy whose powerPlantId was set to
        /// 42 keeps reporting 42, whatever its own ID is.
        /// </summary>
        private long powerPlantId;

        /// <summary>
        /// Identifies the pump when databases are synchronized: its ID in the database where it was created
        /// (kept by its copies).
        /// </summary>
        [PropertyAttribute]
        public virtual long PowerPlantId { get { return powerPlantId != 0 ? powerPlantId : ID; } set { powerPlantId = value; } }

        [PropertyAttribute]
        public virtual double HeadLoss
        {
            get { return headLoss; }
            set { headLoss = value; }
        }

        [PropertyAttribute]
        public virtual double Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }

        public virtual double CoeficientA
        {
            get { return coeficientA; }
            set { coeficientA = value; }
        }

        public virtual double CoeficientB
        {
            get { return coeficientB; }
            set { coeficientB = value; }
        }

        public virtual double CoeficientC
        {
            get { return coeficientC; }
            set { coeficientC = value; }
        }

        /// <summary>
        /// This property is hidden from property grids, while StopOperationCondition below is
        /// shown.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public virtual LogicalTest StartOperationCondition
        {
            get { return startOperationCondition; }
            set { startOperationCondition = value; }
        }

        public virtual LogicalTest StopOperationCondition
        {
            get { return stopOperationCondition; }
            set { stopOperationCondition = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual PumpStates PumpState
        {
            get { return pumpState; }
            set { pumpState = value; }
        }

        /// <summary>
        /// Pumping station wich the pump belongs
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [ManyToOneAttribute(Column = "PUMP_ID", ClassType = typeof(PumpingStation), NotNull = true, Lazy = Laziness.Proxy)]
        public virtual PumpingStation PumpingStation
        {
            // The mapping marks PUMP_ID as not null and loads the station lazily as a proxy, so a
            // pump needs a station before it is saved. PumpingStation.AddPump sets this link.
            get { return pumpingStation; }
            set { pumpingStation = value; }
        }

        /// <summary>
        /// Consumo energético em suporte a tempo de ligação efectivo do bombeamento saído [kwatt]
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public virtual double CurrentEnergyConsumption
        {
            get { return currentEnergyConsumption; }
            set { this.currentEnergyConsumption = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual bool IsOptimized
        {
            get { return isOptimized; }
            set { isOptimized = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual double OptimizedFlow
        {
            get { return optimizedFlow; }
            set { this.optimizedFlow = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual double OptimizedLevel
        {
            get { return optimizedLevel; }
            set { this.optimizedLevel = value; }
        }

        #endregion

        #region Constructors

        public Pump()
        {
            // New pumps start Stopped rather than at the enum default of 0, which is no named
            // state. EnergyBalances starts as an empty list rather than null.
            PumpState = PumpStates.Stopped;
            EnergyBalances = new List<EnergyBalance>();
        }

        public Pump(string description, Pipe pipe)
            : this()
        {
            Description = description;
        }

        /// <summary>
        /// Sets the inherited element id, description and point location after the shared
        /// initialisation.
        /// </summary>
        public Pump(int id, string description, IPoint geometry)
            : this()
        {
            ElementId = id;
            Description = description;
            Geometry = geometry;
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using CalviNor.LogicalTests.Domain;
using CalviNor.Shared.Domain;
using NHibernate.Mapping.Attributes;

namespace CalviNor.HydraulicStructures.Domain
{
    /// <summary>
    /// A structure that moves water from one container (From) to another (To): gates, pumping stations,
    /// power plants, free-flow links. CurrentFlowOld and CurrentFlowNew are the flows at the start and
    /// the end of the model time step.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(WaterStructure), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public abstract class WaterObjectConnector : WaterStructure
    {
        /// <summary>
        /// The names with an underscore or in lower case are other names of the same types; Pump and Turbine name the
        /// connectors with energy (pumping stations and power plants).
        /// </summary>
        public enum ConnectorTypes { AutomaticGate, ManualGate, PumpingStation, PowerPlant, FreeFlowConnector, Gates, Pump = PumpingStation, Turbine = PowerPlant, Automatic_Gate = AutomaticGate, Manual_Gate = ManualGate, Pumping_Station = PumpingStation, pumping_station = PumpingStation, power_plant = PowerPlant }

        [Property]
        public virtual ConnectorTypes ConnectorType { get; set; }

        [ManyToOne(Column = "WATERCONTAINER_FROM_ID", ClassType = typeof(WaterContainer), Fetch = FetchMode.Select)]
        public virtual WaterContainer From { get; set; }

        [ManyToOne(Column = "WATERCONTAINER_TO_ID", ClassType = typeof(WaterContainer), Fetch = FetchMode.Select)]
        public virtual WaterContainer To { get; set; }

        [ManyToOne(Column = "ENERGYTARIFF_ID", ClassType = typeof(EnergyTariff))]
        public virtual EnergyTariff EnergyTariff { get; set; }

        [Property]
        public virtual double MaximumFlow { get; set; }

        private long waterStructureId;

        /// <summary>
        /// Identifies the structure when databases are synchronized: its ID in the database where it was
        /// created (kept by its copies).
        /// </summary>
        [Property]
        public virtual long WaterStructureId { get { return waterStructureId != 0 ? waterStructureId : ID; } set { waterStructureId = value; } }

        public virtual bool WriteTimeSeries { get; set; }

        public virtual double CurrentFlowOld { get; set; }

        public virtual double CurrentFlowNew { get; set; }

        public virtual TimeSeries TimeSeries { get; set; }

        public virtual WaterStructure UpstreamObject { get { return From; } }

        public virtual WaterStructure DownstreamObject { get { return To; } }
    }

    /// <summary>
    /// A gate: its flow moves towards the target by at most MaxdQdT per second.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(WaterObjectConnector), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public abstract class Gate : WaterObjectConnector
    {
        public enum GateStatusTypes { FULLYCLOSED, OPENINGGATE, OPENGATESTOPPED, CLOSINGGATE }

        /// <summary>
        /// Seconds the gate takes to open fully.
        /// </summary>
        [Property]
        public virtual double OpenClosingTime { get; set; }

        [Property]
        public virtual bool OpenGradually { get; set; }

        [Property]
        public virtual double OpeningArea { get; set; }

        public virtual GateStatusTypes GateStatus { get; set; }

        public virtual bool IsOptimized { get; set; }

        public virtual double OptimizedFlow { get; set; }

        /// <summary>
        /// Largest flow change per second: MaximumFlow over OpenClosingTime when the gate opens
        /// gradually, else unbounded (the gate moves in one step).
        /// </summary>
        public virtual double MaxdQdT
        {
            get { return OpenGradually && OpenClosingTime > 0 ? MaximumFlow / OpenClosingTime : double.PositiveInfinity; }
        }

        protected Gate()
        {
            GateStatus = GateStatusTypes.FULLYCLOSED;
        }

        /// <summary>
        /// Raises the flow from CurrentFlowOld by MaxdQdT * timeStep, up to MaximumFlow.
        /// </summary>
        public virtual void OpenGate(double timeStep)
        {
            if (CurrentFlowOld + MaxdQdT * timeStep >= MaximumFlow)
            {
                CurrentFlowNew = MaximumFlow;
                GateStatus = GateStatusTypes.OPENGATESTOPPED;
            }
            else
            {
                CurrentFlowNew = CurrentFlowOld + MaxdQdT * timeStep;
                GateStatus = GateStatusTypes.OPENINGGATE;
            }
        }

        /// <summary>
        /// Lowers the flow from CurrentFlowOld by MaxdQdT * timeStep, down to zero.
        /// </summary>
        public virtual void CloseGate(double timeStep)
        {
            if (CurrentFlowOld - MaxdQdT * timeStep <= 0)
            {
                CurrentFlowNew = 0;
                GateStatus = GateStatusTypes.FULLYCLOSED;
            }
            else
            {
                CurrentFlowNew = CurrentFlowOld - MaxdQdT * timeStep;
                GateStatus = GateStatusTypes.CLOSINGGATE;
            }
        }
    }

    /// <summary>
    /// A gate opened and closed by its start and stop conditions.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(Gate), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public class ManualGate : Gate, IManageableObject
    {
        public virtual LogicalTest StartOperationCondition { get; set; }
        public virtual LogicalTest StopOperationCondition { get; set; }
    }

    /// <summary>
    /// A gate that follows the flow required downstream.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(Gate), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public class AutomaticGate : Gate
    {
    }

    /// <summary>
    /// An open link whose flow follows the level difference, up to MaximumFlow.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(WaterObjectConnector), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public class FreeFlowConnector : WaterObjectConnector
    {
    }

    /// <summary>
    /// A hydroelectric plant: its turbines take the flow from From to To.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(WaterObjectConnector), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public class PowerPlant : WaterObjectConnector, IEnergy
    {
        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(1, Column = "POWERPLANT_ID")]
        [OneToMany(2, ClassType = typeof(Turbine))]
        public virtual IList<Turbine> Turbines { get; set; }

        public virtual string EnergyTariffName { get; set; }

        public virtual bool ExternalReforcingOn { get; set; }

        public virtual double CurrentTurbinedFlow { get; set; }

        public PowerPlant()
        {
            Turbines = new List<Turbine>();
        }

        public virtual void AddTurbine(Turbine turbine)
        {
            Turbines.Add(turbine);
            turbine.PowerPlant = this;
        }
    }

    /// <summary>
    /// A turbine of a power plant; its curve gives the generator output (kW) for each flow.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(WaterStructure), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public class Turbine : WaterStructure, IManageableObject
    {
        public enum TurbineTypes { Reaction, Impulse }

        /// <summary>
        /// Available is another name of Active.
        /// </summary>
        public enum TurbineStatusTypes { Active, manual, off, Available = Active }

        public enum TurbineStates { OFF, ON }

        [ManyToOne(Column = "POWERPLANT_ID", ClassType = typeof(PowerPlant), Fetch = FetchMode.Select)]
        public virtual PowerPlant PowerPlant { get; set; }

        private long turbineId;

        /// <summary>
        /// Identifies the turbine when databases are synchronized: its ID in the database where it was created
        /// (kept by its copies).
        /// </summary>
        [Property]
        public virtual long TurbineId { get { return turbineId != 0 ? turbineId : ID; } set { turbineId = value; } }

        /// <summary>
        /// The turbine's identity across databases (TurbineId).
        /// </summary>
        public override long Id { get { return TurbineId; } }

        [Property]
        public virtual double NominalFlow { get; set; }

        [Property]
        public virtual double NominalHeight { get; set; }

        [Property]
        public virtual double AxisLevel { get; set; }

        [Property]
        public virtual TurbineTypes TurbineType { get; set; }

        [Property]
        public virtual TurbineStatusTypes TurbineStatusType { get; set; }

        public virtual IList<TurbineEfficency> TurbineEfficiencies { get; set; }

        public virtual TurbineStates TurbineState { get; set; }

        public virtual double CurrentEnergyProduction { get; set; }

        public virtual bool IsOptimized { get; set; }

        public virtual double OptimizedFlow { get; set; }

        public virtual LogicalTest StartOperationCondition { get; set; }
        public virtual LogicalTest StopOperationCondition { get; set; }

        public Turbine()
        {
            TurbineEfficiencies = new List<TurbineEfficency>();
        }

        public virtual void AddTurbineEfficiency(TurbineEfficency turbineEfficency)
        {
            TurbineEfficiencies.Add(turbineEfficency);
        }
    }

    /// <summary>
    /// A point of a turbine curve: generator output (kW) at a flow.
    /// </summary>
    [Serializable]
    public class TurbineEfficency
    {
        public virtual double Flow { get; set; }
        public virtual double GeneratorOutputInKW { get; set; }

        public TurbineEfficency(double flow, double generatorOutputInKW)
        {
            Flow = flow;
            GeneratorOutputInKW = generatorOutputInKW;
        }
    }
}

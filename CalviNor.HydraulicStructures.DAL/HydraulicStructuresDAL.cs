/*
 * Groups one data access object per domain entity behind a single facade, so callers reach every
 * repository through one object. The constructor builds each child over the same session scope
 * instance, so all of them run through one shared scope. The facade keeps no reference to the
 * scope itself; only the children receive it. Adding an entity means declaring a property and
 * assigning it in the constructor, or it stays null.
 */
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.DAL
{
	/// <summary>
	/// Implements IHydraulicStructuresDAL purely as a container: it declares no methods, only the
	/// set of child DAL properties.
	/// </summary>
	public class HydraulicStructuresDAL : IHydraulicStructuresDAL
	{
		/// <summary>
		/// Every property has a public setter, so any entry can be replaced by another
		/// implementation of its interface after construction; the constructor fills all 33.
		/// </summary>
		public  ICropGroupDAL            CropGroup                { get; set; }
		public  IAutomaticGateDAL        AutomaticGate            { get; set; }
		public  IChannelDAL              Channel                  { get; set; }
		public  IChannelReachDAL         ChannelReach             { get; set; }
		public  ICrossSectionDAL         CrossSection             { get; set; }
		public  ICultivatedAreaDAL       CultivatedArea           { get; set; }
		public  ICropDAL                 Crop                     { get; set; }
		public  IEnergyTariffDAL         EnergyTariff             { get; set; }
		public  IEnergyTariffPriceDAL    EnergyTariffPrice        { get; set; }
		public  IEnergyTariffScheduleDAL EnergyTariffSchedule     { get; set; }
		public  IGateDAL                 Gate                     { get; set; }
		/// <summary>
		/// Holds the GenericWaterConsumerDAL; callers reach it under the name GenericWaterConsume.
		/// </summary>
		public  IGenericWaterConsumerDAL GenericWaterConsume      { get; set; }
		public  IIrrigationMethodDAL     IrrigationMethod         { get; set; }
		public  IIrrigationUnitDAL       IrrigationUnit           { get; set; }
		public  IManualGateDAL           ManualGate               { get; set; }
		public  INodeDAL                 Node                     { get; set; }
		public  IPipeDAL                 Pipe                     { get; set; }
		public  IPowerPlantDAL           PowerPlant               { get; set; }
		public  IPumpDAL                 Pump                     { get; set; }
		public  IPumpingStationDAL       PumpingStation           { get; set; }
		public  IReservoirDAL            Reservoir                { get; set; }
		public  ISubSystemDAL            SubSystem                { get; set; }
		public  ITurbineDAL              Turbine                  { get; set; }
		public  IValleyDamedReservoirDAL ValleyDamedReservoir     { get; set; }
		public  IVolumeStorageDAL        VolumeStorage            { get; set; }
		public  IVolumeStorageValueDAL   VolumeStorageValue       { get; set; }
		public  IWaterConsumerDAL        WaterConsumer            { get; set; }
		public  IWaterContainerDAL       WaterContainer           { get; set; }
		public  IWaterNeedsDAL           WaterNeeds               { get; set; }
		public  IWaterObjectConnectorDAL WaterObjectConnector     { get; set; }
		public  IWaterStructureDAL       WaterStructure           { get; set; }
		public  IWaterStructureInSubSystemDAL       WaterStructureInSubSystem           { get; set; }
		public  IWaterSystemDAL WaterSystem           { get; set; }

		/// <summary>
		/// There is no parameterless constructor, so a facade can exist only once a session scope
		/// is open. Each child receives that same instance, and nothing besides the child objects
		/// is kept.
		/// </summary>
		public HydraulicStructuresDAL(ISessionScope scope)
		{
			// No child is given another child, so these assignments do not depend on one another
			// and can be reordered.
			CropGroup = new CropGroupDAL(scope);
			AutomaticGate = new AutomaticGateDAL(scope);
			Channel = new ChannelDAL(scope);
			ChannelReach = new ChannelReachDAL(scope);
			CrossSection = new CrossSectionDAL(scope);
			CultivatedArea = new CultivatedAreaDAL(scope);
			Crop = new CropDAL(scope);
			EnergyTariff = new EnergyTariffDAL(scope);
			EnergyTariffPrice = new EnergyTariffPriceDAL(scope);
			EnergyTariffSchedule = new EnergyTariffScheduleDAL(scope);
			Gate = new GateDAL(scope);
			GenericWaterConsume = new GenericWaterConsumerDAL(scope);
			IrrigationMethod = new IrrigationMethodDAL(scope);
			IrrigationUnit = new IrrigationUnitDAL(scope);
			ManualGate = new ManualGateDAL(scope);
			Node = new NodeDAL(scope);
			Pipe = new PipeDAL(scope);
			PowerPlant = new PowerPlantDAL(scope);
			Pump = new PumpDAL(scope);
			PumpingStation = new PumpingStationDAL(scope);
			Reservoir = new ReservoirDAL(scope);
			SubSystem = new SubSystemDAL(scope);
			Turbine = new TurbineDAL(scope);
			ValleyDamedReservoir = new ValleyDamedReservoirDAL(scope);
			VolumeStorage = new VolumeStorageDAL(scope);
			VolumeStorageValue = new VolumeStorageValueDAL(scope);
			WaterConsumer = new WaterConsumerDAL(scope);
			WaterContainer = new WaterContainerDAL(scope);
			WaterNeeds = new WaterNeedsDAL(scope);
			WaterObjectConnector = new WaterObjectConnectorDAL(scope);
			WaterStructure = new WaterStructureDAL(scope);
			WaterStructureInSubSystem = new WaterStructureInSubSystemDAL(scope);
			WaterSystem = new WaterSystemDAL(scope);
		}
	}
}

/*
 * Gathers one data access object per entity type under a single contract, so a caller holding this
 * object reaches every repository through it instead of building each one. Each property has a
 * setter, so an implementation or its creator assigns the repositories, and any left unassigned
 * are whatever the implementation leaves there.
 */
namespace CalviNor.HydraulicStructures.DAL
{
    public interface IHydraulicStructuresDAL
    {
        IAutomaticGateDAL AutomaticGate { get; set; }
        IChannelDAL Channel { get; set; }
        IChannelReachDAL ChannelReach { get; set; }
        /// <summary>
        /// Typed as ICropGroupDAL rather than the generic base, so callers also get
        /// GetAllWithWaterNeeds.
        /// </summary>
        ICropGroupDAL CropGroup { get; set; }
        ICropDAL Crop { get; set; }
        ICrossSectionDAL CrossSection { get; set; }
        ICultivatedAreaDAL CultivatedArea { get; set; }
        IEnergyTariffDAL EnergyTariff { get; set; }
        IEnergyTariffPriceDAL EnergyTariffPrice { get; set; }
        IEnergyTariffScheduleDAL EnergyTariffSchedule { get; set; }
        IGateDAL Gate { get; set; }
        IGenericWaterConsumerDAL GenericWaterConsume { get; set; }
        IIrrigationMethodDAL IrrigationMethod { get; set; }
        /// <summary>
        /// Exposes the block, sub-block and by-type queries declared on IIrrigationUnitDAL.
        /// </summary>
        IIrrigationUnitDAL IrrigationUnit { get; set; }
        IManualGateDAL ManualGate { get; set; }
        INodeDAL Node { get; set; }
        IPipeDAL Pipe { get; set; }
        IPowerPlantDAL PowerPlant { get; set; }
        IPumpDAL Pump { get; set; }
        IPumpingStationDAL PumpingStation { get; set; }
        IReservoirDAL Reservoir { get; set; }
        ISubSystemDAL SubSystem { get; set; }
        ITurbineDAL Turbine { get; set; }
        IValleyDamedReservoirDAL ValleyDamedReservoir { get; set; }
        IVolumeStorageDAL VolumeStorage { get; set; }
        IVolumeStorageValueDAL VolumeStorageValue { get; set; }
        IWaterConsumerDAL WaterConsumer { get; set; }
        IWaterContainerDAL WaterContainer { get; set; }
        IWaterNeedsDAL WaterNeeds { get; set; }
        /// <summary>
        /// Exposes the query limited to pumping-station and power-plant connectors.
        /// </summary>
        IWaterObjectConnectorDAL WaterObjectConnector { get; set; }
        IWaterStructureDAL WaterStructure { get; set; }
        IWaterStructureInSubSystemDAL WaterStructureInSubSystem { get; set; }
        IWaterSystemDAL WaterSystem { get; set; }
    }
}

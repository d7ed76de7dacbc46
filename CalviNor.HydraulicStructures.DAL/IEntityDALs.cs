/*
 * Each contract below pins IDALBase to one domain entity and declares nothing of its own, so
 * everything a caller can do through it is what IDALBase offers for that type.
 */
using CalviNor.HydraulicStructures.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.DAL
{
    // The data access contracts of the entities that need no query of their own.
    public interface IAutomaticGateDAL : IDALBase<AutomaticGate> { }
    public interface IChannelDAL : IDALBase<Channel> { }
    public interface IChannelReachDAL : IDALBase<ChannelReach> { }
    public interface ICropDAL : IDALBase<Crop> { }
    public interface ICrossSectionDAL : IDALBase<CrossSection> { }
    public interface ICultivatedAreaDAL : IDALBase<CultivatedArea> { }
    /// <summary>
    /// The tariff, price and schedule contracts match the three entities of the energy domain;
    /// prices reach their tariff through ENERGYTARIFF_ID.
    /// </summary>
    public interface IEnergyTariffDAL : IDALBase<EnergyTariff> { }
    public interface IEnergyTariffPriceDAL : IDALBase<EnergyTariffPrice> { }
    public interface IEnergyTariffScheduleDAL : IDALBase<EnergyTariffSchedule> { }
    public interface IGateDAL : IDALBase<Gate> { }
    public interface IGenericWaterConsumerDAL : IDALBase<GenericWaterConsumer> { }
    public interface IIrrigationMethodDAL : IDALBase<IrrigationMethod> { }
    public interface IManualGateDAL : IDALBase<ManualGate> { }
    public interface INodeDAL : IDALBase<Node> { }
    public interface IPipeDAL : IDALBase<Pipe> { }
    public interface IPowerPlantDAL : IDALBase<PowerPlant> { }
    public interface IPumpDAL : IDALBase<Pump> { }
    public interface IPumpingStationDAL : IDALBase<PumpingStation> { }
    /// <summary>
    /// Reservoir is abstract, so every object handled here is an instance of one of its subclasses,
    /// stored as a joined row keyed on the WaterContainer ID.
    /// </summary>
    public interface IReservoirDAL : IDALBase<Reservoir> { }
    public interface ISubSystemDAL : IDALBase<SubSystem> { }
    public interface ITurbineDAL : IDALBase<Turbine> { }
    /// <summary>
    /// ValleyDamedReservoir is the type that SubSystem.ValleyDamedReservoirsInSubSystem filters for
    /// and that LevelVolumeRelation points to.
    /// </summary>
    public interface IValleyDamedReservoirDAL : IDALBase<ValleyDamedReservoir> { }
    public interface IVolumeStorageDAL : IDALBase<VolumeStorage> { }
    public interface IVolumeStorageValueDAL : IDALBase<VolumeStorageValue> { }
    public interface IWaterConsumerDAL : IDALBase<WaterConsumer> { }
    /// <summary>
    /// WaterContainer is the mapped base that Reservoir rows join to on ID.
    /// </summary>
    public interface IWaterContainerDAL : IDALBase<WaterContainer> { }
    public interface IWaterNeedsDAL : IDALBase<WaterNeeds> { }
    public interface IWaterStructureDAL : IDALBase<WaterStructure> { }
    public interface IWaterStructureInSubSystemDAL : IDALBase<WaterStructureInSubSystem> { }
    public interface IWaterSystemDAL : IDALBase<WaterSystem> { }
}

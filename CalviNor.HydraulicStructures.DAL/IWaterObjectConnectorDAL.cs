/*
 * Extends the generic WaterObjectConnector repository with one query limited to pumping-station
 * and power-plant connectors.
 */
using CalviNor.HydraulicStructures.Domain;
using System.Collections.Generic;

namespace CalviNor.HydraulicStructures.DAL
{
    public interface IWaterObjectConnectorDAL : PT.FrameworkIntegration.DAL.IDALBase<WaterObjectConnector>
    {
        IList<WaterObjectConnector> GetAllPowerPlantsAndPumpingStation();
    }
}

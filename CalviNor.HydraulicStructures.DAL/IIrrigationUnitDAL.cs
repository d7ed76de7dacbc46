/*
 * Extends the generic IrrigationUnit repository with three list queries: blocks, sub-blocks of a
 * given parent unit, and units of one IrrigationUnitTypes value.
 */
using CalviNor.HydraulicStructures.Domain;
using System.Collections.Generic;

namespace CalviNor.HydraulicStructures.DAL
{
    public interface IIrrigationUnitDAL : PT.FrameworkIntegration.DAL.IDALBase<IrrigationUnit>
    {
        IList<IrrigationUnit> GetAllBlocks();

        IList<IrrigationUnit> GetAllSubBlocks(IrrigationUnit parentIrrigationUnit);

        IList<IrrigationUnit> GetByType(IrrigationUnit.IrrigationUnitTypes irrigationUnitType);
    }
}

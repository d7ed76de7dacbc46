/*
 * Declares data access for CropGroup entities, adding one list query to the inherited IDALBase
 * operations.
 */
using CalviNor.HydraulicStructures.Domain;
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.DAL
{
    public interface ICropGroupDAL : IDALBase<CropGroup>
    {
        IList<CropGroup> GetAllWithWaterNeeds();
    }
}

/*
 * Query contract for Module entities, adding lookup by module type.
 */
using PT.FrameworkIntegration.DAL;

using MOHID.Studio.Domain;

namespace MOHID.Studio.DAL
{
    public interface IModuleDAL:IDALBase<Module>
    {
        Module GetByType(Module.ModuleTypes type);
    }
}

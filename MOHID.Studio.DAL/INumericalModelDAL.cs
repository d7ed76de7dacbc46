using PT.FrameworkIntegration.DAL;

using MOHID.Studio.Domain;

namespace MOHID.Studio.DAL
{
    /// <summary>
    /// NumericalModel data access; only the base operations.
    /// </summary>
    public interface INumericalModelDAL:IDALBase<NumericalModel>
    {
    }
}

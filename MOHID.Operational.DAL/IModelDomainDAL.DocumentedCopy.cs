using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;
using CalviNor.Shared.Domain;

namespace MOHID.Operational.DAL
{
    /// <summary>
    /// Data Access Layer interface of the ModelDomain.
    /// </summary>
    public interface IModelDomainDAL : IDALBase<ModelDomain>
    {
        /// <summary>
        /// <para>Returns a collection of ModelDomain that are local.</para>
        /// </summary>
        IList<ModelDomain> GetLocal();
        /// <summary>
        /// <para>Returns a collection of ModelDomain that are remote.</para>
        /// </summary>
        IList<ModelDomain> GetRemote();
        /// <summary>
        /// Returns a collection of ModelDomain with the given Parameter.
        /// </summary>
        /// <param name="parameter">The Parameter that has to be in the collection of ModelDomain's parameter.</param>
        IList<ModelDomain> GetWithParameter(Parameter parameter);
        /// <summary>
        /// <para>Returns the ModelDomain with the given name.</para>
        /// </summary>
        ModelDomain GetByName(string name);
    }
}

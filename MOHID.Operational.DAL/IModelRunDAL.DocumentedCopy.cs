using System;
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;

namespace MOHID.Operational.DAL
{
    /// <summary>
    /// <para>Interface da Data Acess Layer da entidade ModelRun.</para>
    /// </summary>
    public interface IModelRunDAL : IDALBase<ModelRun>
    {
        /// <summary>
        /// <para>Returns the ModelRun that refers to the given ModelDomain and with started/ended instant equals to the given
        /// start/end instant.</para>
        /// </summary>
        /// <param name="ModelDomain"><para>The ModelDomain that will be used to return the ModelRun.</para></param>
        /// <param name="startInstant"><para>The start Instant that will be used to return the ModelRun.</para></param>
        /// <param name="endInstant"><para>The end Instant that will be used to return the ModelRun.</para></param>
        ModelRun GetByModelDomainAndTimeWindow(ModelDomain ModelDomain, DateTime startInstant, DateTime endInstant);
        /// <summary>
        /// <para>Returns the a collection of ModelRun that refers to the given ModelDomain and with started/ended instant in
        /// between the given start/end instant.</para>
        /// </summary>
        /// <param name="ModelDomain"><para>The ModelDomain that will be used to return the ModelRun.</para></param>
        /// <param name="startInstant"><para>The start Instant that will be used to return the ModelRun.</para></param>
        /// <param name="endInstant"><para>The end Instant that will be used to return the ModelRun.</para></param>
        IList<ModelRun> GetByModelDomainAndInTimeWindow(ModelDomain ModelDomain, DateTime startInstant, DateTime endInstant);
    }
}

using System;
using System.Collections.Generic;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;

namespace MOHID.Operational.DAL
{
    /// <summary>
    /// Data Access Layer interface of the HDFDataset
    /// </summary>
    public interface IHDFDatasetDAL : IDALBase<HDFDataSet>
    {
        /// <summary>
        /// Returns a collection of HDFDataset that refers to the given ModelDomain.
        /// </summary>
        /// <param name="ModelDomain">The ModelDomain that will be used to return the collection of HDFDataset.</param>
        IList<HDFDataSet> GetByModelDomain(ModelDomain ModelDomain);

        /// <summary>
        /// Returns a collection of HDFDataset that refers to the given ModelDomain and with the given Parameter.
        /// </summary>
        /// <param name="ModelDomain">The ModelDomain that will be used to return the collection of HDFDataset.</param>
        /// <param name="Parameter">The Parameter that will be used to return the collection of HDFDataset.</param>
        IList<HDFDataSet> GetByModelDomainAndParameter(ModelDomain ModelDomain, Parameter Parameter);

        /// <summary>
        /// <para>Returns a collection of HDFDataset that refers to the given ModelDomain, with instant between
        /// the given start instant and the final instant.</para>
        /// </summary>
        /// <param name="ModelDomain"><para>The ModelDomain that will be used to return the collection of HDFDataset.</para></param>
        /// <param name="StartInstant"><para>The start Instant.</para></param>
        /// <param name="FinalInstant"><para>The final Instant.</para></param>
        IList<HDFDataSet> GetByModelDomainAndTime(ModelDomain ModelDomain, DateTime StartInstant, DateTime FinalInstant);

        /// <summary>
        /// Returns a collection of HDFDataset that refers to the given ModelDomain, contains the given parameter
        /// and has instant between the given start instant and the final instant.
        /// </summary>
        /// <param name="ModelDomain">The ModelDomain that will be used to return the collection of HDFDataset.</param>
        /// <param name="Paramter">The Parameter that the HDFDataset needs to be using.</param>
        /// <param name="StartInstant">The start Instant.</param>
        /// <param name="FinalInstant">The final Instant.</param>
        IList<HDFDataSet> GetByModelDomainParameterAndTime(ModelDomain ModelDomain, Parameter Paramter, DateTime StartInstant, DateTime FinalInstant);

        /// <summary>
        /// Return the first hdf dataset available for the instant before or after (see param Before) for the
        /// given modeldomain and parameter.
        /// </summary>
        HDFDataSet GetHDFDataSet(ModelDomain ModelDomain, Parameter Parameter, DateTime Instant, Boolean Before);
    }
}

/*
 * Repository for InagParameter entities. It adds a listing ordered by the InagName property
 * through an NHibernate criteria query.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using System.Collections.Generic;

    using CalviNor.EnvironmentalMonitoring.Domain;

    using NHibernate.Criterion;

    using PT.FrameworkIntegration.DAL;
    using NHibernate;

    public class InagParameterDAL : DALBase<InagParameter>, IInagParameterDAL
    {
        #region Constructor

        public InagParameterDAL(ISessionScope sc)
            : base(sc)
        {
        }

        #endregion

        #region Public methods
        public IList<InagParameter> GetSortByName()
        {
            // Loads every parameter with no filter. The "InagName" string must match a mapped
            // property, or NHibernate raises an error when the query runs.
            return base.Scope.Session.CreateCriteria(typeof(InagParameter)).AddOrder(Order.Asc("InagName")).List<InagParameter>();
        }
        #endregion
    }
}

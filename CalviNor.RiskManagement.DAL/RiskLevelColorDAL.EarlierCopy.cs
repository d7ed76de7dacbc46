using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Implementation para as cores
    /// </summary>
    public class RiskLevelColorDAL : DALBase<RiskLevelColor>,IRiskLevelColorDAL
    {
        /// <summary>
        /// Construtor para a ISession
        /// </summary>
        /// <param name="sc">ISession</param>
        public RiskLevelColorDAL(ISessionScope sc)
            : base(sc)
        {

        }
        /// <summary>
        /// Devolve todas as cores por ordem alfabética de nome
        /// </summary>
        /// <returns></returns>
        public IList<RiskLevelColor> GetAllSortByName()
        {
            // Colours are ordered by Name, not by level.
            return base.Scope.Session.CreateCriteria(typeof(RiskLevelColor))
            .AddOrder(Order.Asc("Name"))
            .List<RiskLevelColor>();
        }
    }
}

/*
 * Loads every risk level colour through the base GetAll and sorts them by ColorName in memory.
 * OrderBy is stable and places null names first.
 */
using System.Collections.Generic;
using System.Linq;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;

namespace CalviNor.RiskManagement.DAL
{
    public class RiskLevelColorDAL : DALBase<RiskLevelColor>, IRiskLevelColorDAL
    {
        public RiskLevelColorDAL(ISessionScope sc)
            : base(sc)
        { }

        public IList<RiskLevelColor> GetAllSortByName()
        {
            IList<RiskLevelColor> riskLevelColor = base.GetAll();
            return riskLevelColor.OrderBy(obj => obj.ColorName).ToList();
        }
    }
}

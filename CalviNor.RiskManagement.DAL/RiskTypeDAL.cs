using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;


namespace CalviNor.RiskManagement.DAL
{
    public class RiskTypeDAL : DALBase<RiskType>, IRiskTypeDAL
    {
        public RiskTypeDAL(ISessionScope sc)
            : base(sc)
        {

        }


        /// <summary>
        /// Devolve os estados de risco com o nível indicado
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public IList<RiskStatus> GetNameRiskLevel(int level)
        {
            // Despite the class name, this queries RiskStatus by level number and ignores the risk
            // type.
            return base.Scope.Session.CreateQuery("select rs from RiskStatus rs where rs.RiskLevel.Level = :p")
                                .SetInt32("p",level)
                                .List<RiskStatus>();



        }

        /// <summary>
        /// Devolve o tipo de risco pedido
        /// </summary>
        /// <param name="riskType">Tipo de risco pretendido</param>
        /// <returns></returns>
        public RiskType GetByType(RiskType.RiskTypes riskType)
        {
            // UniqueResult throws if more than one RiskType has the same TypeOfRisk.
            return base.Scope.Session.CreateCriteria(typeof(RiskType))
                .Add(Restrictions.Eq("TypeOfRisk", riskType))
                    .UniqueResult<RiskType>();

        }
    }
}

using System;
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;
using CalviNor.GeographicFeatures.Domain;


namespace CalviNor.RiskManagement.DAL
{
    public class RiskStatusDAL:DALBase<RiskStatus>,IRiskStatusDAL
    {
        public RiskStatusDAL(ISessionScope sc)
            : base(sc)
        {

        }


        /// <summary>
        /// Retorna as áreas onde o nível do risco é igual ao indicado
        /// </summary>
        /// <param name="level">nível do risco</param>
        /// <returns></returns>
        public IList<RiskStatus> GetByRiskLevel(int level)
        {
            // This uses an implicit join through RiskLevel. Any risk type whose Level equals the
            // number matches.
            return base.Scope.Session.CreateQuery("from RiskStatus RS where RS.RiskLevel.Level = :l")
                    .SetInt32("l", level)
                    .List<RiskStatus>();
        }

        /// <summary>
        /// Retorna todas as áreas na mesma data
        /// </summary>
        /// <param name="level">nível do risco</param>
        /// <param name="dt">data</param>
        /// <returns></returns>
        public IList<RiskStatus> GetRiskLevelByDate(int level, DateTime dt)
        {
            // Date must equal dt exactly, including its time of day.
            return base.Scope.Session.CreateQuery("from RiskStatus RS where RS.RiskLevel.Level = :lv and RS.Date = :dt")
                    .SetInt32("lv", level)
                    .SetDateTime("dt", dt)
                    .List<RiskStatus>();
        }

        /// <summary>
        /// Retorna a status na área enviada entre as duas datas estabelecidas
        /// </summary>
        /// <param name="StartDate">data inicial</param>
        /// <param name="EndDate">data final</param>
        /// <param name="areaName">nome da área</param>
        /// <returns></returns>
        public IList<RiskStatus> GetRiskLevelBetweenDates(DateTime StartDate, DateTime EndDate, string areaName)
        {
            // The area is matched by Name through two associations, so areas that share a name are
            // merged. Both bounds are included.
            return base.Scope.Session.CreateQuery("from RiskStatus RS where RS.Date BETWEEN :dt1 and :dt2 and RS.RiskEvolution.GeoReferenceBase.Name = :area order by RS.Date ASC ")
                                        .SetDateTime("dt1", StartDate)
                                        .SetDateTime("dt2", EndDate)
                                        .SetString("area", areaName)
                                        .List<RiskStatus>();
        }

        /// <summary>
        /// Retorna as várias status da área enviada na data indicada
        /// </summary>
        /// <param name="date">data</param>
        /// <param name="areaName">nome da área</param>
        /// <returns></returns>
        public IList<RiskStatus> GetRiskLevelByArea(DateTime date, string areaName)
        {
            // The order by is redundant because all rows share the same Date. Several rows can
            // come back when an area has more than one RiskEvolution.
            return base.Scope.Session.CreateQuery("from RiskStatus RS where RS.Date = :dt1 and RS.RiskEvolution.GeoReferenceBase.Name = :area order by RS.Date ASC ")
                                        .SetDateTime("dt1", date)
                                        .SetString("area", areaName)
                                        .List<RiskStatus>();
        }


        /// <summary>
        /// Retorna a estado do risco numa determinada área para o dia corrente.
        /// </summary>
        /// <param name="geo">área a pesquisar</param>
        public RiskStatus GetRiskStatusToday(GeoReferenceBase geo)
        {
            // Today's status is stored at 12:00, so the lookup uses Today plus 12 hours. For
            // example, on the 5th it matches the 5th at 12:00:00. UniqueResult throws if more than
            // one row matches.
            return base.Scope.Session.CreateCriteria(typeof(RiskStatus))
                .CreateAlias("RiskEvolution", "re")
                .Add(Restrictions.Eq("re.GeoReferenceBase", geo))
                .Add(Restrictions.Eq("Date", System.DateTime.Today.AddHours(12)))
                .UniqueResult<RiskStatus>();

        }

        /// <summary>
        /// Retorna as Áreas onde o risco seja igual ou superior ao dado para a data determinada
        /// </summary>
        /// <param name="level">nível do risco</param>
        /// <param name="date">dia</param>
        /// <returns></returns>
        public IList<RiskStatus> GetHighRiskAreas(int level, DateTime date)
        {
            // The level is inclusive, so level 3 returns levels 3, 4 and above for every risk
            // type.
            return base.Scope.Session.CreateQuery("from RiskStatus RS where RS.RiskLevel.Level >= :lv and RS.Date = :dt1 order by RS.Date ASC ")
                                       .SetInt32("lv", level)
                                       .SetDateTime("dt1", date)
                                       .List<RiskStatus>();
        }
        /// <summary>
        ///  Retorna a estado do risco numa determinada data numa área específica
        /// </summary>
        /// <param name="geo">área</param>
        /// <param name="date">data</param>
        public RiskStatus GetRiskLevelByAreaAndDate(GeoReferenceBase geo, DateTime date)
        {
            // This returns the latest status on or before the date. For example, with rows on the
            // 1st and the 4th, asking for the 3rd gives the 1st. It returns null if none exist.
            return base.Scope.Session.CreateCriteria(typeof(RiskStatus))
                .CreateAlias("RiskEvolution", "re")
                .Add(Restrictions.Eq("re.GeoReferenceBase", geo))
                .Add(Restrictions.Le("Date", date))
                .AddOrder(Order.Desc("Date"))
                .SetMaxResults(1)
                .UniqueResult<RiskStatus>();

        }



    }
}

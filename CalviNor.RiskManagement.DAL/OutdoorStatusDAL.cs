using System;
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using NHibernate.Criterion;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Summary description for OutdoorStatusDAL
    /// </summary>
    public class OutdoorStatusDAL : DALBase<OutdoorStatus>, IOutdoorStatusDAL
    {
        public OutdoorStatusDAL(ISessionScope sc)
            : base(sc)
        {

        }

        /// <summary>
        /// Retorna a informação da sirene selecionada
        /// </summary>
        /// <param name="outdoor">Sirene a pesquisar</param>
        /// <returns>Informação da sirene</returns>
        public IList<OutdoorStatus> GetOutdoorStatus(Outdoor outdoor)
        {
            // This uses an entity comparison, so it matches on the sirene's identifier. No
            // ordering is applied, so the row order is whatever the database returns.
            return base.Scope.Session.CreateQuery("from OutdoorStatus os where os.Outdoor = :ot")
            .SetEntity("ot", outdoor)
            .List<OutdoorStatus>();
        }

        /// <summary>
        /// Retorna todos os status enviados para uma determinada sirene, desde o primeiro até ao último
        /// </summary>
        /// <param name="Od">a sirene a pesquisar</param>
        /// <returns></returns>
        public IList<OutdoorStatus> GetOutdoorHistory(Outdoor Od)
        {
            // The newest UpdateDate comes first. Callers wanting oldest-to-newest must reverse the
            // list.
            return base.Scope.Session.CreateCriteria(typeof(OutdoorStatus))
                .Add(Restrictions.Eq("Outdoor", Od))
            .AddOrder(Order.Desc("UpdateDate"))
            .List<OutdoorStatus>();
        }

        /// <summary>
        /// Retorna todos os OutdoorStatus de uma determinada sirene
        /// </summary>
        /// <param name="outdoorname">O nome da sirene</param>
        /// <param name="date">A data o dia</param>
        /// <returns></returns>
        public IList<OutdoorStatus> GetOutdoorStatusByDay(Outdoor outdoorname, DateTime date)
        {
            // This is a whole-day match: statuses from the date's midnight up to, but not
            // including, the next midnight.
            return base.Scope.Session.CreateQuery("from OutdoorStatus OS where OS.Outdoor = :out and OS.UpdateDate >= :dt and OS.UpdateDate < :dtEnd ")
            .SetEntity("out", outdoorname)
            .SetDateTime("dt", date.Date)
            .SetDateTime("dtEnd", date.Date.AddDays(1))
            .List<OutdoorStatus>();
        }

        /// <summary>
        /// Retorna todos os OutdoorStatus de uma determinada sirene entre as datas estabelecidas
        /// </summary>
        /// <param name="outdoorname">O nome da sirene</param>
        /// <param name="StartDate">A data início</param>
        /// <param name="EndDate">A data fim</param>
        /// <returns></returns>
        public IList<OutdoorStatus> GetOutdoorStatusBetweenDates(Outdoor outdoorname, DateTime StartDate, DateTime EndDate)
        {
            // BETWEEN includes both bounds. An EndDate at midnight leaves out the rest of that
            // last day.
            return base.Scope.Session.CreateQuery("from OutdoorStatus OS where OS.Outdoor = :out and OS.UpdateDate BETWEEN :dt1 and :dt2")
            .SetEntity("out", outdoorname)
            .SetDateTime("dt1", StartDate)
            .SetDateTime("dt2", EndDate)
            .List<OutdoorStatus>();
        }




        /// <summary>
        /// Le keeps batteries at or below batLevel, so a value equal to the threshold counts as
        /// low. The date must equal UpdateDate exactly, and all sirenes are searched.
        /// </summary>
        public IList<OutdoorStatus> GetLowBatteryOutdoors(double batLevel, DateTime dt)
        {
            return base.Scope.Session.CreateCriteria(typeof(OutdoorStatus))
            .Add(Restrictions.Le("BatteryLevel", batLevel))
            .Add(Restrictions.Eq("UpdateDate", dt))
            .List<OutdoorStatus>();
        }

        public IList<OutdoorStatus> GetOutdoorsWithDoorOpen(DateTime dt)
        {

            // This is exact timestamp equality on UpdateDate. DoorState true is treated as an open
            // door.
            return base.Scope.Session.CreateCriteria(typeof(OutdoorStatus))
            .Add(Restrictions.Eq("UpdateDate", dt))
            .Add(Restrictions.Eq("DoorState", true))
            .List<OutdoorStatus>();
        }


        public IList<OutdoorStatus> GetOutdoorsWithDoorOpenBetweenDates(DateTime dt1, DateTime dt2)
        {

            // Restrictions.Between includes both dt1 and dt2. The results span every sirene and
            // have no order.
            return base.Scope.Session.CreateCriteria(typeof(OutdoorStatus))
            .Add(Restrictions.Between("UpdateDate", dt1, dt2))
            .Add(Restrictions.Eq("DoorState", true))
            .List<OutdoorStatus>();
        }
    }
}

/*
 * Reads recent history events through the scope's session.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public class HistoryRecentEventDAL : DALBase<HistoryRecentEvent>, IHistoryRecentEventDAL
    {
        public HistoryRecentEventDAL(ISessionScope sc) : base(sc) { }

        /// <summary>
        /// The newest events first.
        /// </summary>
        public IList<HistoryRecentEvent> GetLastRecentEvents(int totalNumber)
        {
            // SetMaxResults caps the rows: 10 gives the ten newest by Instant.
            return Scope.Session.CreateQuery("from HistoryRecentEvent E order by E.Instant desc")
                .SetMaxResults(totalNumber).List<HistoryRecentEvent>();
        }
    }
}

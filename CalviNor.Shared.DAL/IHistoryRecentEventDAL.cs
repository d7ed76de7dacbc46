/*
 * Data access contract for recent history events: the base operations plus one query that takes an
 * integer count.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public interface IHistoryRecentEventDAL : IDALBase<HistoryRecentEvent>
    {
        IList<HistoryRecentEvent> GetLastRecentEvents(int totalNumber);
    }
}

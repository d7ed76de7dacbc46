using System.Collections.Generic;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public partial class TimeSeriesValueDAL
    {
        /// <summary>
        /// The values of every series of the parameter, ordered by Instant.
        /// </summary>
        public IList<TimeSeriesValue> GetByParameter(Parameter parameter)
        {
            return Scope.Session.CreateQuery("from TimeSeriesValue TSV where TSV.TimeSeries.Parameter = :Parameter order by TSV.Instant")
                    .SetEntity("Parameter", parameter).List<TimeSeriesValue>();
        }
    }
}

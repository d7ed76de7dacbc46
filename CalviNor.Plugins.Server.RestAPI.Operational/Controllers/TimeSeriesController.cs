/*
 * Serves time series records from the shared DAL over HTTP GET. It returns all series, those of a
 * station, those of a parameter, those of a domain and parameter that overlap a time window, and
 * the start and end of one series. The filters are composed onto the DAL's query of all series.
 * The window action returns null rather than a query when its inputs are incomplete or the domain
 * id matches nothing.
 */
using System;
using System.Linq;

using System.Web.Http;
using CalviNor.Server.Controllers;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;

using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Plugins.Server.RestAPI.Operational.Controllers
{
    public class TimeSeriesController : BaseApiController
    {
        public TimeSeriesController() : base() { }

        public TimeSeriesController(ISessionScope scope) : base(scope)
        {
        }

        // GET /TimeSeries/list
        [HttpGet]
        [ActionName("list")]
        public IQueryable<TimeSeries> Get()
        {
            ISharedDAL sharedDAL = new SharedDAL(this.scope);
            return sharedDAL.TimeSeries.GetAllQueryable();
        }

        // GET /TimeSeries/getbymonitoringstation?monitoringStationId=123
        [ActionName("getbymonitoringstation")]
        [HttpGet]
        public IQueryable<TimeSeries> GetByMonitoringStation(int monitoringStationId)
        {
            ISharedDAL sharedDAL = new SharedDAL(this.scope);
            return sharedDAL.TimeSeries.GetAllQueryable().Where(ts => ts.MonitoringStation.ID == monitoringStationId);
        }

        // GET /TimeSeries/getbyparameter?parameterId=123
        [ActionName("getbyparameter")]
        [HttpGet]
        public IQueryable<TimeSeries> GetByParameter(long parameterId)
        {
            ISharedDAL sharedDAL = new SharedDAL(this.scope);
            return sharedDAL.TimeSeries.GetAllQueryable().Where(ts => ts.Parameter.ID == parameterId);
        }

        // Get /TimeSeries/getByDomainAndParameter
        [HttpGet]
        [ActionName("getByDomainAndParameter")]
        public IQueryable<TimeSeries> GetByDomainAndParameterTime(long modelDomainId, long parameterId, Nullable<DateTime> start, Nullable<DateTime> end)
        {
            //1 check input values
            if (!(parameterId > 0 && start.HasValue && end.HasValue))
            {
                // Returns null when parameterId is zero or negative or either bound is missing;
                // modelDomainId is checked only by the lookup below.
                return null;
            }

            //2 check modelDomainId
            IOperationalDAL operationalDAL = new OperationalDAL(this.scope);
            ModelDomain modelDomain = operationalDAL.ModelDomain.GetByID(modelDomainId);

            if (modelDomain == null)
            {
                return null;
            }

            ISharedDAL sharedDAL = new SharedDAL(this.scope);

            // Domains are matched by name, not by id. The overlap test is strict: for a 02:00 to
            // 04:00 window, a series ending at 02:00 is dropped, while one running from 03:00 to
            // 05:00 is kept.
            return sharedDAL.TimeSeries.GetAllQueryable().Where(ts => ts.Parameter.ID == parameterId).Where(ts => ts.ModelDomainName == modelDomain.Name).Where(ts => ts.StartInstant < end).Where(ts => ts.EndInstant > start);
        }



        /// <summary>
        /// Returns the start and end of one series, looked up by id.
        /// </summary>
        [HttpGet]
        [ActionName("getTimeWindowByTimeSeries")]
        public DateTime[] TimeWindowByTimeSeries(long timeSeriesId)
        {
            DateTime[] instants = new DateTime[2];
            ISharedDAL sharedDAL = new SharedDAL(this.scope);

            TimeSeries timeSeries = sharedDAL.TimeSeries.GetByID(timeSeriesId);

            // A missing instant becomes DateTime.MinValue.
            instants[0] = timeSeries.StartInstant.GetValueOrDefault();
            instants[1] = timeSeries.EndInstant.GetValueOrDefault();

            return instants;
        }
    }
}

/*
 * Serves read-only HTTP GET actions over time series values; each action builds a shared
 * data-access object on the controller's session scope and returns a query, a single value or a
 * count. The two list actions page their results through OData. The lookup actions filter by time
 * series, or by a station, parameter and model domain that are first resolved through shared and
 * operational data access. Actions that return IQueryable are filtered only when the framework
 * enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using PT.FrameworkIntegration.DAL;
using System.Web.Http;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;
using CalviNor.Server.Controllers;
using MOHID.Operational.DAL;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Plugins.Server.RestAPI.Operational.Controllers
{
    public class TimeSeriesValueController : BaseApiController
    {
        public TimeSeriesValueController()
        {
        }

        /// <summary>
        /// The scope given here is the one each action's data-access objects are built on.
        /// </summary>
        public TimeSeriesValueController(ISessionScope scope)
            : base(scope) { }

        [HttpGet]
        [ActionName("list")]
        [EnableQuery(PageSize=3)]
        public IQueryable<TimeSeriesValue> Get()
        {
            var dalSM = new SharedDAL(scope);
            return dalSM.TimeSeriesValue.GetAllQueryable();
        }
        [ActionName("list2")]
        [HttpGet]
        public PageResult<TimeSeriesValue> Get(ODataQueryOptions<TimeSeriesValue> options)
        {
            // ApplyTo limits the results to 5 and records a next-page link on the request, which
            // GetNextPageLink reads below, so ApplyTo must run before the PageResult is built.
            var querySettings = new ODataQuerySettings
            {
                PageSize = 5,
            };


            var dalSM = new SharedDAL(scope);
            IQueryable results = options.ApplyTo(dalSM.TimeSeriesValue.GetAllQueryable(), querySettings);

            return new PageResult<TimeSeriesValue>(
                results as IEnumerable<TimeSeriesValue>,
                Request.GetNextPageLink(),
                Request.GetInlineCount());
        }

        [ActionName("GetByMonitoringStationParameterAndModelDomain")]
        [HttpGet]
        public IQueryable<TimeSeriesValue> GetByMonitoringStationParameterAndModelDomain(string monitoringStationName, int monitoringStationType, string parameterName, string modelDomainName)
        {
            var dalSM = new SharedDAL(scope);
            // The integer is cast to the enum without a check that it names a defined member.
            var station = dalSM.MonitoringStation.GetByNameAndType(monitoringStationName, (MonitoringStation.MonitoringStationTypes)monitoringStationType);
            var parameter = dalSM.Parameter.GetByName(parameterName);

            // An unknown station or parameter falls through to the empty query below rather than
            // raising an error.
            if (station != null && parameter != null)
            {
                var dalOM = new OperationalDAL(scope);
                var modelDomain = dalOM.ModelDomain.GetByName(modelDomainName);

                if (modelDomain != null)
                {
                    return dalSM.TimeSeriesValue.GetAllQueryable().Where(x => x.TimeSeries.ModelDomainName == modelDomain.Name && x.TimeSeries.Parameter.ID == parameter.ID && x.TimeSeries.MonitoringStation.ID == station.ID);
                }
                else
                {
                    // An unknown model domain name matches series whose model domain is null or
                    // empty, for the same station and parameter.
                    return dalSM.TimeSeriesValue.GetAllQueryable().Where(x => (x.TimeSeries.ModelDomainName == null || x.TimeSeries.ModelDomainName == "") && x.TimeSeries.Parameter.ID == parameter.ID && x.TimeSeries.MonitoringStation.ID == station.ID);
                }
            }

            return Enumerable.Empty<TimeSeriesValue>().AsQueryable();
        }

        [ActionName("GetById")]
        [HttpGet]
        public TimeSeriesValue GetById(int id)
        {
            var dalSM = new SharedDAL(scope);

            return dalSM.TimeSeriesValue.GetByID((long)id);
        }

        [HttpGet]
        [ActionName("GetByTimeSeries")]
        public IQueryable<TimeSeriesValue> GetTimeSeriesValues(long timeSeriesId)
        {
            var dalTS = new SharedDAL(scope);

            // Values are returned in ascending Instant order.
            return dalTS.TimeSeriesValue.GetAllQueryable().Where(x => x.TimeSeries.ID == timeSeriesId).OrderBy(x=>x.Instant);
        }

        [ActionName("GetTimeSeriesNumberOfValues")]
        [HttpGet]
        public long GetTimeSeriesNumberOfValues(long timeSeriesId, DateTime? start, DateTime? end)
        {
            // The range applies only when both bounds are given, and it includes both ends; with
            // only one bound, every value of the series is counted.
            if (start.HasValue && end.HasValue)
            {
                var dalTS = new SharedDAL(scope);
                return dalTS.TimeSeriesValue.GetAll().Count(x => x.TimeSeries.ID == timeSeriesId && x.Instant >= start.Value && x.Instant <= end.Value);
            }
            var dalTSx = new SharedDAL(scope);
            return dalTSx.TimeSeriesValue.GetAll().Count(x => x.TimeSeries.ID == timeSeriesId);
        }
    }
}

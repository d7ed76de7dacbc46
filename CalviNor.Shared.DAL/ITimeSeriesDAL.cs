/*
 * Data access contract for time series. It offers lookups by parameter and by station, and by
 * combinations of parameter, station, type and date range. It also offers measured and modelled
 * subsets and the distinct model domain names. In TimeSeriesDAL, measured means a null
 * ModelDomainName and modelled means a non-null one.
 */
using System;
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public interface ITimeSeriesDAL : IDALBase<TimeSeries>
    {
        IList<TimeSeries> GetByParameter(Parameter Parameter);

        IList<TimeSeries> GetMeasured();

        IList<TimeSeries> GetMeasuredByParameter( Parameter p );

        IList<TimeSeries> GetModelled();
        IList<TimeSeries> GetModelledByParameterAndModelDomain( Parameter p, string modelDomainName );

        IList<string> GetModelDomainNames();

        IList<TimeSeries> GetByParameterMonitoringStationAndDate( Parameter parameter, MonitoringStation ms,
            TimeSeries.TimeSeriesTypes type, DateTime startDate, DateTime endDate);

        IList<TimeSeries> GetAllWithStationName();

        TimeSeries GetByParameterMonitoringStationAndType(Parameter parameter, MonitoringStation ms, TimeSeries.TimeSeriesTypes type);

        TimeSeries GetByParameterNameMonitoringStationNameAndType( string parameter, string ms, string type );

        IList<TimeSeries> GetByMonitoringStation( MonitoringStation ms );
    }
}

/*
 * Data access contract for moving time series. It declares lookups by Parameter, by monitoring
 * station, by both together for a single series, and by parameter, station and a start date.
 * GetParameters returns Parameter objects rather than series.
 */
using System;
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.DAL
{
    public interface IMovingTimeSeriesDAL : IDALBase<MovingTimeSeries>
    {

        IList<MovingTimeSeries> GetByParameter(Parameter Parameter);

        IList<MovingTimeSeries> GetByMonitoringStation(MonitoringStation monitoringStation);


        MovingTimeSeries GetByMonitoringStationAndParameter( MonitoringStation monitoringStation, Parameter parameter );

        IList<MovingTimeSeries> GetByParameterMonitoringStationAndDate( Parameter parameter, MonitoringStation ms, DateTime startDate );

        IList<Parameter> GetParameters();
    }
}

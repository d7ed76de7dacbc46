/*
 * Static checks that build a SharedDAL on the caller's session scope and use it to see whether
 * monitoring stations and parameters exist, and whether a parameter is still referenced. The check
 * methods that return strings give an empty string when all is well, or a user-facing message
 * naming what blocks the next step.
 */
using System;
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;

using CalviNor.Shared.Domain;
using CalviNor.Shared.DAL;

namespace CalviNor.Shared.Business
{
    public static class SharedHandler
    {
        public static bool VerifyMonitoringStationDependencies(ISessionScope scope, MonitoringStation ms)
        {
            ISharedDAL sharedDAL = new SharedDAL(scope);

            return true;
        }

 
        public static bool VerifyParameterDependencies(ISessionScope scope, Parameter parameter)
        {
            ISharedDAL sharedDAL = new SharedDAL(scope);

            // The parameter counts as free only when both lookups return empty lists. If a time
            // series uses it, the method returns false before the moving time series query runs.
            IList<TimeSeries> tsList = sharedDAL.TimeSeries.GetByParameter(parameter);
            if (tsList.Count > 0) return false;

            IList<MovingTimeSeries> mtsList = sharedDAL.MovingTimeSeries.GetByParameter(parameter);
            if (mtsList.Count > 0) return false;

            return true;
        }


        // MonitoringStations and Parameters

        public static string CheckForMonitoringStationsAndParameters(ISessionScope scope)
        {
            ISharedDAL sharedDAL = new SharedDAL(scope);

            int count;
            // Stations are checked before parameters, so when neither exists only the station
            // message is returned.
            count = sharedDAL.MonitoringStation.GetAll().Count;
            if (count == 0)
                return "No Monitoring Stations found.\nBefore continue, create a new Monitoring Station.";
            count = sharedDAL.Parameter.GetAll().Count;
            if (count == 0)
                return "No Parameter found.\nBefore continue, create a new Parameter.";
            return String.Empty;
        }

        public static string CheckForParametersIsUsed(ISessionScope scope, Parameter parameter)
        {
            SharedDAL sharedDAL = new SharedDAL(scope);

            // This applies the same two checks as VerifyParameterDependencies but returns a
            // message. The time series message wins when both kinds use the parameter.
            if (sharedDAL.TimeSeries.GetByParameter(parameter).Count > 0)
                return "This parameter can not be remove because it is used by a Time Series.\nFirst remove the Time Series and then the parameter.";
            if (sharedDAL.MovingTimeSeries.GetByParameter(parameter).Count > 0)
                return "This parameter can not be remove because it is used by a Moving Time Series.\nFirst remove the Moving Time Series and then the parameter.";
            return String.Empty;
        }
    }
}

/*
 * Validates domain objects, each method returning the message for the first rule that fails, or an
 * empty string when none does. The checks run in a fixed order, so only one message comes back
 * even when several rules fail. Duplicate checks scan the supplied list and skip the object itself
 * through Equals. That lets an object already in the list be validated again without clashing with
 * its own entry.
 */
namespace CalviNor.Shared.Business
{
    using CalviNor.Shared.Domain;
    using System.Collections.Generic;
    using System.Linq;

    public static class ObjectValidator
    {
        public static string ValidateMonitoringStation(MonitoringStation monitoringStation, IList<MonitoringStation> allStations)
        {
            // A null or empty name is rejected before the duplicate scan, so the scan never
            // compares missing names.
            if (string.IsNullOrEmpty(monitoringStation.Name))
            {
                return "No name given";
            }
            else if (allStations.Where(ms => ms.Equals(monitoringStation) == false && ms.Name == monitoringStation.Name).Count() > 0)
            {
                return "A Monitoring Station with the same name already exists";
            }

            return string.Empty;
        }

        public static string ValidateTimeSeries(TimeSeries timeSeries, IList<TimeSeries> allTimeSeries)
        {
            // The station is checked before the parameter, so a series missing both reports the
            // station.
            if (timeSeries.MonitoringStation == null)
            {
                return "Monitoring Station is not selected";
            }
            else if (timeSeries.Parameter == null)
            {
                return "Parameter is not selected";
            }

            return string.Empty;
        }

        public static string ValidateParameter(Parameter parameter, IList<Parameter> allParameters)
        {
            // The name and the display name must each be unique on their own. With an existing
            // parameter "temp"/"Temperature", a new "temp2"/"Temperature" passes the name check
            // and fails on the display name.
            if (string.IsNullOrEmpty(parameter.Name))
            {
                return "No name given";
            }
            else if (string.IsNullOrEmpty(parameter.DisplayName))
            {
                return "No display name given";
            }
            else if (allParameters.Where(param => param.Equals(parameter) == false && param.Name == parameter.Name).Count() > 0)
            {
                return "A parameter with the same name already exists";
            }
            else if (allParameters.Where(param => param.Equals(parameter) == false && param.DisplayName == parameter.DisplayName).Count() > 0)
            {
                return "A parameter with the same display name already exists";
            }

            return string.Empty;
        }

        public static string ValidateActionServer(ActionServer server, IList<ActionServer> allActionServers)
        {
            // The URL is normalised to end with a slash before any check runs, and this change
            // stays on the passed object even if a later check fails. For example, "host/api"
            // becomes "host/api/".
            if (!string.IsNullOrEmpty(server.RemoteHostURL) && !server.RemoteHostURL.EndsWith("/"))
            {
                server.RemoteHostURL = server.RemoteHostURL + @"/";
            }
            if (string.IsNullOrEmpty(server.Name))
            {
                return "No name given";
            }
            else if (string.IsNullOrEmpty(server.Description))
            {
                return "No description given";
            }
            else if (string.IsNullOrEmpty(server.RemoteHostURL))
            {
                return "No Remote URL given";
            }
            else if (allActionServers.Where(param => param.Equals(server) == false && param.Name == server.Name).Count() > 0)
            {
                return "An Action Server with the same name already exists";
            }

            return string.Empty;
        }

        public static string ValidateMovingTimeSeries(MovingTimeSeries movingTimeSeries, IList<MovingTimeSeries> listOfMovingTimeSeries)
        {
            if (movingTimeSeries.Parameter == null)
            {
                return "Parameter is not selected";
            }
            else if (listOfMovingTimeSeries.Where(movingTS => movingTS.Equals(movingTimeSeries) == false && movingTS.MonitoringStationName == movingTimeSeries.MonitoringStationName && movingTS.ParameterName == movingTimeSeries.ParameterName).Count() > 0)
            {
                return "There is already a moving timeseries for this monitoring station with this parameter.";
            }

            return string.Empty;
        }

        public static string ValidateMovingTimeSeriesValues(MovingTimeSeries movingTimeSeries, IList<MovingTimeSeries> movingTimeSeriesList)
        {
            return string.Empty;
        }

        public static string ValidateSimulationScenario(SimulationScenario domainObject, IList<SimulationScenario> domainObjects)
        {
            // Unlike the other methods, this one reports a null object as a message instead of
            // failing with a NullReferenceException.
            if (domainObject == null)
            {
                return "No domain given";
            }
            else if (string.IsNullOrEmpty(domainObject.Name))
            {
                return "The field name cannot be empty";
            }

            return string.Empty;
        }
    }
}

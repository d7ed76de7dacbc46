/*
 * Validates an Inag parameter against the list of all parameters, and a visited point against its
 * field campaign. Each check stops at the first rule that fails, so at most one message comes
 * back.
 */
namespace CalviNor.EnvironmentalMonitoring.Business
{
    using CalviNor.EnvironmentalMonitoring.Domain;
    using System.Collections.Generic;
    using System.Linq;

    public static class ObjectValidator
    {
        /// <summary>
        /// Each validator returns an empty string when valid, otherwise the message for the first
        /// rule that fails.
        /// </summary>
        public static string ValidateInagParameter(InagParameter inagParameter, IList<InagParameter> allInagParameters)
        {
            if (string.IsNullOrEmpty(inagParameter.InagName))
            {
                return "No Inag name given";
            }
            else if (inagParameter.Parameter == null)
            {
                return "Parameter is not selected";
            }
            else if (allInagParameters.Where(ip => ip.Equals(inagParameter) == false && ip.InagID == inagParameter.InagID).Count() > 0)
            {
                // Reached when another list entry, one that does not Equals this parameter,
                // carries the same InagID. The parameter itself may sit in the list without
                // tripping this rule.
                return "An Inag parameter with the same Inag ID already exists";
            }

            return string.Empty;
        }

        public static string ValidateVisitedPoint(VisitedPoint visitedPoint, IList<VisitedPoint> allVisitedPoints)
        {
            if (visitedPoint.FieldCampaign == null)
            {
                return "Field Campaign is not selected";
            }
            else if (visitedPoint.MonitoringPoint == null)
            {
                return "Monitoring Station is not selected";
            }
            else if (visitedPoint.DateOfVisit < visitedPoint.FieldCampaign.DateTimeCampaignStart.Date || visitedPoint.DateOfVisit > visitedPoint.FieldCampaign.DateTimeCampaignEnd.Date.AddDays(1))
            {
                // Only whole days count. A campaign from day 3 at 14:00 to day 10 at 09:00 accepts
                // visits from day 3 at 00:00 up to day 11 at 00:00 inclusive, since both bounds
                // drop their time of day.
                return "The date of the visit is outside the Field Campaign";
            }

            return string.Empty;
        }
    }
}

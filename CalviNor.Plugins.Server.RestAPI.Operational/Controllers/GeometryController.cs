/*
 * Returns the boom or particle location of a simulation at a given instant as WKT text over HTTP
 * GET. Each action first checks that the instant query value was bound to a date. If it was not,
 * the action answers with an error string instead of an HTTP error status; otherwise it hands the
 * simulation id and instant to SolutionHandler and returns its text unchanged.
 */
using System;
using System.Web.Http;

using CalviNor.Server.Controllers;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using MOHID.Studio.Business;

using MOHID.Operational.DAL;
using MOHID.Operational.Business;

namespace CalviNor.Plugins.Server.RestAPI.Operational.Controllers
{
    /// <summary>
    /// This .NET Web API is developed to allow an HTTP Client to obtain Simulation geometry
    /// </summary>
    public class GeometryController : BaseApiController
    {
        public GeometryController() : base() { }

        public GeometryController(ISessionScope scope) : base(scope)
        {
        }

        // GET /Geometry/BoomBySimulationAndInstant?simulationId=123&instant=2010-9-1T02:28:24
        [HttpGet]
        [ActionName("BoomBySimulationAndInstant")]
        public string BoomBySimulationAndInstant([FromUri]int simulationId, [FromUri]Nullable<DateTime> instant)
        {
            // A missing instant, or one the binder could not read as a date, leaves the nullable
            // empty; the message then goes out as a normal string body, so callers must check the
            // text itself.
            if (!instant.HasValue)
            {
                return ("ERROR : date invalid");
            }
            else
            {
                return (SolutionHandler.GetBoomLocationInWKT(simulationId, instant));
            }
        }

        // GET /Geometry/ParticleBySimulationAndInstant?simulationId=123&instant=2010-9-1T02:28:24
        [HttpGet]
        [ActionName("ParticleBySimulationAndInstant")]
        public string ParticleBySimulationAndInstant([FromUri]int simulationId, [FromUri]Nullable<DateTime> instant)
        {
            if (!instant.HasValue)
            {
                return ("ERROR : date invalid");
            }
            else
            {
                return (SolutionHandler.GetParticleLocationInWKT(simulationId, instant));
            }
        }
    }
}

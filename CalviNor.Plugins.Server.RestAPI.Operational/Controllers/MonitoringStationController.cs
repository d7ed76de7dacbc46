/*
 * Lists every monitoring station over HTTP GET through a SharedDAL on the controller's session
 * scope, unlike the model-result controllers, which read through OperationalDAL.
 */
using System.Linq;

using System.Net.Http;
using System.Web.Http;
using PT.FrameworkIntegration.DAL;
using CalviNor.Server.Controllers;
using MOHID.Operational.Domain;

using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;

namespace CalviNor.Plugins.Server.RestAPI.Operational.Controllers
{
    public class MonitoringStationController : BaseApiController
    {
        public MonitoringStationController() : base() { }

        /// <summary>
        /// Hands the given session scope to the base controller, and the DAL below is built on that
        /// scope.
        /// </summary>
        public MonitoringStationController(ISessionScope scope) : base(scope)
        {
        }

        // GET /MonitoringStation/list
        [ActionName("list")]
        [HttpGet]
        public IQueryable<MonitoringStation> Get()
        {
            ISharedDAL sharedDAL = new SharedDAL(this.scope);
            return sharedDAL.MonitoringStation.GetAllQueryable();
        }
    }
}

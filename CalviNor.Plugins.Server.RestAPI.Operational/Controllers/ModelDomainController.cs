using System.Linq;
using System.Web.Http;

using CalviNor.Server.Controllers;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;

namespace CalviNor.Plugins.Server.RestAPI.Operational.Controllers
{
    /// <summary>
    /// This .NET Web API is developed to allow an HTTP Client to obtain MOHID Model Domain information
    /// - HTTP GET  /ModelDomain/list      - returns a list of all instances
    /// </summary>
    public class ModelDomainController : BaseApiController
    {
        /// <summary>
        /// Parameterless constructor for the Web API activator; the scope overload lets a session
        /// scope be passed in.
        /// </summary>
        public ModelDomainController() : base() { }

        public ModelDomainController(ISessionScope scope) : base(scope)
        {
        }

        /// <summary>
        /// Return the all ModelDomain
        /// </summary>
        [ActionName("list")]
        [HttpGet]
        public IQueryable<ModelDomain> Get()
        {
            IOperationalDAL operationalDAL = new OperationalDAL(this.scope);
            // Returned as IQueryable so OData filters, ordering and paging apply to it.
            return operationalDAL.ModelDomain.GetAllQueryable();
        }
    }
}

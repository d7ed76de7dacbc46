/*
 * Lists parameters from the shared DAL. For one model domain, it resolves the domain through the
 * operational DAL and passes it, together with the shared parameter repository, to
 * ParameterExDAL.GetByModelDomain. Both DALs are built on the same session scope.
 */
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
    public class ParameterController : BaseApiController
    {
        public ParameterController() : base() { }

        public ParameterController(ISessionScope scope) : base(scope)
        {
        }

        // GET /Parameter/list
        [HttpGet]
        [ActionName("list")]
        public IQueryable<Parameter> Get()
        {
            ISharedDAL sharedDAL = new SharedDAL(this.scope);
            return sharedDAL.Parameter.GetAllQueryable();
        }

        // GET /Parameter/bymodeldomain?modelDomainId=123
        [HttpGet]
        [ActionName("bymodeldomain")]
        public IQueryable<Parameter> ByModelDomain(int modelDomainId)
        {
            ISharedDAL sharedDAL = new SharedDAL(this.scope);
            IOperationalDAL operationalDAL = new OperationalDAL(this.scope);

            // The int query value is widened to long, the id type the other controllers pass to
            // this lookup.
            ModelDomain modelDomain = operationalDAL.ModelDomain.GetByID((long)modelDomainId);
            return ParameterExDAL.GetByModelDomain(sharedDAL.Parameter, modelDomain).AsQueryable();
        }
    }
}

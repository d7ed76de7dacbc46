/*
 * Lists every HDF file record over HTTP GET, returning the OperationalDAL's unfiltered query of
 * all files; the DAL is opened on the controller's session scope.
 */
using CalviNor.Server.Controllers;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using MOHID.Operational.DAL;
using System.Linq;
using System.Web.Http;
using System.Web.Http.OData;

namespace CalviNor.Plugins.Server.RestAPI.Operational.Controllers
{
    public class HDFFileController : BaseApiController
    {
        public HDFFileController() : base() { }

        public HDFFileController(ISessionScope scope) : base(scope)
        {
        }

        // GET /HDFFile/list
        [HttpGet]
        [ActionName("list")]
        public IQueryable<HDFFile> Get()
        {
            IOperationalDAL operationalDAL = new OperationalDAL(this.scope);
            return operationalDAL.HDFFile.GetAllQueryable();
        }
    }
}

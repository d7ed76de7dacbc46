using System.Web.Http;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Server.Controllers
{
    /// <summary>
    /// A controller with a database scope of its own, opened when the controller is made for a request
    /// (unless one is given) and closed, committing, when Web API disposes of it.
    /// </summary>
    public abstract class BaseApiController : ApiController
    {
        protected ISessionScope scope;

        protected BaseApiController()
            : this(BDManagerBaseClass.Instance.NewISessionScope())
        {
        }

        protected BaseApiController(ISessionScope scope)
        {
            this.scope = scope;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && scope != null)
                scope.Dispose();
            base.Dispose(disposing);
        }
    }
}

/*
 * Web API action filter that, after an action runs, sets the response's content-type charset to
 * UTF-8 whenever a response, content and content type all exist.
 */
using System.Text;
using System.Web.Http.Filters;

namespace CalviNor.Server
{
    public class EncodingFilter : ActionFilterAttribute
    {
        public override void OnActionExecuted(System.Web.Http.Filters.HttpActionExecutedContext actionExecutedContext)
        {
            if (actionExecutedContext.Response != null && actionExecutedContext.Response.Content != null && actionExecutedContext.Response.Content.Headers.ContentType != null)
            {
                actionExecutedContext.Response.Content.Headers.ContentType.CharSet = Encoding.UTF8.BodyName;
            }
        }
    }
}

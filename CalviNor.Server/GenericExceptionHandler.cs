/*
 * Logs an exception leaving a controller action together with the request URI, then answers with a
 * 500 response that carries only the exception's message.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http.Filters;
using Common.Logging;

namespace CalviNor.Server
{
    /// <summary>
    /// Logs an exception that leaves a controller action and answers 500 with its message.
    /// </summary>
    public class GenericExceptionHandler : ExceptionFilterAttribute
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(GenericExceptionHandler));

        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            logger.Error("Error answering " + actionExecutedContext.Request.RequestUri, actionExecutedContext.Exception);
            // Setting Response replaces the unhandled exception, so the client gets this message
            // body rather than the exception's stack trace.
            actionExecutedContext.Response = actionExecutedContext.Request.CreateErrorResponse(HttpStatusCode.InternalServerError, actionExecutedContext.Exception.Message);
        }
    }
}

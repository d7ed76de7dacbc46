using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace CalviNor.Server
{
    /// <summary>
    /// Makes the user of a request from its HTTP Basic credentials, through the PrincipalProvider, and asks
    /// for Basic credentials when the answer is 401 (as [Authorize] gives without a user).
    /// </summary>
    public class BasicAuthMessageHandler : DelegatingHandler
    {
        public IPrincipalProvider PrincipalProvider { get; set; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            AuthenticationHeaderValue authorization = request.Headers.Authorization;
            if (authorization != null && authorization.Scheme == "Basic" && authorization.Parameter != null)
            {
                string[] credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Parameter)).Split(new[] { ':' }, 2);
                IPrincipal principal = credentials.Length == 2 ? PrincipalProvider.CreatePrincipal(credentials[0], credentials[1]) : null;
                if (principal != null)
                {
                    Thread.CurrentPrincipal = principal;
                    request.GetRequestContext().Principal = principal;
                }
            }

            HttpResponseMessage response = await base.SendAsync(request, cancellationToken);
            if (response.StatusCode == HttpStatusCode.Unauthorized)
                response.Headers.WwwAuthenticate.Add(new AuthenticationHeaderValue("Basic", "realm=\"Server\""));
            return response;
        }
    }

    /// <summary>
    /// Gives the user for a user name and password, or null when they are not accepted.
    /// </summary>
    public interface IPrincipalProvider
    {
        IPrincipal CreatePrincipal(string username, string password);
    }

    /// <summary>
    /// Accepts every user name and password.
    /// </summary>
    public class DummyPrincipalProvider : IPrincipalProvider
    {
        public IPrincipal CreatePrincipal(string username, string password)
        {
            return new GenericPrincipal(new GenericIdentity(username, "Basic"), new string[0]);
        }
    }
}

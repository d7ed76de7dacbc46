// Stand-in for ASP.NET Web API SelfHost: HttpSelfHostServer listens with HttpListener on the port and path of the
// configuration's base address (on every host name, as the real one does by default) and hands each request to the
// Web API pipeline of its base class HttpServer (Microsoft.AspNet.WebApi.Core), then writes the answer back.
// An answer that can't be written is logged and answers 500.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Hosting;

namespace System.Web.Http.SelfHost
{
    /// <summary>
    /// The configuration only carries the base address and roots the route collection at its path;
    /// the server turns that address into its single listener prefix, OpenAsync starts a loop that
    /// gives each incoming context its own task, and CloseAsync ends that loop by closing the
    /// listener.
    /// </summary>
    public class HttpSelfHostConfiguration : HttpConfiguration
    {
        public HttpSelfHostConfiguration(string baseAddress)
            : this(new Uri(baseAddress))
        {
        }

        public HttpSelfHostConfiguration(Uri baseAddress)
            : base(new HttpRouteCollection(baseAddress.AbsolutePath))
        {
            BaseAddress = baseAddress;
        }

        public Uri BaseAddress { get; private set; }
    }

    public class HttpSelfHostServer : HttpServer
    {
        private readonly HttpListener listener = new HttpListener();

        public HttpSelfHostServer(HttpSelfHostConfiguration configuration)
            : base(configuration)
        {
            // Unlike the real configuration, which also serves https base addresses over TLS, the
            // prefix here always uses http.
            listener.Prefixes.Add(string.Format("http://+:{0}{1}", configuration.BaseAddress.Port, configuration.BaseAddress.AbsolutePath));
        }

        public Task OpenAsync()
        {
            listener.Start();
            Task.Run(Listen);
            return Task.FromResult(0);
        }

        public Task CloseAsync()
        {
            listener.Close();
            return Task.FromResult(0);
        }

        private async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return; // closed
                }
                Task.Run(() => Answer(context));
            }
        }

        private async Task Answer(HttpListenerContext context)
        {
            HttpListenerRequest listenerRequest = context.Request;
            HttpListenerResponse listenerResponse = context.Response;
            using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(listenerRequest.HttpMethod), listenerRequest.Url))
            {
                if (listenerRequest.HasEntityBody)
                    request.Content = new StreamContent(listenerRequest.InputStream);
                foreach (string name in listenerRequest.Headers)
                {
                    string[] values = listenerRequest.Headers.GetValues(name);
                    if (!request.Headers.TryAddWithoutValidation(name, values) && request.Content != null)
                        request.Content.Headers.TryAddWithoutValidation(name, values);
                }
                request.Properties[HttpPropertyKeys.IsLocalKey] = new Lazy<bool>(() => listenerRequest.IsLocal);

                using (HttpResponseMessage response = await SendAsync(request, CancellationToken.None))
                {
                    // The content is written out here, so an error in writing it answers 500.
                    try { if (response.Content != null) await response.Content.LoadIntoBufferAsync(); }
                    catch (Exception ex)
                    {
                        Common.Logging.LogManager.GetLogger(typeof(HttpSelfHostServer)).Error("Error writing the answer to " + listenerRequest.Url, ex);
                        listenerResponse.StatusCode = 500;
                        listenerResponse.Close();
                        return;
                    }
                    listenerResponse.StatusCode = (int)response.StatusCode;
                    listenerResponse.StatusDescription = response.ReasonPhrase;
                    foreach (var header in response.Headers)
                        listenerResponse.AddHeader(header.Key, string.Join(", ", header.Value));
                    byte[] body = new byte[0];
                    if (response.Content != null)
                    {
                        body = await response.Content.ReadAsByteArrayAsync();
                        foreach (var header in response.Content.Headers.Where(h => h.Key != "Content-Length"))
                            listenerResponse.AddHeader(header.Key, string.Join(", ", header.Value));
                    }
                    listenerResponse.ContentLength64 = body.Length;
                    await listenerResponse.OutputStream.WriteAsync(body, 0, body.Length);
                    listenerResponse.Close();
                }
            }
        }
    }
}

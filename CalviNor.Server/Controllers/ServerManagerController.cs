/*
 * Web API controller whose actions all use GET and require authorization, reading and changing
 * plugin state through the PluginManager singleton. The list action returns the assembly version
 * plus every plugin's details. The start and stop actions first check that the plugin exists and
 * answer 404 if not, then call the manager and either return fresh details or answer 500. The
 * startall and stopall actions loop over every plugin, swallow each failure, and end by returning
 * the same payload as list.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using CalviNor.Server;

namespace CalviNor.Server.Controllers
{
    public class ServerManagerController : ApiController
    {
        
        [HttpGet]
        [ActionName("list")]
        [Authorize]
        public object[] Get()
        {
            // Parses the assembly's full display name to read its version, which becomes the first
            // array element; the second is the array of plugin details.
            AssemblyName assemblyName = new AssemblyName(GetType().Assembly.FullName);

            return new object[] { 
                assemblyName.Version.ToString(),
                PluginManager.Instance.GetStatusDescription()
            };
        }

        /// <summary>
        /// The route template carries only controller and action, so pluginName is bound from the
        /// query string.
        /// </summary>
        [HttpGet]
        [ActionName("stop")]
        [Authorize]
        public PluginDetails StopPlugin(string pluginName)
        {
            // Checking first makes an unknown name yield 404 rather than the 500 that StopPlugin's
            // false return would produce.
            if (PluginManager.Instance.GetPluginDetails(pluginName) == null)
            {
                var notFoundResponseMessage = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = new StringContent(string.Format("Plugin {0} not found", pluginName))
                };

                throw new HttpResponseException(notFoundResponseMessage);
            }
            bool result = PluginManager.Instance.StopPlugin(pluginName);
            if (result)
            {
                // Details are read again after stopping so the response shows the plugin's new
                // state.
                return PluginManager.Instance.GetPluginDetails(pluginName);
            }
            var notAvailableResponseMessage = new HttpResponseMessage(HttpStatusCode.InternalServerError);
            throw new HttpResponseException(notAvailableResponseMessage);
        }

        [ActionName("stopall")]
        [HttpGet]
        [Authorize]
        public object[] StopAll()
        {
            foreach (PluginDetails plugin in PluginManager.Instance.GetStatusDescription())
            {
                try
                {
                    // A throwing plugin is skipped so the rest are still stopped; each boolean
                    // result is ignored, and outcomes show only in the final status list.
                    PluginManager.Instance.StopPlugin(plugin.PluginName);
                }
                catch (Exception)
                {
                }
            }
            return Get();
        }

        [HttpGet]
        [ActionName("startall")]
        [Authorize]
        public object[] StartPlugin()
        {
            foreach (PluginDetails plugin in PluginManager.Instance.GetStatusDescription())
            {
                try
                {
                    PluginManager.Instance.StartPlugin(plugin.PluginName);
                }
                catch (Exception)
                {
                }

            }
            return Get();
        }

        [HttpGet]
        [ActionName("start")]
        [Authorize]
        public PluginDetails StartPlugin(string pluginName)
        {
            if (PluginManager.Instance.GetPluginDetails(pluginName) == null)
            {
                var notFoundResponseMessage = new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = new StringContent(string.Format("Plugin {0} not found", pluginName))
                };

                throw new HttpResponseException(notFoundResponseMessage);
            }
            bool result = PluginManager.Instance.StartPlugin(pluginName);
            if (result)
            {
                return PluginManager.Instance.GetPluginDetails(pluginName);
            }
            var notAvailableResponseMessage = new HttpResponseMessage(HttpStatusCode.InternalServerError);
            throw new HttpResponseException(notAvailableResponseMessage);
        }
    }
}

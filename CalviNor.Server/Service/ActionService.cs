/*
 * Windows service host for the action server. OnStart configures log4net and runs the database
 * check. It then optionally opens a self-hosted Web API on localhost, using the port from the REST
 * API Port app setting. Last, it touches PluginManager.Instance so that plugins are discovered and
 * started. OnStop closes the self-hosted server if one was opened.
 */
using System.Net.Http;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Web.Http;
using Common.Logging;
using CalviNor.Server.Controllers;
using Newtonsoft.Json;
using PT.FrameworkIntegration.DAL;
using System.Web.Http.SelfHost;
using System;
using log4net.Config;

namespace CalviNor.Server.Service
{
    public class ActionService : ServiceBase
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(ActionService));

        private HttpSelfHostServer server;

        /// <summary>
        /// Set by the constructor; when false, OnStart skips the HTTP server and only the plugins
        /// run.
        /// </summary>
        bool _startRestServer;

        private System.ComponentModel.IContainer components = null;

        public ActionService(bool startRestServer)
        {
            InitializeComponent();
            _startRestServer = startRestServer;
        }

        protected override void OnStart(string[] args)
        {
            logger.Info("Action Server is starting...");
            XmlConfigurator.Configure();

            // A server left from an earlier start is closed before a new one may be opened on the
            // same port.
            if (server != null)
            {
                logger.Info("Close Rest Server");
                server.CloseAsync();
            }

            BDManagerBaseClass.CompanyType = BDManagerBaseClass.CompanyTypes.calvinor;
            logger.Info("Action Server: Checking DB...");
            Program.CheckDb();

            if (_startRestServer)
            {
                logger.Info("Starting Rest API");
                // Init RestAPI
                string baseAddress = string.Format("http://localhost:{0}/", System.Configuration.ConfigurationManager.AppSettings["REST API Port"]);
                var config = new HttpSelfHostConfiguration(baseAddress);
                config.Filters.Add(new EncodingFilter());
                config.Filters.Add(new GenericExceptionHandler());

                // The template includes an action segment, so methods are chosen by their
                // ActionName, as in api/servermanager/stop.
                config.Routes.MapHttpRoute(
                    name: "ApiWithAction",
                    routeTemplate: "api/{controller}/{action}"
                );

                // With no XML media types left, JSON is the only formatter that content
                // negotiation can pick.
                config.Formatters.XmlFormatter.SupportedMediaTypes.Clear();
                config.Formatters.JsonFormatter.SerializerSettings.Converters.Add(new ProxyConverter());
                config.AddODataQueryFilter();

                config.MessageHandlers.Add(new BasicAuthMessageHandler()
                {
                    PrincipalProvider = new DummyPrincipalProvider()
                });

                server = new HttpSelfHostServer(config);
                // Wait blocks OnStart until the listener is open, so a bind failure surfaces as an
                // exception during service start.
                server.OpenAsync().Wait();
                logger.InfoFormat("The api server is running at {0}api/", baseAddress);
            }
            else
            {
                logger.Info("WARNING:    -    Server running without REST API!!!");
            }

            logger.Info("Action Server: Initializing Plugins...");
            // Reading the count forces the singleton to be built, which discovers and starts every
            // plugin.
            int pluginCount = PluginManager.Instance.PluginCount;
            logger.Info("Action Server is started!");
        }

        protected override void OnStop()
        {
            if (server != null)
            {
                logger.Info("Stopping Action Server");
                server.CloseAsync();
            }
            logger.Info("Action Server is stopped");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ServiceName = "Action Server";
        }
    }
}

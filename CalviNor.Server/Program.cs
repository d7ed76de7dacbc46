/*
 * Entry point of the server process. "-install" with one switch runs InstallUtil on this
 * executable in a separate AppDomain; "-checkdb" only checks or creates the database; "-console"
 * checks the database, can self-host the REST API and waits on the console; no arguments runs the
 * process as a Windows service. CheckDb is shared by both database paths and ends the process with
 * exit code 1 on any failure.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Configuration;
using System.Threading;
using CalviNor.BDManager;
using CalviNor.Generic.UI.Controls;
using CalviNor.Utils;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.RiskManagement.Business;
using CalviNor.Server.Service;
using Common.Logging;
using PT.FrameworkIntegration.DAL;
using System.Web.Http;
using System.Web.Http.SelfHost;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Server.Controllers;
using log4net.Config;
using Newtonsoft.Json;

namespace CalviNor.Server
{
    class Program
    {
        /// <summary>
        /// Handed to the database setup dialog as its deploy step; the setup routines run in this
        /// fixed order.
        /// </summary>
        private static void DeployActionServer()
        {
            ActionEnvironmentalDeploy.SetUpActionEnvironmental();
            ActionEnvironmentalDeploy.SetupINAGParameter();
            RiskManagementDeploy.SetUpForestFireRisk();
            RiskManagementDeploy.SetUpMeteorologicRisk();
            RiskManagementDeploy.SetUpFloodRisk();
            RiskManagementDeploy.CheckForWaterQualityRisk();
            RiskManagementDeploy.SetupVesselTrafficRisk();
        }

        public static void CheckDb()
        {
            var logger = LogManager.GetLogger(typeof(Program));
            try
            {
                BDManagerBaseClass.CompanyType = BDManagerBaseClass.CompanyTypes.calvinor;

                // A missing database opens the setup dialog; an existing one goes to the update
                // path below.
                if (!BDManagerBaseClassNH.ValidateDatabaseExistence())
                {
                    using (var dlgSetupDB = new DlgSetupDatabase_v2(CalviNorApplications.ActionServer))
                    {
                        dlgSetupDB.DeployMethod = DeployActionServer;
                        dlgSetupDB.ShowDialog();

                        // A non-empty ErrorCode means setup failed; the exception thrown here is
                        // caught by this method's own handler, which logs and exits with code 1.
                        if (!string.IsNullOrEmpty(dlgSetupDB.ErrorCode))
                        {
                            MessageBox.Show("The database is not set up.\n Please try again!", "Setup database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            logger.Error("Application closed (EXIT)");
                            throw new NotSupportedException("Data base is not ready");
                        }
                    }
                }
                else
                {
                    // update.sql is removed before the session scope opens, so the check below
                    // only runs a script that appears after this deletion.
                    var strFileUpdate = Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "update.sql");
                    if (File.Exists(strFileUpdate))
                        File.Delete(strFileUpdate);

                    using (BDManagerBaseClass.GetInstance().NewISessionScope())
                    {
                        logger.Info("******* Application Started *******");
                    }

                    if (File.Exists(Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "update.sql")))
                    {
                        logger.Info("Data Base Update Started");
                        var sqlString = File.ReadAllText(strFileUpdate);
                        CalviNor.BDManager.BDManagerBaseClassNH.ExecuteSQL(sqlString);
                        logger.Info("Data Base Updated!");
                    }
                }

                // Reached only when every step succeeded.
                Environment.ExitCode = 0;
            }
            catch (Exception exception)
            {
                logger.Error("Fail in the access to DataBase.\n Try to create new data base", exception);
                logger.Error("Application closed (EXIT)");
                Environment.Exit(1);
            }
        }

        static void Main(string[] args)
        {
            if (args.GetLength(0) >= 1 && args[0] == "-install")
            {
                if (args.Length == 2)
                {
                    // The switch is turned into InstallUtil form: "-i" becomes "/i", "-u" becomes
                    // "/u"; Replace changes every '-' in it.
                    if (args[1][0] == '-')
                        args[1] = args[1].Replace('-', '/');

                    AppDomain domain = AppDomain.CreateDomain("Service Installer");
                    Type objType = typeof(System.Object);
                    string objectLocation = objType.Assembly.Location;
                    // InstallUtil.exe is looked up in the folder of the assembly that defines
                    // System.Object, the framework directory.
                    System.Text.StringBuilder sb = new System.Text.StringBuilder(objectLocation.Substring(0, objectLocation.LastIndexOf("\\")));
                    sb.Append("\\InstallUtil.exe");
                    Assembly assembly = typeof(Program).Assembly;
                    string fileName = assembly.ManifestModule.Name;

                    // InstallUtil receives the switch and this executable's module file name,
                    // running in the separate domain created above.
                    domain.ExecuteAssembly(sb.ToString(), null, new string[] { args[1], fileName });

                }
                else
                {
                    Console.WriteLine("Usage: -install -i or -install -u\n");
                }
            }
            else
            {

                var logger = LogManager.GetLogger(typeof(Program));

                // Only the UI culture is set here, with "." as its decimal separator.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-us");
                Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberDecimalSeparator = ".";

                logger.Info("Arguments");
                foreach (var arg in args)
                    logger.Info("Arg: " + arg);

                // True only when the key exists and its value is "true" in any letter case; a
                // missing key leaves the REST server off.
                bool startRestServer = ConfigurationManager.AppSettings.AllKeys.Contains("StartRestServer") && ConfigurationManager.AppSettings["StartRestServer"].ToUpper() == "TRUE";

                if (args.GetLength(0) >= 1)
                {
                    if (args[0] == "-checkdb")
                    {
                        // Logging is configured from the application configuration before the
                        // database check.
                        XmlConfigurator.Configure();
                        Program.CheckDb();
                        return;
                    }

                    if (args[0] == "-console")
                    {
                        Program.CheckDb();
                        BDManagerBaseClass.CompanyType = BDManagerBaseClass.CompanyTypes.calvinor;
                        BDManagerBaseClass.GetInstance();

                        if (startRestServer)
                        {
                            // Init RestAPI
                            string baseAddress = string.Format("http://0.0.0.0:{0}/", ConfigurationManager.AppSettings["REST API Port"]);
                            var config = new HttpSelfHostConfiguration(baseAddress);
                            config.Filters.Add(new EncodingFilter());
                            config.Filters.Add(new GenericExceptionHandler());

                            // Routes are api/{controller}/{action}, so every call names both the
                            // controller and the action.
                            config.Routes.MapHttpRoute(
                                name: "ApiWithAction",
                                routeTemplate: "api/{controller}/{action}"
                            );


                            // With no XML media types left, responses use the JSON formatter,
                            // which gets the proxy converter.
                            config.Formatters.XmlFormatter.SupportedMediaTypes.Clear();
                            config.Formatters.JsonFormatter.SerializerSettings.Converters.Add(new ProxyConverter());
                            config.AddODataQueryFilter();

                            // Every request passes through the basic authentication handler with
                            // this principal provider.
                            config.MessageHandlers.Add(new BasicAuthMessageHandler()
                            {
                                PrincipalProvider = new DummyPrincipalProvider()
                            });

                            var server = new HttpSelfHostServer(config);
                            // Blocks until the listener is open, so the message below is printed
                            // only once the server accepts calls.
                            server.OpenAsync().Wait();
                            Console.WriteLine("The api server is running at {0}api/", baseAddress);
                        }
                        else
                        {
                            Console.WriteLine("WARNING:    -    Server running without REST API!!!");
        }

                        Console.WriteLine("Starting the api server plugins...");
                        int pluginCount = PluginManager.Instance.PluginCount;
                        // Waits for a line on the console; the process, and the self-hosted server
                        // with it, stays up until then.
                        Console.ReadLine();
                    }
                    else
                        logger.Error("Unknown parameters!");
                }
                else
                {
                    // Service mode; the REST flag is passed on to ActionService.
                    XmlConfigurator.Configure();
                    ServiceBase[] ServicesToRun;
                    ServicesToRun = new ServiceBase[] 
				{ 
					new ActionService(startRestServer)
				};
                    ServiceBase.Run(ServicesToRun);
                }
            }
        }


    }
}

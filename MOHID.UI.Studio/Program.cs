#region

using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CalviNor.LicenseManager;
using CalviNor.Utils;
using Common.Logging;
using GeoAPI;
using ICSharpCode.SharpZipLib.Zip;
using log4net.Config;
using MOHID.UI.Studio.Properties;
using MOHID.Studio.Common;
using MOHID.Studio.UI.Configuration;
using NetTopologySuite;
using Ninject;
using PT.FrameworkIntegration.DAL;
using Qios.DevSuite.Components;
using log4net.Repository.Hierarchy;

#endregion

namespace MOHID.UI.Studio
{
    internal static class Program
    {
        private static ILog logger;

        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            //Register to handle the UnhandledException event within the current application domain.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.ThreadException += Application_ThreadException;

            MainForm2 dbform = null;
            try
            {
                XmlConfigurator.Configure();

                logger = Common.Logging.LogManager.GetLogger(typeof(Program));

                logger.Info("Starting MOHID Studio");
                BasicConfigurator.Configure();

                if (args.Count() == 1 && args[0].ToLower() == "-checkacl")
                {
                    logger.Debug("MOHID.Studio Permissions Setting");

                    //Update ACL of entire application and configuration folder
                    UpdateACL();

                    Environment.Exit(0);
                }

                logger.Debug("Setting UI Language");

                //Define Interface Language

                if (!string.IsNullOrEmpty(CalviNor.Utils.Configuration.CurrentConfiguration.UILanguage))
                    try
                    {
                        Thread.CurrentThread.CurrentUICulture =
                            new CultureInfo(CalviNor.Utils.Configuration.CurrentConfiguration.UILanguage);
                    }
                    catch (Exception)
                    {
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-us");
                    }
                else
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-us");

                // The current UI must use the dot as the decimal separator, it is needed for MOHID Studio output files
                logger.Debug("Setting Decimal Separator");
                Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberDecimalSeparator = ".";

                //Load Ninject
                logger.Debug("Creating Kernel");
                var kernel = new StandardKernel();
                kernel.Load("MOHID.Studio.UI.dll");

                logger.Debug("Getting Process Info");
                if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Count() > 1)
                {
                    MessageBox.Show(Resources.Program_Main_1, Resources.Program_Main_Information,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //Ensure Application as the Current Path
#if (!DEBUG)
                logger.Debug("Setting Current Directory");
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
#endif
                logger.Debug("Setting Company Type");
                //Ensure Correct Company Type
                BDManagerBaseClass.CompanyType = BDManagerBaseClass.CompanyTypes.ActionTelnovio;

                logger.Debug("Getting Path to License File");
                //Search for the default license file location
                LicenseManager.LicenseFile =
                    LicenseManager.GetDefaultLicenseFilePath(LicenseHelper.CalviNorProducts.MohidStudio);

                logger.Debug("Starting LicenseManager!");
                //Define Last Usedage Date on License Manager
                if (MOHID.Studio.Configuration.Configuration.CurrentConfiguration.LastUsageDate.HasValue)
                    if (DateTime.Today > MOHID.Studio.Configuration.Configuration.CurrentConfiguration.LastUsageDate.Value)
                        LicenseManager.Instance.LastUsedDay = DateTime.Today;
                    else
                        LicenseManager.Instance.LastUsedDay = MOHID.Studio.Configuration.Configuration.CurrentConfiguration.LastUsageDate.Value;
                else
                    LicenseManager.Instance.LastUsedDay = DateTime.Today;

                logger.Debug("Setting Current Culture");
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-us");

                logger.Debug("Starting NTS Services");
                //Set the NTS as the default provider for GeoAPI operations
                GeometryServiceProvider.Instance = new NtsGeometryServices();
            }
            catch (Exception ex)
            {
                logger.Fatal("Error initializing Application - Step 1", ex);
            }

            //Initialize Application
            try
            {
                logger.Debug("Enabling Visual Styles");
                Application.EnableVisualStyles();

                logger.Debug("Setting Qios - Step 1");
                QGlobalFont.Instance.InheritFromWindows = false;

                logger.Debug("Setting Font Family");
                var fontFamily = new FontFamily("Segoe UI");

                QGlobalFont.Instance.Font = new Font(fontFamily, 9);

                logger.Debug("Setting Qios - Step 2");
                QColorScheme.Global.InheritCurrentThemeFromWindows = false;

                QColorScheme.Global.CurrentTheme = "HighContrast";
            }
            catch (Exception ex)
            {
                logger.Fatal("Error initializing Visual Styles", ex);
                QGlobalFont.Instance.Font = new Font("Tahoma", 8.25f);
            }

            logger.Info("Asking for Data Base");
            if (CalviNor.Utils.Configuration.CurrentConfiguration.AskForDataBase)
                using (var dialog = new DlgStartupDatabaseConfig())
                {
                    dialog.ShowDialog();
                }


            logger.Debug("Initializaing Main Form");
            dbform = new MainForm2(); //Main Form

            logger.Debug("Starting Main Form");
            Application.Run(dbform);
        }

        /// <summary>
        ///     Called when [application_ thread exception].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Threading.ThreadExceptionEventArgs" /> instance containing the event data.</param>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            var crashReportData = new StringBuilder();
            crashReportData.AppendLine(e.Exception.Message);
            foreach (var chr in e.Exception.StackTrace) crashReportData.Append(chr);

            if (e.Exception.InnerException != null)
            {
                crashReportData.AppendLine();
                crashReportData.AppendLine("Inner Exeception");
                crashReportData.AppendLine(e.Exception.InnerException.Message);
                foreach (var chr in e.Exception.InnerException.StackTrace) crashReportData.Append(chr);
            }

            SendCrashReport(crashReportData.ToString());
        }

        /// <summary>
        ///     Handles the UnhandledException event of the CurrentDomain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.UnhandledExceptionEventArgs" /> instance containing the event data.</param>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception)
            {
                var crashReportData = new StringBuilder();
                var exception = e.ExceptionObject as Exception;
                crashReportData.AppendLine(exception.Message);
                foreach (var chr in exception.StackTrace) crashReportData.Append(chr);

                if (exception.InnerException != null)
                {
                    crashReportData.AppendLine();
                    crashReportData.AppendLine("Inner Exeception");
                    crashReportData.AppendLine(exception.InnerException.Message);
                    foreach (var chr in exception.InnerException.StackTrace) crashReportData.Append(chr);
                }

                SendCrashReport(e.ExceptionObject.ToString());
            }
            else
            {
                SendCrashReport(e.ExceptionObject.ToString());
            }
        }

        /// <summary>
        ///     Sends the crash report.
        /// </summary>
        /// <param name="message">The message.</param>
        private static void SendCrashReport(string message)
        {
            if (MOHID.Studio.Configuration.Configuration.CurrentConfiguration.SendBugReportAfterCrash)
            {
                var logFile = Path.Combine(ConfigurationBase.ApplicationDataFolder, "log4netMohidStudio.txt");
                var zipLog = Path.Combine(ConfigurationBase.ApplicationDataFolder,
                    "MohidStudioErrorReport.txt.zip");
                var crashReport = new StringBuilder();
                var myAssemblyName = new AssemblyName(Assembly.GetEntryAssembly().FullName);
                //Add Debug Data
                crashReport.AppendLine("MOHID Studio Crash Report");
                crashReport.AppendLine("VERSION          : " + myAssemblyName.Version);
                crashReport.AppendLine("SERIAL_NUMBER    : " + LicenseManager.Instance.LicenseSerialNumber);
                crashReport.AppendLine("LICENCE_STATUS   : " + LicenseManager.Instance.LicenseStatus);
                crashReport.AppendLine("USAGE_RESTRICTED : " + LicenseManager.Instance.UsageIsRestricted);
                crashReport.AppendLine("MACHINE_NAME     : " + Environment.MachineName);
                //Add exception Data runtime begin
                crashReport.AppendLine("<BeginException>");
                crashReport.AppendLine(message);
                crashReport.AppendLine("<EndException>");
                LicenseManager.Instance.ReportCrash(crashReport.ToString());
                logger.Debug(crashReport);
                //----- HACK!!!! -------
                //Temporary hack for Log Lock large explanation can be found here
                //"https://groups.google.com/forum/?fromgroups#!topic/log4net-dev/FnsBupYN314"
                //This hack close the file stream!!!, so after sending the report don't save
                //or write on the log file!!!
                var log = log4net.LogManager.GetLogger(typeof(Program));
                var hierarchyLogger = (Logger)log.Logger;
                hierarchyLogger.RemoveAllAppenders();
                //***** End OF HACK !!! ******

                //Create Log zip Data
                var tempLog = Path.GetTempFileName();
                File.Copy(logFile, tempLog, true);

                try
                {
                    var zipper = ZipFile.Create(zipLog);
                    zipper.BeginUpdate();
                    zipper.Add(tempLog, Path.GetFileName(logFile));
                    zipper.CommitUpdate();
                    zipper.Close();

                    File.Delete(tempLog);

                    //Send Email
                    EmailHandler.SendEmailMessage("MOHID Studio Crash", crashReport.ToString(),
                        CalviNor.Utils.Configuration.CurrentConfiguration.MailErrorReport, zipLog, null);
                }
                catch (Exception)
                {
                }

                if (!Environment.HasShutdownStarted)
                    MessageBox.Show("Sorry the application has crashed.\nThe crash report has been send.",
                        "MOHID Studio has Crashed", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //Process Cleanup because there is no other way to guarantee closing the process
                Process.GetCurrentProcess().Kill();
            }
        }


        public static void UpdateACL()
        {
            try
            {
                if (logger == null)
                {
                    logger = Common.Logging.LogManager.GetLogger(typeof(Program));
                }

                //Start message queue and app log ACL update
                string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                var directoryPath = Path.Combine(commonAppData, "Action Telnovio", "MOHID Studio");
                var configPath = Path.Combine(commonAppData, "Action Telnovio", "MOHID Studio", "Configurations");

                var directoryPath86 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Action Telnovio", "MOHID Studio");
                var directoryPath64 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Action Telnovio", "MOHID Studio");

                SetPermissionsInFolder(directoryPath);
                SetPermissionsInFolder(configPath);

                SetPermissionsInFolder(directoryPath86);
                SetPermissionsInFolder(directoryPath64);
            }
            catch (Exception ex)
            {
                if (logger != null)
                    logger.Debug("Error Setting Permissions:" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        private static void SetPermissionsInFolder(string folderPath)
        {
            logger.Debug("Trying setting permissions for " + folderPath);
            if (Directory.Exists(folderPath))
            {
                var dInfo = new DirectoryInfo(folderPath);

                var dSecurity = Directory.GetAccessControl(folderPath);

                var users = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

                var commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                var rights = folderPath.StartsWith(commonAppData, StringComparison.OrdinalIgnoreCase)
                    ? FileSystemRights.Modify
                    : FileSystemRights.ReadAndExecute;

                dSecurity.AddAccessRule(new FileSystemAccessRule(users,
                    rights,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None,
                    AccessControlType.Allow));


                Directory.SetAccessControl(folderPath, dSecurity);

                logger.Debug("Sucess in setting permissions for " + folderPath);
            }
        }
    }
}

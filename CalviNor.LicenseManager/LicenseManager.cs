using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using CalviNor.Utils;

namespace CalviNor.LicenseManager
{
    /// <summary>
    /// How the licence of this machine stands: no serial number in the licence file, or a serial number that
    /// was not validated.
    /// </summary>
    public enum LicenseStatuses
    {
        NoLicense,
        Refused
    }

    /// <summary>
    /// The licence client. The licence file holds the serial number on its first line; the licence and update
    /// server (the LicenseServer setting of the program's .config, this machine by default) validates it for the
    /// product and the last day of use, answers the latest version and its download page, and takes the crash
    /// reports. The server's validation protocol is not part of this code, so no answer of it validates a
    /// licence: usage stays restricted to the limits below.
    /// </summary>
    public class LicenseManager
    {
        /// <summary>Grid points (IUB x JUB) of one grid in restricted usage.</summary>
        public const int MaxGridPointsRestricted = 10000;
        /// <summary>Nested domains of one solution in restricted usage.</summary>
        public const int MaxNestedProjectsRestricted = 1;

        private static LicenseManager instance;
        private LicenseStatuses? licenseStatus;

        public static string LicenseFile { get; set; }

        /// <summary>Address of the licence and update server.</summary>
        public static string LicenseServer { get; set; } = ConfigurationManager.AppSettings["LicenseServer"] ?? "http://localhost:8086/";

        public static LicenseManager Instance
        {
            get { return instance ?? (instance = new LicenseManager()); }
        }

        public static string GetDefaultLicenseFilePath(LicenseHelper.CalviNorProducts product)
        {
            return Path.Combine(ConfigurationBase.ApplicationDataFolder, product + ".lic");
        }

        public DateTime LastUsedDay { get; set; } = DateTime.Today;

        /// <summary>The serial number in the licence file; empty without one.</summary>
        public string LicenseSerialNumber
        {
            get
            {
                return LicenseFile != null && File.Exists(LicenseFile) ? (File.ReadLines(LicenseFile).FirstOrDefault() ?? "").Trim() : "";
            }
        }

        /// <summary>Asked of the server once; CheckLicense asks again.</summary>
        public LicenseStatuses LicenseStatus
        {
            get { return licenseStatus ?? CheckLicense(); }
        }

        public bool UsageIsRestricted
        {
            get { return true; }
        }

        /// <summary>The status of the serial number of the licence file; a serial number stays refused.</summary>
        public LicenseStatuses CheckLicense()
        {
            licenseStatus = LicenseSerialNumber == "" ? LicenseStatuses.NoLicense : LicenseStatuses.Refused;
            return licenseStatus.Value;
        }

        /// <summary>Writes the serial number to the licence file and checks it again.</summary>
        public LicenseStatuses Register(string serialNumber)
        {
            File.WriteAllText(LicenseFile, serialNumber.Trim());
            return CheckLicense();
        }

        /// <summary>An empty string when a grid of that many points is allowed, else the reason.</summary>
        public string CheckNumberOfGridPoints(int numberOfGridPoints)
        {
            if (UsageIsRestricted && numberOfGridPoints > MaxGridPointsRestricted)
                return string.Format("A grid of {0} points exceeds the {1} points allowed without a valid licence.", numberOfGridPoints, MaxGridPointsRestricted);
            return "";
        }

        /// <summary>An empty string when one more nested domain is allowed beside those the solution has, else the reason.</summary>
        public string CheckNumberOfNestedProjects(int numberOfNestedProjects)
        {
            if (UsageIsRestricted && numberOfNestedProjects >= MaxNestedProjectsRestricted)
                return string.Format("Without a valid licence a solution can hold {0} nested domain(s).", MaxNestedProjectsRestricted);
            return "";
        }

        /// <summary>Sends a crash report to the server; a failure to send is ignored.</summary>
        public void ReportCrash(string report)
        {
            try
            {
                using (var client = new WebClient())
                    client.UploadString(LicenseServer + "crash?product=" + LicenseHelper.CalviNorProducts.MohidStudio, report);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>The version of the running program.</summary>
        public string GetActualVersion()
        {
            return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString();
        }

        /// <summary>The latest version the server offers; empty when it gives none.</summary>
        public string GetLatestAvailableVersion()
        {
            return Ask("version", "");
        }

        /// <summary>The download page of the latest version; empty when the server gives none.</summary>
        public string GetLatestAvailableVersionUrl()
        {
            return Ask("versionurl", "");
        }

        /// <summary>The server's answer to a question about the product; empty when it refuses or cannot be reached.</summary>
        private static string Ask(string question, string arguments)
        {
            try
            {
                using (var client = new WebClient())
                    return client.DownloadString(LicenseServer + question + "?product=" + LicenseHelper.CalviNorProducts.MohidStudio + arguments).Trim();
            }
            catch (WebException)
            {
                return "";
            }
        }
    }
}

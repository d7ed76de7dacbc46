/*
 * Holds the state of a single download: source URL, target file name, a shared semaphore, the web
 * client doing the transfer, a progress percentage and a completion flag. The class has no logic;
 * every property reads or writes its backing field without checks.
 */
namespace MOHID.Operational.Business.GFS
{
    public class GfsDownloadHelper
    {
        private string url;
        private string fileName;
        /// <summary>
        /// Stored by reference, so every holder of the same instance shares its count.
        /// </summary>
        private System.Threading.Semaphore semaphore;
        private System.Net.WebClient webClient;
        /// <summary>
        /// No range is enforced; any value a caller assigns is kept as given.
        /// </summary>
        private double percentage;
        /// <summary>
        /// Starts false and changes only through the setter.
        /// </summary>
        private bool downloadCompleted;
        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }
        public System.Threading.Semaphore Semaphore
        {
            get
            {
                return semaphore;
            }
            set
            {
                semaphore = value;
            }
        }
        public System.Net.WebClient WebClient
        {
            get
            {
                return webClient;
            }
            set
            {
                webClient = value;
            }
        }
        public double Percentage
        {
            get
            {
                return percentage;
            }
            set
            {
                percentage = value;
            }
        }
        public bool DownloadCompleted
        {
            get
            {
                return downloadCompleted;
            }
            set
            {
                downloadCompleted = value;
            }
        }
    }
}

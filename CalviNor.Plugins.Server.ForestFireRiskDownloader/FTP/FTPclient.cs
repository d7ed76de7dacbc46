using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace CalviNor.Plugins.Server.ForestFireRiskDownloader.FTP
{
    /// <summary>
    /// Lists the directories of an FTP server and downloads its files (FtpWebRequest, binary mode).
    /// </summary>
    public class FTPclient
    {
        private readonly string hostname;
        private readonly string username;
        private readonly string password;

        public FTPclient(string hostname, string username, string password)
        {
            this.hostname = hostname;
            this.username = username;
            this.password = password;
        }

        public bool UsePassive { get; set; }

        public string CurrentDirectory { get; set; }

        /// <summary>
        /// The names of the entries of a directory of the server.
        /// </summary>
        public IList<string> ListDirectory(string directory)
        {
            IList<string> names = new List<string>();
            using (FtpWebResponse response = GetResponse(directory, WebRequestMethods.Ftp.ListDirectory))
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    if (line.Length > 0) names.Add(Path.GetFileName(line));
            }
            return names;
        }

        /// <summary>
        /// Copies a file of the server to a local file; an existing local file is only replaced when permitOverwrite is set.
        /// </summary>
        public void Download(string sourceFilename, string targetFilename, bool permitOverwrite)
        {
            if (File.Exists(targetFilename) && !permitOverwrite)
                throw new IOException("Target file already exists: " + targetFilename);
            using (FtpWebResponse response = GetResponse(sourceFilename, WebRequestMethods.Ftp.DownloadFile))
            using (Stream source = response.GetResponseStream())
            using (FileStream target = File.Create(targetFilename))
                source.CopyTo(target);
        }

        private FtpWebResponse GetResponse(string path, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + hostname + "/" + path.TrimStart('/'));
            request.Method = method;
            request.Credentials = new NetworkCredential(username, password);
            request.UsePassive = UsePassive;
            request.UseBinary = true;
            return (FtpWebResponse)request.GetResponse();
        }
    }
}

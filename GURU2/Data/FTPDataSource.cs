using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Drawing;
using System.Windows.Media;
using Color = System.Drawing.Color;
using System.Windows;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.Net.Http;

namespace GURU2.Data
{
    public class FTPDataSource : DataSource
    {
        #region /// DATA ///

        // Access Info.

        public string Host = "";
        /// <summary>
        /// Standard FTP control port; it is applied to the request URI in DownloadSites.
        /// </summary>
        public int Port = 21;
        public string RootDirectory = "";
        public string Username = "";
        public string Password = "";

        #endregion
        #region /// INITIALIZATION AND INPUT ///

        public FTPDataSource()
        {

        }
        /// <summary>
        /// Field order here must match ToStream exactly: name, host, port, root directory,
        /// username, password, interval, favorites count and then each favorite.
        /// </summary>
        public FTPDataSource(BinaryReader br)
        {
            Name = ReadString(br);
            Host = ReadString(br);
            Port = br.ReadInt32();
            RootDirectory = ReadString(br);
            Username = ReadString(br);
            Password = ReadString(br);
            IntervalSeconds = br.ReadInt32();
            int cnt = br.ReadInt32();
            for (int i = 0; i < cnt; i++) Favorites.Add(ReadString(br));
            if (!Host.StartsWith("ftp://")) Host = "ftp://" + Host;
            DownloadSites();
        }
        public override int Test()
        {

            return -1;
        }
        public override void DownloadSites()
        {
            FtpWebRequest ftpRequest = null;
            FtpWebResponse ftpResponse = null;
            try
            {
                // This sets the process-wide certificate callback on ServicePointManager, so it
                // affects every request that uses it, not just this one; certificates with any
                // policy error are refused.
                ServicePointManager.ServerCertificateValidationCallback = (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                // The Port set on UriBuilder replaces any port given in Host.
                ftpRequest = (FtpWebRequest)WebRequest.Create(new UriBuilder(Host) { Port = Port }.Uri);
                ftpRequest.EnableSsl = true;
                ftpRequest.Credentials = new NetworkCredential(Username, Password);
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                // 15000 ms, so a server that does not answer fails after 15 seconds and is
                // reported by the catch below.
                ftpRequest.Timeout = 15000;

                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
            }
            catch (Exception e)
            {
                Program.Print(Color.Red, "ftp", e.Message);
            }
            // When the request or response could not be created, the method returns with Sites and
            // Initialized unchanged, which lets DataSourceManager.Reinitialize try again later.
            if (ftpRequest == null) return;
            if (ftpResponse == null) { ftpRequest.Abort(); return; }
            StreamReader responseStream = new StreamReader(ftpResponse.GetResponseStream());
            List<string> directories = new List<string>();
            string line = responseStream.ReadLine();

            // Reading stops at the first empty line as well as at end of stream, since ReadLine
            // returns null there.
            while (!string.IsNullOrEmpty(line))
            {
                directories.Add(line);
                line = responseStream.ReadLine();
            }
            // Drops entries beginning with a dot, for example "." and "..".
            Sites = directories.Where(x => !x.StartsWith(".")).ToList();
            responseStream.Close();
            ftpResponse.Close();
            ftpRequest.Abort();
            Initialized = true;
        }
        public override void ToStream(BinaryWriter bw)
        {
            WriteString(bw, Name);
            WriteString(bw, Host);
            bw.Write(Port);
            WriteString(bw, RootDirectory);
            WriteString(bw, Username);
            WriteString(bw, Password);
            bw.Write(IntervalSeconds);
            bw.Write(Favorites.Count);
            foreach (string s in Favorites) WriteString(bw, s);
        }
        #endregion
    }
}

/*
 * Static registry for the program's data sources: one FARM source plus lists of FTP and GRLevelX
 * sources. Initialize must run before any other member, because it creates the lists and the
 * window and then loads each list from its gzip-compressed config file. Each record is parsed by
 * the subtype's reader constructor, and those constructors also fetch the site list at once.
 * Reinitialize retries the fetch for sources whose earlier attempt did not finish, and WriteConfig
 * saves both lists back in the same record format through each source's ToStream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Controls;
using GURU.Core;
using GURU.Core.Threading;
using GURU2.Utilities;
using GURU2.Rendering;
using System.IO.Compression;
using System.Linq.Expressions;

namespace GURU2.Data
{
    public static class DataSourceManager
    {
        public static GURUDataSource FARMDataSource;
        public static List<FTPDataSource> FTPSources;
        public static List<NEXRADL2DataSource> GRLevelXSources;

        public static DataSourceWindow winDataSources;
        public static void Initialize()
        {
            FARMDataSource = new GURUDataSource();
            FTPSources = new List<FTPDataSource>();
            GRLevelXSources = new List<NEXRADL2DataSource>();
            winDataSources = new DataSourceWindow();
            string path = ApplicationData.Folders["Configuration"] + "FTP.cfg";
            if (File.Exists(path))
            {
                // The whole file is decompressed into memory first, because a GZipStream has no
                // usable Length or Position; the MemoryStream's Position and Length then mark
                // where the records end.
                MemoryStream c = new MemoryStream(File.ReadAllBytes(path));
                GZipStream cs = new GZipStream(c, CompressionMode.Decompress);
                MemoryStream ms = new MemoryStream();
                cs.CopyTo(ms);
                cs.Close();
                ms.Position = 0;
                BinaryReader br = new BinaryReader(ms);
                // Records follow each other with no count or separator, so each constructor must
                // read exactly the fields its ToStream wrote, or every later record is read from
                // the wrong offset.
                while (ms.Position < ms.Length)
                {
                    FTPSources.Add(new FTPDataSource(br));
                }
            }
            string path2 = ApplicationData.Folders["Configuration"] + "GRLevelX.cfg";
            if (File.Exists(path2))
            {
                MemoryStream c = new MemoryStream(File.ReadAllBytes(path2));
                GZipStream cs = new GZipStream(c, CompressionMode.Decompress);
                MemoryStream ms = new MemoryStream();
                cs.CopyTo(ms);
                cs.Close();
                ms.Position = 0;
                BinaryReader br = new BinaryReader(ms);
                while (ms.Position < ms.Length)
                {
                    GRLevelXSources.Add(new NEXRADL2DataSource(br));
                }
            }
        }
        /// <summary>
        /// Calls DownloadSites only for sources whose Initialized flag is still false, such as
        /// those whose fetch failed during loading; sources that already succeeded are left alone.
        /// </summary>
        public static void Reinitialize()
        {
            for(int i = 0; i < FTPSources.Count; i++)
            {
                if (!FTPSources[i].Initialized) FTPSources[i].DownloadSites();
            }
            for (int i = 0; i < GRLevelXSources.Count; i++)
            {
                if (!GRLevelXSources[i].Initialized) GRLevelXSources[i].DownloadSites();
            }
        }
        public static void WriteConfig()
        {
            WriteFTP();
            WriteGRLevelX();
        }
        public static void WriteFTP()
        {
            string path = ApplicationData.Folders["Configuration"] + "FTP.cfg";
            // FileMode.Create truncates any existing file, so the file ends up holding only the
            // sources now in the list.
            GZipStream cs = new GZipStream(new FileStream(path, FileMode.Create), CompressionLevel.Optimal);
            BinaryWriter bw = new BinaryWriter(cs);

            foreach (var s in FTPSources) s.ToStream(bw);
            // Closing the GZipStream writes the gzip footer and closes the underlying FileStream;
            // without it the file would be left incomplete.
            cs.Close();
        }
        public static void WriteGRLevelX()
        {
            string path = ApplicationData.Folders["Configuration"] + "GRLevelX.cfg";
            GZipStream cs = new GZipStream(new FileStream(path, FileMode.Create), CompressionLevel.Optimal);
            BinaryWriter bw = new BinaryWriter(cs);

            foreach (var s in GRLevelXSources) s.ToStream(bw);
            cs.Close();
        }
        /// <summary>
        /// The new source gets default field values and is only added to the list in memory; it
        /// reaches disk on the next WriteFTP or WriteConfig.
        /// </summary>
        public static FTPDataSource CreateFTPDataSource()
        {
            FTPDataSource standard = new FTPDataSource();
            FTPSources.Add(standard);
            return standard;
        }
        public static NEXRADL2DataSource CreateGRLevelXDataSource()
        {
            NEXRADL2DataSource standard = new NEXRADL2DataSource();
            GRLevelXSources.Add(standard);
            return standard;
        }

    }
}

/*
 * Stamps a zip archive with a digest of its contents and later checks that stamp. GenerateMD5
 * hashes each entry's bytes in name order, joins the uppercase hex digests after the prefix
 * "guru-pk", hashes that string again and stores the result as text in a new entry named "md5".
 * ValidateMD5 rebuilds the same string, skipping "md5", and compares it with the stored text, so
 * both methods must build it identically.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;

namespace GURU2
{
    public static class GURUPK
    {
        public static void GenerateMD5(ZipArchive za)
        {
            MD5 md5 = MD5.Create();
            // Sorting by full name makes the digest independent of the order entries sit in the
            // archive.
            List<string> filenames = za.Entries.Select(x => x.FullName).OrderBy(x => x).ToList();
            string pkmd5 = "guru-pk";
            foreach (string filename in filenames)
            {
                MemoryStream ms = new MemoryStream();
                ZipArchiveEntry file = za.GetEntry(filename);
                Stream fileStream = file.Open();
                fileStream.CopyTo(ms);
                fileStream.Close();
                ms.Position = 0;
                byte[] zipMD5contents = md5.ComputeHash(ms);
                string zipMD5contentstring = "";
                foreach (byte b in zipMD5contents)
                {
                    // Each byte becomes two uppercase hex digits, so every entry adds 32
                    // characters to the combined string.
                    zipMD5contentstring += b.ToString("X2");
                }
                pkmd5 += zipMD5contentstring;
            }

            MemoryStream mss = new MemoryStream();
            // The combined string is hashed as the bytes this writer encodes; ValidateMD5 builds
            // its writer the same way so the bytes match.
            StreamWriter sw = new StreamWriter(mss);
            sw.Write(pkmd5);
            sw.Flush();
            mss.Position = 0;
            byte[] bs = md5.ComputeHash(mss);
            string md5s = "";
            foreach (byte b in bs)
            {
                md5s += b.ToString("X2");
            }
            // The name list was taken before this entry exists, so the stored digest never covers
            // itself.
            ZipArchiveEntry md5entry = za.CreateEntry("md5");
            StreamWriter md5sw = new StreamWriter(md5entry.Open());
            md5sw.Write(md5s);
            md5sw.Close();
        }

        public static bool ValidateMD5(ZipArchive za)
        {
            // An archive with no "md5" entry counts as invalid.
            if (!za.Entries.Select(x => x.FullName).Contains("md5")) return false;
            MD5 md5 = MD5.Create();
            List<string> filenames = za.Entries.Select(x => x.FullName).OrderBy(x => x).ToList();
            string pkmd5 = "guru-pk";
            foreach (string filename in filenames)
            {
                if (filename == "md5") continue;
                MemoryStream ms = new MemoryStream();
                ZipArchiveEntry file = za.GetEntry(filename);
                Stream fileStream = file.Open();
                fileStream.CopyTo(ms);
                fileStream.Close();
                ms.Position = 0;
                byte[] zipMD5contents = md5.ComputeHash(ms);
                string zipMD5contentstring = "";
                foreach (byte b in zipMD5contents)
                {
                    zipMD5contentstring += b.ToString("X2");
                }
                pkmd5 += zipMD5contentstring;
            }

            MemoryStream mss = new MemoryStream();
            StreamWriter sw = new StreamWriter(mss);
            sw.Write(pkmd5);
            sw.Flush();
            mss.Position = 0;
            byte[] bs = md5.ComputeHash(mss);
            string md5s = "";
            foreach (byte b in bs)
            {
                md5s += b.ToString("X2");
            }
            ZipArchiveEntry md5entry = za.GetEntry("md5");
            StreamReader md5sr = new StreamReader(md5entry.Open());
            string md5r = md5sr.ReadToEnd();
            md5sr.Close();
            // Changing, adding, removing or renaming any other entry alters the recomputed text
            // and yields false.
            return (md5r == md5s);
        }
    }
}

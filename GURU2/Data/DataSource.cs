/*
 * Abstract base for every configured data source: it holds the shared settings (tag, name,
 * sub-path, refresh interval, site list, favorites, usage, initialized flag) and requires
 * subclasses to test, fetch their site list and serialize themselves. The protected WriteString
 * and ReadString pair define the length-prefixed string format that subclass records use on both
 * save and load.
 */
using System.Collections.Generic;
using System.IO;

namespace GURU2.Data
{
    public abstract class DataSource
    {
        public string Tag = "";
        public string Name = "";
        public string SubPath = "";
        /// <summary>
        /// Refresh interval in seconds, 30 unless a subclass or a loaded record sets it.
        /// </summary>
        public int IntervalSeconds = 30;
        public List<string> Sites = new List<string>();
        public List<string> Favorites = new List<string>();
        public int Usage = 0;
        public bool Initialized = false;
        public abstract int Test();
        public abstract void ToStream(BinaryWriter bw);
        public abstract void DownloadSites();
        /// <summary>
        /// Writes the char count as an Int32 and then the chars, so "ab" becomes the count 2
        /// followed by the encoded chars; an empty string writes only the count 0.
        /// </summary>
        protected void WriteString(BinaryWriter bw, string s)
        {
            bw.Write(s.Length);
            if(s.Length > 0) bw.Write(s.ToCharArray());
        }

        /// <summary>
        /// Reads back what WriteString produced: a count of 0 returns "" without reading chars, any
        /// other count reads exactly that many chars.
        /// </summary>
        protected string ReadString(BinaryReader br)
        {
            int len = br.ReadInt32();
            if(len != 0) return new string( br.ReadChars(len) );
            return "";
        }
    }
}

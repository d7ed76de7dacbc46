using System;
using CalviNor.Utils;
using System.IO;

namespace MOHID.Studio.Business.Views
{
    /// <summary>
    /// File view object with some extra properties for the view
    /// </summary>
    public class FileView
    {
        string fullFileName;
        /// <summary>
        /// Returns the file name with the extension only
        /// </summary>
        public string FileName
        {
            get
            {
                // Any error on an invalid or inaccessible path is swallowed, giving an empty name
                // instead of an exception in the view.
                try
                {
                    if (File.Exists(FullFileName))
                        return Path.GetFileName(FullFileName);
                    else
                        return "";
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }


        /// <summary>
        /// Returns the full file name with its path
        /// </summary>
        public string FullFileName
        {
            get { return fullFileName; }
            set { fullFileName = value; }
        }

        /// <summary>
        /// Returns the last time the file was accessed
        /// </summary>
        public DateTime LastAcessTime
        {
            get
            {
                try
                {
                    if (File.Exists(FullFileName))
                    {
                        return File.GetLastAccessTime(FullFileName);
                    }
                    else
                    {
                        // DateTime.MinValue means the file is missing or unreadable; callers
                        // should test for it rather than display it.
                        return DateTime.MinValue;
                    }
                }
                catch (Exception)
                {
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Returns the last time the file was accessed formatted to a short date string with hours, minutes and seconds
        /// and returns empty string if not
        /// </summary>
        public string LastAcessTimeFormatted
        {
            get
            {
                try
                {
                    // This reads the access time again instead of using LastAcessTime, so a
                    // missing file gives "" rather than a formatted MinValue.
                    if (File.Exists(FullFileName))
                        return DateTimeManager.FormattedDate(File.GetLastAccessTime(FullFileName),DateTimeManager.DateTimeFormats.ShortDateHoursMinutesSeconds);
                    else
                        return "";
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Returns the file size in KB, MB or GB (depends on the size units)
        /// </summary>
        public string FileSize
        {
            get
            {
                try
                {
                    if (File.Exists(FullFileName))
                    {
                        FileInfo fi = new FileInfo(FullFileName);

                        // Whole kilobytes, truncated; a file under 1024 bytes shows as "0 KB".
                        long unitSize = fi.Length / 1024;
                        // The thresholds use 1000 while the divisions use 1024, so e.g. 1,048,000
                        // bytes (1023 KB) shows as "0 MB".
                        if (unitSize < 1000) //less than 1MB show in KB
                            return (fi.Length / 1024).ToString() + " KB";

                        // Example: 5,242,880 bytes gives unitSize 5120, 5120 / 1000 = 5 < 1000, so
                        // it shows "5 MB".
                        if ((unitSize / 1000) < 1000) //less than 1GB show in MB
                            return (fi.Length / 1024 / 1024).ToString() + " MB";

                        // Integer division truncates here too, so 1.5 GB shows as "1 GB".
                        return (fi.Length / 1024 / 1024 / 1024).ToString() + " GB";
                    }
                    else
                        return "";
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Constructor with a file and path
        /// </summary>
        /// <param name="fileName"></param>
        public FileView(string fileName)
        {
            FullFileName = fileName;
        }
    }
}

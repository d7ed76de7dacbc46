using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace CalviNor.Utils
{
    /// <summary>File and folder chores of the programs.</summary>
    public static class FileHandler
    {
        /// <summary>Deletes the files and folders inside the folder, keeping the folder.</summary>
        public static void ClearFolder(string folder)
        {
            if (!Directory.Exists(folder)) return;
            foreach (string file in Directory.GetFiles(folder)) File.Delete(file);
            foreach (string directory in Directory.GetDirectories(folder)) Directory.Delete(directory, true);
        }

        /// <summary>Copies the folder with all its files and subfolders, overwriting files in the target.</summary>
        public static void CopyDirectories(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source)) File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            foreach (string directory in Directory.GetDirectories(source)) CopyDirectories(directory, Path.Combine(target, Path.GetFileName(directory)));
        }

        /// <summary>Deletes the folder and its content when it exists.</summary>
        public static void DeleteDirectory(string folder)
        {
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        /// <summary>Deletes the file if it exists; a file that cannot be deleted is left.</summary>
        public static void DeleteFileSafe(string file)
        {
            try
            {
                if (File.Exists(file)) File.Delete(file);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Path of folder a relative to folder b (for files that are read with b as current folder).</summary>
        public static string GetRelativePathAtoB(string a, string b)
        {
            var from = new Uri(Path.GetFullPath(b).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
            var to = new Uri(Path.GetFullPath(a).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
            string relative = Uri.UnescapeDataString(from.MakeRelativeUri(to).ToString()).Replace('/', Path.DirectorySeparatorChar);
            return relative.Length == 0 ? "." : relative.TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>Creates a new empty folder under the temporary folder and returns it.</summary>
        public static string GetTempDirectory()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The image as PNG bytes.</summary>
        public static byte[] ImageToByteArray(Image image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>Whether a file can be created in the folder.</summary>
        public static bool IsDirectoryWritable(string folder)
        {
            try
            {
                string probe = Path.Combine(folder, Path.GetRandomFileName());
                using (File.Create(probe, 1, FileOptions.DeleteOnClose)) { }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Whether another process holds the file open (it cannot be opened for exclusive use).</summary>
        public static bool IsFileLocked(string file)
        {
            try
            {
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }
    }
}

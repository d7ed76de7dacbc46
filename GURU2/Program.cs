/*
 * Static hub that holds the shared windows and process id, plus helpers that read resources
 * embedded in the running assembly.
 */
using System.Drawing;
using System.IO;

namespace GURU2
{
    public class Program
    {
        public static MainWindow winMain;
        public static ConsoleWindow winConsole;
        public static int PID = -1;

        public delegate void EmptyDelegate();

        public static void Print(Color c, string Source, string Message)
        {
            // Forwards to winConsole, which must be assigned before the first call or this throws.
            winConsole.Print(c, Source, Message);
        }


        /// <summary>
        /// Any failure is swallowed and yields null, including a missing resource whose stream
        /// comes back null.
        /// </summary>
        public static string GetResourceFileText(string resourceName)
        {
            try
            {
                System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();

                using (System.IO.Stream sr = myAssembly.GetManifestResourceStream(resourceName))
                {
                    using (StreamReader re = new StreamReader(sr))
                    {
                        return re.ReadToEnd();
                    }
                }
            }
            catch
            {

            }
            return null;
        }
        /// <summary>
        /// Unlike the text variant, this throws for a missing resource, and it reads with a single
        /// Read call sized to the stream length.
        /// </summary>
        public static byte[] GetResourceFileBytes(string resourceName)
        {
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            byte[] ba = null;
            using (System.IO.Stream sr = myAssembly.GetManifestResourceStream(resourceName))
            {
                ba = new byte[sr.Length];
                sr.Read(ba, 0, (int)sr.Length);
                return ba;
            }
        }
        public static string[] GetResourceNames()
        {
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            return myAssembly.GetManifestResourceNames();
        }
        public static string[] GetArgs()
        {
            // Always returns null.
            return null;
        }
    }
}

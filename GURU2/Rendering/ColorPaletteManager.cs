/*
 * Loads colour palettes from .pal files into a table keyed by file name. It also reads and writes
 * a configuration file listing palette instances with their comments and assigned keys. Get
 * resolves a key first from a cache, then from the configured instances in order, and otherwise
 * from a new instance of the palette keyed "carbone42". Resolved keys stay cached until removed or
 * the cache is cleared. Palettes must be loaded before ReadConfiguration, because names not yet in
 * Palettes create no instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GURU2.Utilities;
using System.IO;
using System.Windows;

namespace GURU2.Rendering
{
    public class ColorPaletteManager
    {
        /// <summary>
        /// Keyed by each palette's FileName; Load uses Dictionary.Add, so a second palette with the
        /// same FileName throws.
        /// </summary>
        public static Dictionary<string, ColorPalette> Palettes = new Dictionary<string, ColorPalette>();
        /// <summary>
        /// Records, for each key with no assignment, the default instance Get created for it.
        /// </summary>
        static Dictionary<string, ColorPaletteInstance> DefaultPalettes = new Dictionary<string, ColorPaletteInstance>();

        static Dictionary<string, ColorPaletteInstance> CachedInstances = new Dictionary<string, ColorPaletteInstance>();
        public static List<ColorPaletteInstance> PaletteInstances = new List<ColorPaletteInstance>();

        public static Dictionary<string, float[][]> RGB_Ramps = new Dictionary<string, float[][]>();

        public static void ReadConfiguration()
        {
            string path = ApplicationData.Folders["Configuration"] + "Palettes.cfg";

            PaletteInstances.Clear();
            try
            {
                StreamReader sr = new StreamReader(new FileStream(path, FileMode.Open));
                // RemoveEmptyEntries drops blank lines, so the blank separators that
                // WriteConfiguration writes between blocks are ignored on reading.
                string[] lines = sr.ReadToEnd().Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                ColorPaletteInstance cpi = null;
                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i].Replace("\r", "");

                    // A PaletteName line starts a new instance only if the named palette is
                    // loaded; the comment and assignment lines after it go to the current
                    // instance.
                    if (line.StartsWith("PaletteName:"))
                    {
                        string k = line.Replace("PaletteName:", "");
                        if (Palettes.ContainsKey(k))
                        {
                            cpi = Palettes[k].GetInstance();
                            PaletteInstances.Add(cpi);
                        }
                    }

                    // Trim strips the carriage return left by splitting on '\n', along with any
                    // surrounding spaces in the value.
                    if (lines[i].StartsWith("PaletteComment:") && cpi != null) { cpi.Comments = lines[i].Trim().Replace("PaletteComment:", ""); }
                    if (lines[i].StartsWith("PaletteAssignment:") && cpi != null) { cpi.Assignments.Add(lines[i].Trim().Replace("PaletteAssignment:", "")); }

                }
                sr.Close();
            }
            catch
            {
                // Any failure, including a missing file, is reported and leaves PaletteInstances
                // holding whatever was read so far.
                ApplicationData.Print("Unable to read palette configuration.");
            }
            RGB_Ramps.Add("CPSD-88D", new float[][] { new float[] { }, new float[] { }, new float[] { } });
        }

        public static void WriteConfiguration()
        {
            string path = ApplicationData.Folders["Configuration"] + "Palettes.cfg";

            try
            {
                // FileMode.Create replaces any existing file. Each instance is written as a name
                // line, a comment line, one line per assignment and a blank separator.
                StreamWriter sw = new StreamWriter(new FileStream(path, FileMode.Create));
                foreach (ColorPaletteInstance cpi in PaletteInstances)
                {
                    // FileName is the same key Load uses in Palettes, so ReadConfiguration can
                    // find the palette again.
                    sw.WriteLine("PaletteName:" + cpi.ColorPalette.FileName);
                    sw.WriteLine("PaletteComment:" + cpi.Comments);
                    foreach (string k in cpi.Assignments) sw.WriteLine("PaletteAssignment:" + k);
                    sw.WriteLine();
                }
                sw.Close();
            }
            catch
            {
                ApplicationData.Print("Unable to write palette configuration.");
            }
        }
        public static void LoadAll(string folder)
        {
            // Only file names ending in ".pal", matched case-sensitively, are loaded.
            string[] files = Directory.GetFiles(folder).Where(x => x.EndsWith(".pal")).ToArray();

            foreach (string file in files) Load(file);


            VerifyDefault();
        }
        public static void VerifyDefault()
        {
            // Get indexes Palettes by this key for its fallback, so a built-in palette is loaded
            // when no file supplied it.
            if (!Palettes.Keys.Contains("carbone42"))
            {
                MessageBox.Show("It appears GURU2's default color palette is missing. If you removed it, you may disregard this message. Otherwise, it is likely your installation did not work correctly or is outdated. Please download the current installer and reinstall.", "Missing Files", MessageBoxButton.OK, MessageBoxImage.Warning);
                LoadDefault();
            }
        }

        public static void Load(string path)
        {
            ColorPalette cp = new ColorPalette(path);
            Palettes.Add(cp.FileName, cp);
        }


        public static void LoadDefault()
        {
            ColorPalette cp = new ColorPalette();
            Palettes.Add(cp.FileName, cp);
        }


        public static void LoadNonFile()
        {
        }


        public static ColorPaletteInstance Get(string k)
        {
            if (!CachedInstances.ContainsKey(k))
            {
                // The first instance in PaletteInstances whose Assignments contains k wins.
                foreach (ColorPaletteInstance cpi in PaletteInstances)
                {
                    if (cpi.Assignments.Contains(k))
                    {
                        CachedInstances.Add(k, cpi);
                        return cpi;
                    }
                }

                // Palettes must hold "carbone42" here, or the indexer throws; the key gets
                // whatever instance GetInstance returns on this call.
                ColorPaletteInstance default_cpi = Palettes["carbone42"].GetInstance();
                if (!DefaultPalettes.ContainsKey(k)) DefaultPalettes.Add(k, default_cpi);

                if (!CachedInstances.ContainsKey(k)) CachedInstances.Add(k, default_cpi);

                return default_cpi;
            }
            else
            {
                // A cached result persists even if Assignments change later; RemoveFromCache or
                // ClearCache makes the next Get resolve the key again.
                return CachedInstances[k];
            }
        }
        public static void RemoveFromCache(string k)
        {
            if (CachedInstances.ContainsKey(k))
                CachedInstances.Remove(k);

        }
        public static void ClearCache()
        {
            CachedInstances.Clear();
            Renderer.RerenderAll();
        }
        public static void DisposeAll()
        {
            // Palettes are disposed but left in the table.
            foreach (ColorPalette cp in Palettes.Values)
                cp.Dispose();
        }
    }
}

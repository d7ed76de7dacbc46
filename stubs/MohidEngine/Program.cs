// Stand-in for the numerical model executables (MOHID Water, Land, River), started by the model engines in the
// simulation's working directory. It reads the file list Nomfich.dat and the module data files it names, checks
// that every .dat file exists and that the Model file (IN_MODEL) holds a START before its END, prints the progress
// lines the engines parse, writes each final file (keywords ending in FIN) and the message log
// Error_and_Messages_1.log with SUCCESSFUL : 1 or 0, which the engines read, the result files holding the initial
// state (Results.cs) and the Lagrangian tracks (LagrangianOutput.cs). It computes nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MohidEngine
{
    internal static class Program
    {
        private static int Main()
        {
            var errors = new List<string>();
            Dictionary<string, string> nomfich = Read("Nomfich.dat", errors);
            foreach (string file in nomfich.Values.Where(v => v.EndsWith(".dat", StringComparison.OrdinalIgnoreCase)))
            {
                if (!File.Exists(file)) errors.Add("Missing data file: " + file);
            }
            string modelFile;
            DateTime start = DateTime.MinValue, end = DateTime.MinValue;
            if (!nomfich.TryGetValue("IN_MODEL", out modelFile))
            {
                errors.Add("Keyword IN_MODEL not found in Nomfich.dat");
            }
            else
            {
                Dictionary<string, string> model = Read(modelFile, errors);
                if (!model.ContainsKey("START") || !model.ContainsKey("END") || (start = ToDate(model["START"])) >= (end = ToDate(model["END"])))
                    errors.Add("START must be before END in " + modelFile);
            }

            Console.WriteLine("Running");
            if (errors.Count == 0)
            {
                Console.WriteLine("Completed : 50");
                foreach (KeyValuePair<string, string> final in nomfich.Where(k => k.Key.EndsWith("FIN")))
                    File.WriteAllText(final.Value, "FINAL_INSTANT : " + end.ToString("yyyy MM dd HH mm ss") + Environment.NewLine);
                LagrangianOutput.Write(nomfich, start, end);
                Results.Write(nomfich, start, end);
                Console.WriteLine("Completed : 100");
            }
            Console.WriteLine("Shuting down");

            var log = errors.Select(e => "!" + e).ToList();
            log.Add("SUCCESSFUL : " + (errors.Count == 0 ? 1 : 0));
            File.WriteAllLines("Error_and_Messages_1.log", log);
            return errors.Count == 0 ? 0 : 1;
        }

        /// <summary>KEYWORD : value lines; comments (!) and block tags are skipped.</summary>
        private static Dictionary<string, string> Read(string file, List<string> errors)
        {
            var values = new Dictionary<string, string>();
            if (!File.Exists(file))
            {
                errors.Add("Missing file: " + file);
                return values;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && !line.TrimStart().StartsWith("!"))
                    values[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            return values;
        }

        /// <summary>Dates are written "yyyy MM dd HH mm ss".</summary>
        private static DateTime ToDate(string text)
        {
            int[] d = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(p => (int)double.Parse(p, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new DateTime(d[0], d[1], d[2], d[3], d[4], d[5]);
        }
    }
}

// Stand-in for mohid-tide.exe, the tide program that the studio's Tidal Tool starts as
// mohid-tide "<tide .nc>" "<points .xyz>" "<output .dat>" <time reference> <reference level>.
// It checks that the tide file exists, reads the points (X Y Z Name lines between <begin_xyz> and <end_xyz>)
// and writes one gauge block per point with its name, its position (METRIC_X, METRIC_Y, which the tool
// reprojects for UTM grids) and the two references. It reads no tide constituents and computes nothing.
using System;
using System.IO;
using System.Linq;

namespace MohidTide
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine("Usage: mohid-tide <tide nc> <points xyz> <output file> <time reference> <reference level>");
                return 1;
            }
            if (!File.Exists(args[0]) || !File.Exists(args[1]))
            {
                Console.Error.WriteLine("File not found: " + (File.Exists(args[0]) ? args[1] : args[0]));
                return 1;
            }

            string[] lines = File.ReadAllLines(args[1]);
            using (StreamWriter output = File.CreateText(args[2]))
            {
                foreach (string[] point in lines.SkipWhile(l => l.Trim() != "<begin_xyz>").Skip(1).TakeWhile(l => l.Trim() != "<end_xyz>")
                                                .Select(l => l.Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries)).Where(p => p.Length >= 2))
                {
                    output.WriteLine("<begingauge>");
                    output.WriteLine("NAME                           : " + (point.Length > 3 ? point[3] : ""));
                    output.WriteLine("METRIC_X                       : " + point[0]);
                    output.WriteLine("METRIC_Y                       : " + point[1]);
                    output.WriteLine("TIME_REF                       : " + args[3]);
                    output.WriteLine("REF_LEVEL                      : " + args[4]);
                    output.WriteLine("<endgauge>");
                }
            }
            return 0;
        }
    }
}

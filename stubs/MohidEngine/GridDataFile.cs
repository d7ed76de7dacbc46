// Part of the engine stand-ins (MohidEngine, BasinDelineator): a MOHID grid data file as the engines read it, its
// "KEYWORD : value" header, the grid of constant spacing (DX, DY) or of XX/YY vectors from ORIGIN (GRID_ANGLE 0), and
// the values between <BeginGridData2D> and <EndGridData2D>, i (rows, along y) outer; written back with the same header.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MohidFiles
{
    internal class GridDataFile
    {
        public GridDataFile(string fileName)
        {
            Lines = File.ReadAllLines(fileName);
            Header = Keywords(Lines);
            IUB = (int)Numbers(Header["ILB_IUB"])[1];
            JUB = (int)Numbers(Header["JLB_JUB"])[1];
            Origin = Numbers(Header["ORIGIN"]);
            XX = Vector("XX", "DX", JUB);
            YY = Vector("YY", "DY", IUB);
            Fill = Header.ContainsKey("FILL_VALUE") ? Number(Header["FILL_VALUE"]) : -99;
            Geographic = (Header.ContainsKey("PROJ4_STRING") && Header["PROJ4_STRING"].Contains("longlat")) || (Header.ContainsKey("COORD_TIP") && Header["COORD_TIP"] == "4");
            var values = Block("GridData2D").Select(Number).ToArray();
            Values = new double[IUB, JUB];
            for (int i = 0; i < IUB; i++)
                for (int j = 0; j < JUB; j++)
                    Values[i, j] = values[i * JUB + j];
        }

        public string[] Lines { get; private set; }
        public Dictionary<string, string> Header { get; private set; }
        public int IUB { get; private set; }
        public int JUB { get; private set; }
        public double[] Origin { get; private set; }
        /// <summary>The cell side offsets from the origin, JUB + 1 along x and IUB + 1 along y.</summary>
        public double[] XX { get; private set; }
        public double[] YY { get; private set; }
        public double Fill { get; private set; }
        public bool Geographic { get; private set; }
        public double[,] Values { get; private set; }

        public bool Mapped(int i, int j)
        {
            return i >= 0 && j >= 0 && i < IUB && j < JUB && Values[i, j] != Fill;
        }

        /// <summary>Writes the values under this file's header.</summary>
        public void Write(string fileName, Func<int, int, double> value)
        {
            var lines = Lines.TakeWhile(l => l.Trim() != "<BeginGridData2D>").ToList();
            lines.Add("<BeginGridData2D>");
            for (int i = 0; i < IUB; i++)
                for (int j = 0; j < JUB; j++)
                    lines.Add(Text(value(i, j)));
            lines.Add("<EndGridData2D>");
            File.WriteAllLines(fileName, lines);
        }

        /// <summary>The "KEYWORD : value" lines before the first block.</summary>
        public static Dictionary<string, string> Keywords(IEnumerable<string> lines)
        {
            var keywords = new Dictionary<string, string>();
            foreach (string line in lines.TakeWhile(l => !l.TrimStart().StartsWith("<")))
            {
                int colon = line.IndexOf(':');
                if (colon > 0) keywords[line.Substring(0, colon).Trim().TrimStart('\uFEFF')] = line.Substring(colon + 1).Trim();
            }
            return keywords;
        }

        public static double Number(string text) { return double.Parse(text.Trim(), CultureInfo.InvariantCulture); }
        public static string Text(double value) { return value.ToString("R", CultureInfo.InvariantCulture); }

        private static double[] Numbers(string text) { return text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray(); }

        private IEnumerable<string> Block(string name)
        {
            return Lines.SkipWhile(l => l.Trim() != "<Begin" + name + ">").Skip(1).TakeWhile(l => l.Trim() != "<End" + name + ">").Where(l => l.Trim().Length > 0);
        }

        private double[] Vector(string block, string spacing, int cells)
        {
            var vector = Block(block).Select(Number).ToArray();
            return vector.Length > cells ? vector : Enumerable.Range(0, cells + 1).Select(n => n * Number(Header[spacing])).ToArray();
        }
    }
}

// Stand-in part of the model executables: the Lagrangian outputs. For each origin of the Lagrangian data file
// (PARTIC_DATA in Nomfich.dat) it writes <ORIGIN_NAME>.tro in the results folder (ROOT_SRT), the oil spill track
// that the coastal risk reads back: the header of the spill and, for each hour from START to END, a block of
// particles. It computes no drift: the particles stay at the origin's POSITION_COORDINATES.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MohidEngine
{
    internal static class LagrangianOutput
    {
        private const int Particles = 10, ParticleMass = 100;

        public static void Write(Dictionary<string, string> nomfich, DateTime start, DateTime end)
        {
            string data, root;
            if (!nomfich.TryGetValue("PARTIC_DATA", out data) || !File.Exists(data)) return;
            nomfich.TryGetValue("ROOT_SRT", out root);
            string name = null, position = null;
            foreach (string line in File.ReadAllLines(data).Select(l => l.Trim()))
            {
                if (line == "<BeginOrigin>") name = position = null;
                else if (line.StartsWith("ORIGIN_NAME")) name = Value(line);
                else if (line.StartsWith("POSITION_COORDINATES")) position = Value(line);
                else if (line == "<EndOrigin>" && name != null && position != null)
                    File.WriteAllText(Path.Combine(root ?? "", name + ".tro"), string.Join("\r\n", Track(name, position.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), start, end)) + "\r\n");
            }
        }

        private static string Value(string line)
        {
            return line.Substring(line.IndexOf(':') + 1).Trim();
        }

        /// <summary>The header lines "Label: value", then per hour the particle count and the particles (id, hours, latitude, longitude, status, ..., mass, ...).</summary>
        private static IEnumerable<string> Track(string name, string[] xy, DateTime start, DateTime end)
        {
            yield return "OIL SPILL TRACK";
            yield return "Name: " + name;
            yield return "Latitude: " + xy[1];
            yield return "Longitude: " + xy[0];
            yield return "Volume: 1";
            yield return "Date: " + start.ToString("yyyy.MM.dd.HH.mm.ss.", CultureInfo.InvariantCulture);
            yield return "Density: 900";
            yield return "OilType: Crude";
            yield return "API: 30";
            yield return "InitialMass: " + Particles * ParticleMass;
            yield return "";
            yield return "PARTICLES";
            for (int hour = 0; start.AddHours(hour) <= end; hour++)
            {
                yield return Particles.ToString(CultureInfo.InvariantCulture);
                for (int id = 1; id <= Particles; id++)
                    yield return string.Join(" ", id, hour, xy[1], xy[0], 110, 0, ParticleMass, 0, 0, 0, 1, 900, 0, 0, 0, 0, 0);
            }
        }
    }
}

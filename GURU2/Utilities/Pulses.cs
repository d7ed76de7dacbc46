using System.Collections.Generic;
using System.IO;

namespace GURU2.Utilities
{
    /// <summary>
    /// The pulse settings a deployed radar can be set to; a radar's Pulse is an index into this
    /// list, where 0 is dual polarization.
    /// </summary>
    public static class Pulses
    {
        public static List<string> ProjectPulses = new List<string>();

        /// <summary>
        /// Entry 0 is dual polarization; further entries are the lines of Pulses.cfg, when present.
        /// </summary>
        public static void Initialize()
        {
            ProjectPulses.Clear();
            ProjectPulses.Add("Dual pol");
            string path = ApplicationData.Folders["Configuration"] + "Pulses.cfg";
            if (File.Exists(path)) ProjectPulses.AddRange(File.ReadAllLines(path));
        }
    }
}

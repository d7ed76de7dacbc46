/*
 * Pairs two radar names into a region whose name does not depend on argument order, and builds one
 * from the two fields after a line's tag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GURU2.Rendering;

namespace GURU2.Operations
{
    public class DummyDualDopplerRegion
    {
        public string Name = "";
        public string RadarA;
        public string RadarB;

        public DummyDualDopplerRegion(string RadarA, string RadarB)
        {   // alphabetize the radar names
            // Both ("RB","RA") and ("RA","RB") give RadarA "RA", RadarB "RB" and Name "RA / RB".
            var SortedList = new List<string> { RadarA, RadarB }.OrderBy(x => x).ToList();
            this.RadarA = SortedList[0];
            this.RadarB = SortedList[1];
            Name = SortedList[0] + " / " + SortedList[1];
        }

        public static DummyDualDopplerRegion FromString2(string[] Elements)
        {
            try
            {
                int i = 1;
                // Arguments are evaluated left to right, so this reads index 1, then index 2.
                return new DummyDualDopplerRegion(Elements[i++], Elements[i++]);
            }
            catch { return null; }
        }


    }
}

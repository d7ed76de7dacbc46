/*
 * Groups the blocks of one ray with its field data keyed by name, and SourceIdx stays -1 until it
 * is set.
 */
using System.Collections.Generic;

namespace GURU2.Data.DataSources
{
    public class DORADERay
    {
        public RayInformation RYIB;
        public PlatformGeoreference ASIB;
        public ExtraStuff XSTF;
        public int SourceIdx = -1;
        public Dictionary<string, FieldData> Products = new Dictionary<string, FieldData>();
    }
}

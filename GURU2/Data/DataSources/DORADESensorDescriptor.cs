/*
 * Groups the blocks that describe one sensor; the single blocks start as null, and parameter
 * descriptions collect in a list.
 */
using System.Collections.Generic;

namespace GURU2.Data.DataSources
{
    public class DORADESensorDescriptor
    {
        public RadarDescription RADD = null;
        public List<ParameterDescription> PARM = new List<ParameterDescription>();
        public CellVectorBlock CELV = null;
        public CellSpacingTable CSFD = null;
        public CorrectionFactor CFAC = null;
    }
}

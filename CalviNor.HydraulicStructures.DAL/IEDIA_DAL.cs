/*
 * Declares two queries whose results are untyped rows, each row an object array.
 */
using System.Collections.Generic;

namespace CalviNor.HydraulicStructures.DAL
{
    public interface IEDIA_DAL
    {
        IList<object[]> GetAllAreasEquipadas();
        IList<object[]> GetAllAreasInscritas();
    }
}

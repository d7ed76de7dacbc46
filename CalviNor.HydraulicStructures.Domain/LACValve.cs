/*
 * Valve subtype adding no members; it holds only a constructor chaining to Valve's.
 */
using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    public class LACValve : Valve
    {
        public LACValve() : base() { }
    }
}

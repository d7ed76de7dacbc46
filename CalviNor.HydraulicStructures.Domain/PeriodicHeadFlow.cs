/*
 * A Node subclass that has only a parameterless constructor and no members of its own.
 */
using CalviNor.HydraulicStructures.Domain;
using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    public class PeriodicHeadFlow : Node
	{
        #region Constructors

        public PeriodicHeadFlow() { }

        #endregion		
	}
}

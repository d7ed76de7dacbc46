/*
 * Node subtype that adds no members beyond a constructor chaining to Node's.
 */
using CalviNor.Shared.Domain;
using CalviNor.Generic;

using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
	public class Divider : Node
	{
        public Divider()
            : base()
        {
        }
	}
}

/*
 * Node subtype with no added members; its constructor just calls Node's.
 */
using CalviNor.Generic;

namespace CalviNor.HydraulicStructures.Domain
{
	public class Hydrant : Node
	{
         public Hydrant () : base () {}
	}
}

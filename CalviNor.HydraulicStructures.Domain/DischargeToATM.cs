/*
 * Node subtype with no members of its own; its constructor only chains to Node's.
 */
using CalviNor.Generic;

namespace CalviNor.HydraulicStructures.Domain
{
	public class DischargeToATM : Node
	{
         public DischargeToATM()   : base()
         {
         }
	}
}

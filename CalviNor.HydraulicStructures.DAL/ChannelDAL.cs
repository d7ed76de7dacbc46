/*
 * Gives Channel entities the inherited DALBase data access and declares nothing further.
 */
using CalviNor.HydraulicStructures.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.DAL
{
	public class ChannelDAL : DALBase<Channel>,IChannelDAL
	{
		public ChannelDAL(ISessionScope sc)
			: base(sc)
		{
		}
		
	}

	
}

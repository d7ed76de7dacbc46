/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace CalviNor.HydraulicStructures.Business
{
    public class ChannelsHandler
    {
        public ChannelsHandler()
        {
        }
    }
}

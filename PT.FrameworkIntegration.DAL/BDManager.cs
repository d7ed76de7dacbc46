namespace PT.FrameworkIntegration.DAL
{
    /// <summary>
    /// The name under which the forest fire plug-in and the views of CalviNor.Shared.Business reach
    /// BDManagerBaseClass (Instance, GetInstance).
    /// </summary>
    public class BDManager : BDManagerBaseClass
    {
    }
}

namespace PT.FrameworkIntegration.DAL
{
    /// <summary>
    /// The name under which 004 and 048 reach BDManagerBaseClass (Instance, GetInstance).
    /// </summary>
    public class BDManager : BDManagerBaseClass
    {
    }
}

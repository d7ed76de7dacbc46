namespace CalviNor.Models.Base
{
    /// <summary>
    /// A module used by one simulation, with the files of that simulation.
    /// </summary>
    public interface IModuleInSimulation
    {
        INumericalModule NumericalModule { get; }
        string DataFileName { get; }
        string HDFFileName { get; }
        string FinalFileName { get; }
    }
}

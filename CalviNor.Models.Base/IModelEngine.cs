using CalviNor.Utils.Progress;

namespace CalviNor.Models.Base
{
    /// <summary>
    /// Runs a model executable in a working directory.
    /// </summary>
    public interface IModelEngine
    {
        IProgressStatus Status { get; set; }
        string Executable { get; set; }
        string ModelLog { get; }
        ModelEngineExitStatus ExitStatus { get; }

        void ExecuteEngine(string workingDir, int simulationID);
        void ShutDownEngine();
    }

    /// <summary>
    /// How a run ended. Success is 0.
    /// </summary>
    public enum ModelEngineExitStatus
    {
        Success,
        FileNotFound,
        WorkingDirectoryDontExists,
        UnknowExecutionError,
        ModelError,
        MissingExecutable,
        MissingDirectory,
        UnexpectedExit,
        ReturnedErrorsInExit
    }
}

using System;
using MOHID.Studio.Domain;

namespace CalviNor.Studio.API
{
    /// <summary>
    /// What the solution explorer offers the tools: the domain and simulation selected in its tree, and an event
    /// when the selection changes.
    /// </summary>
    public interface IExplorerWindowAPI
    {
        event EventHandler CurrentNodeChanged;
        Project CurrentProject { get; }
        Simulation CurrentSimulation { get; }
    }
}

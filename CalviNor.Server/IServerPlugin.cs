using System;

namespace CalviNor.Server
{
    /// <summary>
    /// A server plug-in: exported to MEF from an assembly beside the server whose file name holds "plugin",
    /// started by the PluginManager and controlled through api/ServerManager.
    /// </summary>
    public interface IServerPlugin
    {
        string Name { get; }

        /// <summary>
        /// Starts the plug-in's work; false when it cannot start (already running, or an error).
        /// </summary>
        bool Start();

        /// <summary>
        /// Stops the plug-in's work; false when it cannot stop (not running, or an error).
        /// </summary>
        bool Stop();

        ServerPluginStatus GetStatus();

        Version GetVersion();

        PluginDetails GetPluginDetails();
    }
}

/*
 * Provides a server plugin found through MEF composition whose lifecycle is a Running or Stopped
 * status held in a field. Start and Stop only check and switch that status and log the result, and
 * Stop also cancels the token source. The version comes from the plugin's own assembly, and the
 * details object combines the name, a status description and that version.
 */
using System;
using CalviNor.Server;
using System.Threading;
using Common.Logging;
using System.ComponentModel.Composition;
using CalviNor.Shared.Domain;
using System.Reflection;

namespace CalviNor.Plugins.Server.RestAPI.Operational
{
    /// <summary>
    /// The export lets MEF composition find this class as an IServerPlugin.
    /// </summary>
    [Export(typeof(IServerPlugin))]
    public class RestAPIPlugin : IServerPlugin
    {
        protected ServerPluginStatus status;
        /// <summary>
        /// Created once per instance and cancelled in Stop.
        /// </summary>
        protected CancellationTokenSource cts = new CancellationTokenSource();
        protected ILog logger;

        public RestAPIPlugin()
        {
            this.logger = LogManager.GetLogger(typeof(RestAPIPlugin));
            // Starting as Stopped lets the first Start call succeed.
            this.status = ServerPluginStatus.Stopped;
        }

        public string Name
        {
            get
            {
                return "Operational Domain - REST API Plugin";
            }
        }

        public ServerPluginStatus GetStatus()
        {
            return this.status;
        }

        /// <summary>
        /// Start refuses to run unless the plugin is Stopped. On success the status becomes Running.
        /// </summary>
        public bool Start()
        {
            if (this.GetStatus() != ServerPluginStatus.Stopped)
            {
                this.logger.Error(this.Name + " is already running");
                return false;
            }
            try
            {
                this.status = ServerPluginStatus.Running;
                return true;
            }
            catch (Exception e)
            {
                this.logger.Error("Error Starting " + this.Name, e);
                return false;
            }
        }

        /// <summary>
        /// Stop succeeds only from Running. The token is cancelled before the status changes, so if
        /// Cancel throws, the status stays Running and false is returned.
        /// </summary>
        public bool Stop()
        {
            if (this.status == ServerPluginStatus.Running)
            {
                try
                {
                    this.cts.Cancel();
                    this.status = ServerPluginStatus.Stopped;
                    this.logger.Info(this.Name + " stopped successuflly");
                    return true;
                }
                catch (Exception e)
                {
                    this.logger.Error("Error Stopping " + this.Name, e);
                    return false;
                }
            }
            else
            {
                this.logger.Error(this.Name + " is already stopped");
                return false;
            }
        }

        public Version GetVersion()
        {
            Assembly asm = this.GetType().Assembly;
            // Parsing the full name gives the assembly version, not a file version.
            AssemblyName name = new AssemblyName(asm.FullName);

            return name.Version;
        }

        public PluginDetails GetPluginDetails()
        {
            return new PluginDetails
            {
                PluginName = this.Name,
                PluginStatus = ServerPluginStatusHelper.GetDescription(this.status),
                PluginVersion = this.GetVersion().ToString(),
                PluginDescription = "Description of " + this.Name
            };
        }
    }
}

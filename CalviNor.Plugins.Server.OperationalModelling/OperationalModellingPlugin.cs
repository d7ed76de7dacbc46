/*
 * Exposes the operational models held by the shared ModelManager to a server host as a pluggable
 * component with an Idle/Running status. Start only acts when the plugin is Idle and Stop only
 * when it is Running. Each catches any exception from the manager, logs it and returns false.
 * GetPluginDetails gathers the fixed Name, the status text, the assembly version and the manager's
 * own status description into one report.
 */
using CalviNor.Server;
using Common.Logging;
using MOHID.Operational.Business;
using MOHID.Operational.Domain;
using Quartz;
using Quartz.Impl;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reflection;

namespace CalviNor.Plugins.Server.OperationalModelling
{
    /// <summary>
    /// The MEF export lets the host discover this class as an IServerPlugin without referencing it
    /// directly.
    /// </summary>
    [Export(typeof(IServerPlugin))]
    public class OperationalModellingPlugin : IServerPlugin
    {
        protected ILog logger;

        /// <summary>
        /// Obter ou definir a Expressão Cron (Calendarização para o Quartz.Net) 
        /// </summary>
        protected string CronExpression
        {
            get;
            set;
        }

        /// <summary>
        /// Obter ou definir o detalhe do Aviso (Quartz.Net) 
        /// </summary>
        protected IJobDetail JobDetail
        {
            get;
            set;
        }
        
        /// <summary>
        /// Starts as Idle, and only Start and Stop change it, each only after its manager call has
        /// returned without throwing.
        /// </summary>
        protected ServerPluginStatus status = ServerPluginStatus.Idle;
        /// <summary>
        /// Holds the ModelManager singleton, so every instance of this plugin drives the same set
        /// of models.
        /// </summary>
        private ModelManager manager = ModelManager.Instance;
        protected IJobDetail jobDetail = null;

        /// <summary>
        /// Obter o agendador do Quartz.NET
            /// </summary>
        protected IScheduler scheduler;
        /// <summary>
        /// Ouvinte para interceptar a execução do trabalho do Quartz.NET
    /// </summary>
        protected ModelExecutionListener modelExecutionListener = new ModelExecutionListener("ModelExecutionListener");


        protected IList<ModelDomain> operationalModels = new List<ModelDomain>();


        public OperationalModellingPlugin()
        {
            logger = LogManager.GetLogger(typeof(OperationalModellingPlugin));          
        }
        

        public ServerPluginStatus GetStatus()
        {
            return status;
        }       
              
        public bool Start()
        {
            // Calling Start while Running skips the manager, logs an error and returns false.
            if (status == ServerPluginStatus.Idle)
            {
                try
                {
                    /*********** Inicializar Modelos Operacionais ***********/
              
                   manager.StartModels();


                    // Set only after StartModels returns, so if it throws the status stays Idle
                    // and Start can be tried again.
                    status = ServerPluginStatus.Running;
                    logger.Info(this.Name + " started successuflly");

                    return true;
                }
                catch (Exception exception)
                {
                    logger.Error("Error Starting " + this.Name, exception);
                    return false;
                }
            }
            logger.Error(this.Name + " is already running");
            return false;
        }
        
        
        public bool Stop()
        {
            if (status == ServerPluginStatus.Running)
            {
                try
                {
                    manager.StopModels();
                    // If StopModels throws, this line is skipped and the status stays Running, so
                    // Stop can be called again.
                    status = ServerPluginStatus.Idle;
                    logger.Info(this.Name + " stopped successuflly");
                    return true;
                }
                catch (Exception exception)
                {
                    logger.Error("Error Stopping " + this.Name, exception);
                    return false;
                }
            }
            logger.Error(this.Name + " is already stopped");
            return false;
        }

        public Version GetVersion()
        {
            System.Reflection.AssemblyName aName = new AssemblyName(this.GetType().Assembly.FullName);
            return aName.Version;
        }

        public PluginDetails GetPluginDetails()
        {
            PluginDetails details = new PluginDetails();
            details.PluginName = this.Name;
            details.PluginStatus = ServerPluginStatusHelper.GetDescription(status);
            details.PluginVersion = this.GetVersion().ToString();
            // The description comes from the manager rather than from this plugin's status.
            details.PluginDescription = manager.GetStatusDescription();

            return details;
        }

        public string Name
        {
            get
            {
                // This fixed string is the name used in every log message and in the plugin
                // details.
                return "CalviNor.Plugins.Server.OperationalModelling";
            }
        }
    }
}

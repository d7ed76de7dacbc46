/*
 * Relays Quartz job lifecycle callbacks to subscribers of a single event, tagging each with the
 * stage reached. Each callback reads the job's "ProgressStatus" and "ModelDomain" entries from its
 * JobDataMap and casts them with as, so a missing entry or one of another type arrives as null.
 * The event is raised only when a handler is attached.
 */
using System;
using Quartz;
using CalviNor.Utils.Progress;
using MOHID.Operational.Domain;
using CalviNor.Utils;

namespace MOHID.Operational.Business
{
    public class ModelExecutionListener : IJobListener
    {
        public event EventHandler<ModelExecutionListenerEventArgs> JobExecutionStatusChanged;

        public ModelExecutionListener(string name)
        {
            this.name = name;
        }

        public void JobExecutionVetoed(IJobExecutionContext context)
        {
            ProgressStatus progressStatus = context.JobDetail.JobDataMap["ProgressStatus"] as ProgressStatus;
            ModelDomain modelDomain = context.JobDetail.JobDataMap["ModelDomain"] as ModelDomain;

            // The event arguments are built only after this check passes, so nothing is allocated
            // when no handler is attached.
            if (JobExecutionStatusChanged != null)
                JobExecutionStatusChanged(this,new ModelExecutionListenerEventArgs(progressStatus, modelDomain, ModelExecutionListenerEventArgs.ListerernStatuses.Vetoed));
        }

        public void JobToBeExecuted(IJobExecutionContext context)
        {
            ProgressStatus progressStatus = context.JobDetail.JobDataMap["ProgressStatus"] as ProgressStatus;
            ModelDomain modelDomain = context.JobDetail.JobDataMap["ModelDomain"] as ModelDomain;

            if (JobExecutionStatusChanged != null)
                JobExecutionStatusChanged(this, new ModelExecutionListenerEventArgs(progressStatus, modelDomain, ModelExecutionListenerEventArgs.ListerernStatuses.ToBeExecuted));
        }

        /// <summary>
        /// jobException is not passed on, so subscribers receive WasExecuted whether the job
        /// succeeded or threw.
        /// </summary>
        public void JobWasExecuted(IJobExecutionContext context, JobExecutionException jobException)
        {
            ProgressStatus progressStatus = context.JobDetail.JobDataMap["ProgressStatus"] as ProgressStatus;
            ModelDomain modelDomain = context.JobDetail.JobDataMap["ModelDomain"] as ModelDomain;

            if (JobExecutionStatusChanged != null)
                JobExecutionStatusChanged(this, new ModelExecutionListenerEventArgs(progressStatus, modelDomain, ModelExecutionListenerEventArgs.ListerernStatuses.WasExecuted));
        }
        
        /// <summary>
        /// Set once by the constructor and never changed afterwards.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }
        
        string name;
    }
}

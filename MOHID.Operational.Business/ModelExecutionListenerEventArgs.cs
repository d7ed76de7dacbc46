/*
 * Event data for model execution listeners, carrying the progress status, the model domain and
 * whether execution was vetoed, is about to run or has run; the constructor sets all three and
 * they stay writable.
 */
using System;
using CalviNor.Utils.Progress;
using MOHID.Operational.Domain;

namespace MOHID.Operational.Business
{
    public class ModelExecutionListenerEventArgs : EventArgs
    {
        public enum ListerernStatuses
        {
            Vetoed,
            ToBeExecuted,
            WasExecuted
        }

        public ProgressStatus ProgressStatus { get; set; }

        public ModelDomain ModelDomain { get; set; }

        public ListerernStatuses ListerernStatus { get; set; }

        public ModelExecutionListenerEventArgs(ProgressStatus status, ModelDomain domain, ListerernStatuses listerernStatus)
        {
            ProgressStatus = status;
            ModelDomain = domain;
            ListerernStatus = listerernStatus;
        }
    }
}

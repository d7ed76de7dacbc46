using System;

namespace CalviNor.Utils.Progress
{
    /// <summary>Progress of a long task (a model run, an import), as the progress panels show it.</summary>
    public interface IProgressStatus
    {
        string TaskName { get; set; }
        bool HasPercentage { get; set; }
        double PercentageCompleted { get; set; }
        event EventHandler<ProgressEventArgs> StatusChanged;
        void OnStatusChanged();
    }

    public class ProgressEventArgs : EventArgs
    {
        /// <param name="percentage">Negative when the task gives no percentage.</param>
        public ProgressEventArgs(string processName, string taskName, double percentage)
        {
            ProcessName = processName;
            TaskName = taskName;
            Percentage = percentage;
        }

        public string ProcessName { get; private set; }
        public string TaskName { get; private set; }
        public double Percentage { get; private set; }
    }

    /// <summary>Raises StatusChanged whenever the task, its percentage or the percentage switch changes.</summary>
    [Serializable]
    public class ProgressStatus : IProgressStatus
    {
        private string taskName = "";
        private bool hasPercentage;
        private double percentageCompleted;

        public ProgressStatus(string name)
        {
            Name = name;
            StatusDescription = "";
        }

        [field: NonSerialized]
        public event EventHandler<ProgressEventArgs> StatusChanged;

        /// <summary>Name of the process, such as the model.</summary>
        public string Name { get; set; }

        /// <summary>Free text log of the task.</summary>
        public string StatusDescription { get; set; }

        public string TaskName
        {
            get { return taskName; }
            set { taskName = value; OnStatusChanged(); }
        }

        public bool HasPercentage
        {
            get { return hasPercentage; }
            set { hasPercentage = value; OnStatusChanged(); }
        }

        public double PercentageCompleted
        {
            get { return percentageCompleted; }
            set { percentageCompleted = value; OnStatusChanged(); }
        }

        public void OnStatusChanged()
        {
            EventHandler<ProgressEventArgs> handler = StatusChanged;
            if (handler != null) handler(this, new ProgressEventArgs(Name, TaskName, HasPercentage ? PercentageCompleted : -1));
        }
    }
}

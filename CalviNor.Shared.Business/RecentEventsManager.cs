/*
 * Records an event in three steps. It saves a history entry stamped with the local time, raises
 * NewEventAdded with a null sender, and writes the text to the Common.Logging info log.
 */
namespace CalviNor.Shared.Business
{
    using CalviNor.Shared.Domain;
    using PT.FrameworkIntegration.DAL;
    using System;

    public static class RecentEventsManager
    {
        public static void LogEvent(String lastEvent)
        {
            // For callers without a scope, this overload opens its own, which is disposed as soon
            // as the event is recorded.
            using (PT.FrameworkIntegration.DAL.ISessionScope scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                LogEvent(scope, lastEvent);
            }
        }

        public static void LogEvent(PT.FrameworkIntegration.DAL.ISessionScope scope, String lastEvent)
        {
            scope.Save(new HistoryRecentEvent(DateTime.Now, lastEvent));
            // The null check skips raising when there are no subscribers. Handlers run after
            // scope.Save returns and before the log write.
            if (NewEventAdded != null)
            {
                NewEventAdded(null, new EventArgs());
            }

            Common.Logging.ILog logger = Common.Logging.LogManager.GetLogger(typeof(RecentEventsManager));
            logger.Info(lastEvent);
        }

        public static event EventHandler NewEventAdded;
    }
}

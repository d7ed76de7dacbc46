/*
 * Keeps one ALPACASCellTracker per group ID in a shared static dictionary and turns tracking on or
 * off per group. Create does nothing if the group already has a tracker, and remove does nothing
 * if it has none. Removal stops the tracker and rerenders all views.
 */
using GURU2.Rendering;
using GURU2.Utilities;
using Gavaghan.Geodesy;
using System.CodeDom;
using System.Collections.Generic;
using System.Security.Policy;

namespace GURU2.Operations
{
    public static class OperationsManager
    {
        public static Dictionary<long, ALPACASCellTracker> ALPACASTrackers = new Dictionary<long, ALPACASCellTracker>();

        public static void ToggleALPACASTracker(long GroupID)
        {
            if (!ALPACASTrackers.ContainsKey(GroupID))
                CreateALPACASTracker(GroupID);
            else
                RemoveALPACASTracker(GroupID);
        }

        public static void CreateALPACASTracker(long GroupID)
        {
            if (!ALPACASTrackers.ContainsKey(GroupID))
            {
                ALPACASTrackers.Add(GroupID, new ALPACASCellTracker(GroupID));
            }
        }

        public static void RemoveALPACASTracker(long GroupID)
        {
            if (ALPACASTrackers.ContainsKey(GroupID))
            {
                ALPACASCellTracker r = ALPACASTrackers[GroupID];
                ALPACASTrackers.Remove(GroupID);
                // The tracker is taken out of the dictionary before it is stopped, so a toggle for
                // this group afterwards creates a fresh tracker.
                r.Stop();
                Renderer.RerenderAll();
            }
        }

    }
}

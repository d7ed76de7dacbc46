/*
 * Keeps one shared registry in which each group name maps to the list of contents added under it,
 * in the order they were added.
 */
using System.Collections.Generic;

namespace CalviNor.Utils.Presenter
{
    /// <summary>Holds the contents offered to the presenter, by group name.</summary>
    public class PresenterContentManager
    {
        private readonly Dictionary<string, List<PresenterContent>> groups = new Dictionary<string, List<PresenterContent>>();

        /// <summary>
        /// One process-wide instance shared by every caller.
        /// </summary>
        public static PresenterContentManager Instance { get; } = new PresenterContentManager();

        public void AddContentToGroup(string groupName, PresenterContent content)
        {
            List<PresenterContent> group;
            // The first content of a group creates its list. Group names are matched
            // case-sensitively, and the same content added twice is listed twice.
            if (!groups.TryGetValue(groupName, out group))
                groups[groupName] = group = new List<PresenterContent>();
            group.Add(content);
        }
    }
}

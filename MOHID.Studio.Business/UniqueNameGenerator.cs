using System.Collections.Generic;

namespace MOHID.Studio.Business
{
    public static class UniqueNameGenerator
    {
        /// <summary>
        /// The name itself when no existing name equals it, else the name with the first free "_1", "_2", ...
        /// appended (as the solution import renames).
        /// </summary>
        public static string GenerateUniqueName(string name, IList<string> existingNames)
        {
            string uniqueName = name;
            for (int i = 1; existingNames.Contains(uniqueName); i++)
                uniqueName = name + '_' + i;
            return uniqueName;
        }
    }
}

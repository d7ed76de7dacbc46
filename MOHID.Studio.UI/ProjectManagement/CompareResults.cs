/*
 * Holds one module's comparison outcome: the module name, its list of diff entries and a result
 * string.
 */
using CalviNor.Utils;
using CalviNor.Utils.DiffMatchPatch;
using System.Collections.Generic;

namespace MOHID.Studio.UI.ProjectManagement
{
    public class CompareResults
    {
        private string _moduleName;
        private string _resultString;
        private List<Diff> _diffs;

        public string ModuleName
        {
            get { return _moduleName; }
            set { _moduleName = value; }
        }

        public string ResultString
        {
            get { return _resultString; }
            set { _resultString = value; }
        }

        public List<Diff> Diffs
        {
            get { return _diffs; }
            set { _diffs = value; }
        }

        /// <summary>
        /// ResultString is not set here and stays null until it is assigned.
        /// </summary>
        public CompareResults(string moduleName, List<Diff> diffs)
        {
            this.ModuleName = moduleName;
            this.Diffs = diffs;
        }
    }
}

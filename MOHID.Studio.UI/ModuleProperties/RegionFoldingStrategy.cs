using System;
using System.Collections.Generic;
using ICSharpCode.TextEditor.Document;

namespace MOHID.Studio.UI.ModuleProperties
{
    /// <summary>
    /// Folds the blocks of a MOHID data file: from a line starting with &lt;begin... (or &lt;&lt;begin...) to its
    /// matching &lt;end... line.
    /// </summary>
    public class RegionFoldingStrategy : IFoldingStrategy
    {
        public List<FoldMarker> GenerateFoldMarkers(IDocument document, string fileName, object parseInformation)
        {
            var markers = new List<FoldMarker>();
            var starts = new Stack<int>();
            var lines = document.TextContent.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i].Trim().TrimStart('<').ToLower();
                if (line.StartsWith("begin"))
                    starts.Push(i);
                else if (line.StartsWith("end") && starts.Count > 0)
                {
                    int start = starts.Pop();
                    markers.Add(new FoldMarker(document, start, lines[start].TrimEnd('\r').Length, i, lines[i].TrimEnd('\r').Length));
                }
            }
            return markers;
        }
    }
}

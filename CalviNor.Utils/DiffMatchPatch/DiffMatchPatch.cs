using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CalviNor.Utils.DiffMatchPatch
{
    public enum Operation { DELETE, INSERT, EQUAL }

    /// <summary>One piece of a difference: text deleted from the first text, inserted from the second, or in both.</summary>
    public class Diff
    {
        public Operation operation;
        public string text;

        public Diff(Operation operation, string text)
        {
            this.operation = operation;
            this.text = text;
        }
    }

    /// <summary>Line by line comparison of two texts (the module data files of two simulations).</summary>
    public class diff_match_patch
    {
        /// <summary>
        /// The shortest list of whole-line edits (Myers' algorithm) that turns text1 into text2; each Diff holds
        /// consecutive lines with their line breaks.
        /// </summary>
        public List<Diff> diff_lineMode(string text1, string text2)
        {
            var codes = new Dictionary<string, int>();
            string[] lines1 = SplitLines(text1), lines2 = SplitLines(text2);
            int[] a = lines1.Select(l => Code(codes, l)).ToArray(), b = lines2.Select(l => Code(codes, l)).ToArray();
            int n = a.Length, m = b.Length, offset = n + m + 1;

            // trace[d] holds, for each diagonal k in -d..d, the furthest x reached with d edits.
            var trace = new List<int[]>();
            var v = new int[2 * offset + 1];
            for (int d = 0; ; d++)
            {
                bool done = false;
                for (int k = -d; k <= d && !done; k += 2)
                {
                    int x = k == -d || (k != d && v[offset + k - 1] < v[offset + k + 1]) ? v[offset + k + 1] : v[offset + k - 1] + 1;
                    int y = x - k;
                    while (x < n && y < m && a[x] == b[y]) { x++; y++; }
                    v[offset + k] = x;
                    done = x >= n && y >= m;
                }
                var snapshot = new int[2 * d + 1];
                Array.Copy(v, offset - d, snapshot, 0, 2 * d + 1);
                trace.Add(snapshot);
                if (done) break;
            }

            // Walk back from the end, collecting one operation per line.
            var steps = new List<Diff>();
            int cx = n, cy = m;
            for (int d = trace.Count - 1; d > 0; d--)
            {
                int[] previous = trace[d - 1];
                int k = cx - cy;
                int prevK = k == -d || (k != d && previous[k - 1 + d - 1] < previous[k + 1 + d - 1]) ? k + 1 : k - 1;
                int prevX = previous[prevK + d - 1], prevY = prevX - prevK;
                int stepX = prevK == k + 1 ? prevX : prevX + 1;
                while (cx > stepX) { cx--; cy--; steps.Add(new Diff(Operation.EQUAL, lines1[cx])); }
                steps.Add(prevK == k + 1 ? new Diff(Operation.INSERT, lines2[prevY]) : new Diff(Operation.DELETE, lines1[prevX]));
                cx = prevX;
                cy = prevY;
            }
            while (cx > 0) steps.Add(new Diff(Operation.EQUAL, lines1[--cx]));

            steps.Reverse();
            var diffs = new List<Diff>();
            foreach (Diff step in steps)
            {
                if (diffs.Count > 0 && diffs[diffs.Count - 1].operation == step.operation) diffs[diffs.Count - 1].text += step.text;
                else diffs.Add(step);
            }
            return diffs;
        }

        /// <summary>
        /// Makes the differences easier to read: an equal piece no longer than the edits on each side of it
        /// becomes part of them, and the deletions and insertions between two equal pieces are joined.
        /// </summary>
        public void diff_cleanupSemantic(List<Diff> diffs)
        {
            Merge(diffs);
            for (int i = 1; i < diffs.Count - 1; i++)
            {
                if (diffs[i].operation != Operation.EQUAL || diffs[i].text.Length > EditLength(diffs, i - 1, -1)
                    || diffs[i].text.Length > EditLength(diffs, i + 1, 1))
                    continue;
                diffs[i] = new Diff(Operation.DELETE, diffs[i].text);
                diffs.Insert(i + 1, new Diff(Operation.INSERT, diffs[i].text));
                Merge(diffs);
                i = 0;
            }
        }

        // Length of the larger of the deletions and insertions in the run of edits that starts at index and
        // goes in the direction (0 when there is no edit there).
        private static int EditLength(List<Diff> diffs, int index, int direction)
        {
            int deleted = 0, inserted = 0;
            for (int i = index; i >= 0 && i < diffs.Count && diffs[i].operation != Operation.EQUAL; i += direction)
            {
                if (diffs[i].operation == Operation.DELETE) deleted += diffs[i].text.Length;
                else inserted += diffs[i].text.Length;
            }
            return Math.Max(deleted, inserted);
        }

        // Joins equal neighbours and each run of edits into one deletion followed by one insertion.
        private static void Merge(List<Diff> diffs)
        {
            var merged = new List<Diff>();
            var deleted = new StringBuilder();
            var inserted = new StringBuilder();
            foreach (Diff diff in diffs.Concat(new[] { new Diff(Operation.EQUAL, "") }))
            {
                if (diff.operation == Operation.DELETE) { deleted.Append(diff.text); continue; }
                if (diff.operation == Operation.INSERT) { inserted.Append(diff.text); continue; }
                if (deleted.Length > 0) merged.Add(new Diff(Operation.DELETE, deleted.ToString()));
                if (inserted.Length > 0) merged.Add(new Diff(Operation.INSERT, inserted.ToString()));
                deleted.Clear();
                inserted.Clear();
                if (diff.text.Length == 0) continue;
                if (merged.Count > 0 && merged[merged.Count - 1].operation == Operation.EQUAL) merged[merged.Count - 1].text += diff.text;
                else merged.Add(new Diff(Operation.EQUAL, diff.text));
            }
            diffs.Clear();
            diffs.AddRange(merged);
        }

        private static string[] SplitLines(string text)
        {
            var lines = new List<string>();
            for (int start = 0; start < text.Length;)
            {
                int end = text.IndexOf('\n', start);
                end = end < 0 ? text.Length : end + 1;
                lines.Add(text.Substring(start, end - start));
                start = end;
            }
            return lines.ToArray();
        }

        private static int Code(Dictionary<string, int> codes, string line)
        {
            int code;
            if (!codes.TryGetValue(line, out code)) codes.Add(line, code = codes.Count);
            return code;
        }
    }
}

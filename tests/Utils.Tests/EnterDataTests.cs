/*
 * Round-trips keyword files through EnterData. A writer sets keyword values and raw block lines,
 * and a reader gets typed values back and walks repeated blocks one at a time. A read-write
 * instance then edits values in place and deletes a block. Each test instance gets its own temp
 * file, which xUnit removes by calling Dispose after the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalviNor.Utils;
using Xunit;

namespace Utils.Tests
{
    public class EnterDataTests : IDisposable
    {
        private readonly string file = Path.GetTempFileName();

        public void Dispose() { File.Delete(file); }

        [Fact]
        public void KeywordFileWithBlocksIsReadBackAsWritten()
        {
            using (var data = new EnterData(file, FileAccess.Write, true))
            {
                data.SetData("START", new DateTime(2020, 3, 1, 6, 30, 0));
                data.SetData("OUTPUT_TIME", new List<double> { 0, 3600.5 });
                data.SetData("CONTINUOUS", true);
                foreach (string name in new[] { "temperature", "salinity" })
                {
                    data.WriteLine("<beginproperty>");
                    data.SetData("NAME", name);
                    data.WriteLine("<<BeginValues>>");
                    // The comma is a decimal separator here: the reader later parses the first
                    // token back as 1.5 through ConvertToDouble.
                    data.WriteLine("1,5 2");
                    data.WriteLine("<<EndValues>>");
                    // WriteLine with a key and a value writes a keyword line inside the property
                    // block, which GetData later reads back as 12.
                    data.WriteLine("DEFAULTVALUE", 12);
                    data.WriteLine("<endproperty>");
                }
                data.Save();
            }

            using (var data = new EnterData(file, FileAccess.Read, false))
            {
                DateTime start = default(DateTime);
                IList<double> output = null;
                bool continuous = false;
                string missing = "unchanged";
                Assert.True(data.GetData("START", ref start));
                Assert.True(data.GetData("OUTPUT_TIME", ref output));
                Assert.True(data.GetData("CONTINUOUS", ref continuous));
                // A missing key returns false and leaves the ref argument as it was, so callers
                // can preset a default.
                Assert.False(data.GetData("MISSING", ref missing));
                Assert.Equal(new DateTime(2020, 3, 1, 6, 30, 0), start);
                Assert.Equal(new[] { 0, 3600.5 }, output);
                Assert.True(continuous);
                Assert.Equal("unchanged", missing);

                var names = new List<string>();
                // Each ExtractBlock call moves reading to the next begin/end pair and returns
                // false once none remain, so the loop runs once per property block, two times
                // here.
                while (data.ExtractBlock("<beginproperty>", "<endproperty>"))
                {
                    string name = "";
                    data.GetData("NAME", ref name);
                    names.Add(name);
                    Assert.True(data.ExtractBlock("<<BeginValues>>", "<<EndValues>>"));
                    EnterDataBlock limits = data.GetReadingLimits();
                    // The limits cover only the lines between the markers, here the single data
                    // line, so StartLine equals EndLine.
                    Assert.Equal(limits.StartLine, limits.EndLine);
                    Assert.Equal(1.5, EnterData.ConvertToDouble(data.GetFullLine(limits.StartLine).Split(' ')[0]));
                    // ReleaseBlock returns reading from the values block to the property block,
                    // where DEFAULTVALUE is written after the values.
                    data.ReleaseBlock();
                    int value = 0;
                    Assert.True(data.GetData("DEFAULTVALUE", ref value));
                    Assert.Equal(12, value);
                }
                Assert.Equal(new[] { "temperature", "salinity" }, names);

                var values = new List<string>();
                // GetDataBlock hands back the lines of a values block as raw text, with the comma
                // kept.
                Assert.True(data.GetDataBlock("<<BeginValues>>", "<<EndValues>>", ref values));
                Assert.Equal(new[] { "1,5 2" }, values);
            }
        }

        [Fact]
        public void ReadWriteReplacesKeysInTheirBlockAndDeletesBlocks()
        {
            // The second a block starts empty, so the expected result shows SetData both replacing
            // X where it exists and adding it where it does not.
            File.WriteAllLines(file, new[] { "END : 2020 1 2 0 0 0", "<begin_a>", "X : 1", "<end_a>", "<begin_a>", "<end_a>", "<begin_b>", "1 2", "<end_b>" });
            using (var data = new EnterData(file, FileAccess.ReadWrite))
            {
                // Dates are written as six zero-padded fields separated by spaces, as the expected
                // END line shows.
                data.SetData("END", new DateTime(2021, 1, 1));
                while (data.ExtractBlock("<begin_a>", "<end_a>"))
                    data.SetData("X", 2.5);
                // RewindBuffer restarts reading after the block loop so DeleteBlock searches from
                // the top. The two WriteLine calls then leave an empty b block at the end of the
                // file.
                data.RewindBuffer();
                data.DeleteBlock("<begin_b>", "<end_b>");
                data.WriteLine("<begin_b>");
                data.WriteLine("<end_b>");
                data.Save();
            }
            Assert.Equal(new[] { "END : 2021 01 01 00 00 00", "<begin_a>", "X : 2.5", "<end_a>", "<begin_a>", "X : 2.5", "<end_a>", "<begin_b>", "<end_b>" },
                File.ReadAllLines(file));
        }
    }
}

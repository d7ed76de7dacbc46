/*
 * Checks the format sniffers and readers on small files written on the fly into the shared temp
 * folder. The first test parses a swath ASCII text from memory. The second generates a GURU-PK zip
 * package's MD5 record, validates it, then breaks it by rewriting one entry. DataFile, built from
 * a path, must report format, type and sensor from the file's contents.
 */
using System.IO;
using System.IO.Compression;
using GURU2.Data.Data_Sources.Grid;
using GURU2.Data.DataSources;
using Xunit;

namespace GURU2.Tests
{
    public class SnifferTests
    {
        const string Swath = "ut 1700000000\nxg -97.5\nyg 35.25\nnx 3\nny 2\ndx 500\ndy 500\nsn DOW7\npr DBZ\nun dBZ\n1 2 3\n4 5 6\n";

        [Fact]
        public void SwathAscii_ReadsHeaderAndRowsTopDown()
        {
            SwathASCII s = SwathASCII.fromText(Swath);
            Assert.Equal("DOW7", s.Sensor);
            Assert.Equal(35.25, s.OriginLatitude);
            // With nx 3 and ny 2, Data is indexed [x, y] and the first text row lands on y 1, so
            // value 1 sits at [0, 1] and the second row's last value 6 at [2, 0].
            Assert.Equal(1f, s.Data[0, 1]);
            Assert.Equal(6f, s.Data[2, 0]);
            // Two rows are declared but only one is given, so parsing must fail; Assert.Throws
            // demands exactly System.Exception, not a subclass.
            Assert.Throws<System.Exception>(() => SwathASCII.fromText("nx 3\nny 2\n1 2 3\n"));
        }

        [Fact]
        public void GuruPk_Md5ValidatesAndCatchesTampering()
        {
            string path = TestFiles.Temp("GPK_test.zip");
            // Update mode would reopen a zip left by an earlier run, so the test starts with no
            // file.
            File.Delete(path);
            using (var za = ZipFile.Open(path, ZipArchiveMode.Update))
            {
                using (var w = new StreamWriter(za.CreateEntry("guru-pk.txt").Open())) w.Write("[GURU-PK]\nVRSN 1\nSNSR DOW7-meso\n");
                // An entry in a subfolder is hashed and found by its full name.
                using (var w = new StreamWriter(za.CreateEntry("bands/data.txt").Open())) w.Write("1 2 3");
            }
            using (var za = ZipFile.Open(path, ZipArchiveMode.Update)) GURUPK.GenerateMD5(za);
            using (var za = ZipFile.Open(path, ZipArchiveMode.Read)) Assert.True(GURUPK.ValidateMD5(za));
            using (var za = ZipFile.Open(path, ZipArchiveMode.Update))
            {
                // Deleting first keeps a single entry of that name; CreateEntry alone would add a
                // duplicate beside the hashed one.
                za.GetEntry("bands/data.txt").Delete();
                using (var w = new StreamWriter(za.CreateEntry("bands/data.txt").Open())) w.Write("1 2 4");
            }
            using (var za = ZipFile.Open(path, ZipArchiveMode.Read)) Assert.False(GURUPK.ValidateMD5(za));

            // The sniffer names GPK packages by their file name, which follows the last '/' here.
            var df = new DataFile(path);
            Assert.Equal("GPK_test.zip", df.FileName);
            Assert.Equal(FileFormat.GURU_PK, df.Format);
            Assert.Equal("DOW7-meso", df.SensorName);
        }

        [Fact]
        public void DataFile_SniffsSwathFilesAndRejectsUnknownOnes()
        {
            string swath = TestFiles.Temp("swath.dow7.txt");
            File.WriteAllText(swath, Swath);
            var df = new DataFile(swath);
            Assert.Equal(FileFormat.SwathASCII, df.Format);
            Assert.Equal(DataType.Derivative, df.Type);
            Assert.Equal("DOW7", df.SensorName);

            string other = TestFiles.Temp("notes.txt");
            File.WriteAllText(other, "nothing to see");
            var unknown = new DataFile(other);
            Assert.Equal(FileFormat.Unknown, unknown.Format);
            Assert.False(unknown.isIngestible);
        }
    }
}

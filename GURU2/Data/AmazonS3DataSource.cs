/*
 * A DataSource subtype that adds a public Bucket string to the base fields and overrides the three
 * abstract members Test, DownloadSites and ToStream.
 */
using System.IO;
using System.Windows.Media.Media3D;
using Microsoft.Research.Science.Data;
using System.Runtime.Serialization.Formatters.Binary;

namespace GURU2.Data
{
    public class AmazonS3DataSource : DataSource
    {
        public string Bucket;
        public override int Test()
        {

            return -1;
        }
        public override void DownloadSites()
        {
        }
        public override void ToStream(BinaryWriter bw)
        {
        }
    }
}

using NHibernate.Mapping.Attributes;

namespace MOHID.Operational.Domain
{
    /// <summary>
    /// A file already imported from a watched folder; two records are equal when they name the
    /// same file.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class ImportedFile
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property(Length = 1024)]
        public virtual string FullFileName { get; set; }

        public ImportedFile()
        {
        }

        public ImportedFile(string fullFileName)
        {
            FullFileName = fullFileName;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ImportedFile;
            return other != null && other.FullFileName == FullFileName;
        }

        public override int GetHashCode()
        {
            return FullFileName == null ? 0 : FullFileName.GetHashCode();
        }
    }
}

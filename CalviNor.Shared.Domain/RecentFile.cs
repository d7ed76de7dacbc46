/*
 * Holds a file entry's path, type, subtype and last access time, stored through NHibernate
 * attribute mapping. The icon is kept only in memory because it has no mapping attribute.
 */
using System.Drawing;
using CalviNor.Shared.Domain;
using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// DynamicUpdate makes NHibernate write only the changed columns when this entity is updated.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class RecentFile
    {
        private long id;
        private string fullPath;
        private FileTypes fileType;
        private FileSubTypes fileSubType;
        private System.DateTime lastAccessTime;

        /// <summary>
        /// The "native" generator lets the database assign the key on insert, so a new instance's
        /// ID stays 0 until it is saved.
        /// </summary>
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        [Property]
        public virtual string FullPath
        {
            get { return fullPath; }
            set { fullPath = value; }
        }

        [Property]
        public virtual FileTypes FileType
        {
            get { return fileType; }
            set { fileType = value; }
        }

        [Property]
        public virtual FileSubTypes FileSubType
        {
            get { return fileSubType; }
            set { fileSubType = value; }
        }

        [Property]
        public virtual System.DateTime LastAccessTime
        {
            get { return lastAccessTime; }
            set { lastAccessTime = value; }
        }

        private Image icon;

        public virtual Image Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        /// <summary>
        /// NHibernate needs a parameterless constructor to create instances when loading rows.
        /// </summary>
        public RecentFile()
        {
        }

        public RecentFile(string fullPath, FileTypes fileType)
        {
            this.FullPath = fullPath;
            this.FileType = fileType;
        }

        /// <summary>
        /// Chains to the two-argument constructor, then sets the subtype, which otherwise keeps the
        /// enum's default value.
        /// </summary>
        public RecentFile(string fullPath, FileTypes fileType, FileSubTypes subType)
            : this(fullPath, fileType)
        {
            this.FileSubType = subType;
        }
    }
}

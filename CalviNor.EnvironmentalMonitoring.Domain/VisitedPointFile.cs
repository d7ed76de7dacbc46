using System;
using NHibernate.Mapping.Attributes;

namespace CalviNor.EnvironmentalMonitoring.Domain
{
    /// <summary>
    /// An image associated to a visited point
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class VisitedPointFile
    {
        /// <summary>
        /// Backing fields for the setters below, which cut text to 3999 characters.
        /// </summary>
        private string description;
        private string fileName; 
        
        [Generator(1, Class = "native")]
        [Id(Name = "ID")]
        virtual public long ID { get; set; }
        /// <summary>
        /// Mapped NotNull, so VisitedPoint must be set before the file is saved.
        /// </summary>
        [ManyToOne(Column = "VISITEDPOINTFILELIST_ID", NotNull = true)]
        virtual public VisitedPoint VisitedPoint { get; set; }
        [Property(Type = "BinaryBlob", Length = Int32.MaxValue)]
        virtual public byte[] StorageFile { get; set; }
        [Property(Length = 3999)]
        virtual public string Description
        {
            set
            {
                // Keeps at most the first 3999 characters; null stays null.
                description = (value != null ? value.Substring(0, Math.Min(value.Length, 3999)) : value);
            }
            get
            {
                return description;
            }
        }

        [Property(Length = 3999)]
        virtual public string FileName
        {
            set
            {
                // Same 3999-character rule as Description.
                fileName = (value != null ? value.Substring(0, Math.Min(value.Length, 3999)) : value);
            }
            get
            {
                return fileName;
            }
        }

        public VisitedPointFile() { }

        public VisitedPointFile(byte[] file) 
        {
            // VisitedPoint stays null here and must be assigned before saving.
            StorageFile = file;
        }

        public VisitedPointFile(VisitedPoint visitedPoint) 
        {
            // Sets only this side; the point's own collection is not touched here.
            VisitedPoint = visitedPoint;
        }
        
    } //End of class VisitedPointFile
} //End of namespace CalviNor.EnvironmentalMonitoring.Domain

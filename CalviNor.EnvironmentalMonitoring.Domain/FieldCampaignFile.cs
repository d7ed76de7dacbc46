using System;
using NHibernate.Mapping.Attributes;

namespace CalviNor.EnvironmentalMonitoring.Domain
{
    /// <summary>
    /// File of a FieldCampaign
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class FieldCampaignFile
    {
        /// <summary>
        /// aux variable to store the description
        /// </summary>
        private string description;
        /// <summary>
        /// aux variable to store the fileName
        /// </summary>
        private string fileName;
        
        /// <summary>
        /// File ID
        /// </summary>
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        virtual public long ID {get;set;}
        /// <summary>
        /// Property that associates this file to a field campaign
        /// </summary>
        [ManyToOne(Column = "FIELDCAMPAIGNFILELIST_ID", NotNull = true)]
        virtual public FieldCampaign FieldCampaign { get; set; }
        /// <summary>
        /// storage file
        /// </summary>
        [Property(Type = "BinaryBlob", Length = Int32.MaxValue)]
        virtual public byte[] StorageFile { get; set; }
        /// <summary>
        /// File description
        /// </summary>
        [Property(Length = 3999)]
        virtual public string Description
        {
            set
            {
                // Cut to the first 3999 characters; null stays null.
                description = (value != null ? value.Substring(0, Math.Min(value.Length, 3999)) : value);
            }
            get
            {
                return description;
            }
        }

        /// <summary>
        /// File name
        /// </summary>
        [Property(Length = 3999)]
        virtual public string FileName
        {
            set
            {
                // Same rule as Description: at most 3999 characters are kept, and null stays null.
                fileName = (value != null ? value.Substring(0, Math.Min(value.Length, 3999)) : value);
            }
            get
            {
                return fileName;
            }
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public FieldCampaignFile() { }

        /// <summary>
        /// file constructor
        /// </summary>
        /// <param name="file"></param>
        public FieldCampaignFile(byte[] file) 
        {
            // FieldCampaign stays null here. It must be assigned before saving, because its column
            // is mapped NotNull.
            StorageFile = file;
        }

        /// <summary>
        /// file constructor with a field campaign
        /// </summary>
        /// <param name="fieldCampaign"></param>
        public FieldCampaignFile(FieldCampaign fieldCampaign) 
        {
            // Sets only this side, so the campaign's FieldCampaignFiles list is not updated.
            // FieldCampaign.AddFile sets both sides.
            FieldCampaign = fieldCampaign;
        }
        
    } //End of class FieldCampaignFile
} //End of namespace CalviNor.EnvironmentalMonitoring.Domain

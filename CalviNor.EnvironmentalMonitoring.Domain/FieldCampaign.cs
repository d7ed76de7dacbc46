using System;
using System.Collections.Generic;
using CalviNor.Utils;
using NHibernate.Mapping.Attributes;

namespace CalviNor.EnvironmentalMonitoring.Domain
{
    /// <summary>
    /// Field Campaign - a group of visited points with inspection information
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class FieldCampaign
    {
        private IList<VisitedPoint> visitedPoints;
        private IList<FieldCampaignFile> fieldCampaignFiles;
        private string description;

        /// <summary>
        /// Identification of the FieldCampaign
        /// </summary>
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        /// <summary>
        /// Date and time that field campaign begins
        /// </summary>
        [Property]
        public virtual DateTime DateTimeCampaignStart { get; set; }

        /// <summary>
        /// Date and time that field campaign ends
        /// </summary>
        [Property]
        public virtual DateTime DateTimeCampaignEnd { get; set; }
        
        /// <summary>
        /// Description associated to this field campaign
        /// </summary>
        [Property(Length = 3999)]
        public virtual string Description
        {
            get { return description; }
            // Strings longer than 3999 characters keep only their first 3999, so a 5000-character
            // text is stored as its first 3999. Shorter strings and null pass through unchanged.
            set { description = value != null ? value.Substring(0, Math.Min(value.Length, 3999)) : value; }
        }

        /// <summary>
        /// List of visited points performed
        /// </summary>
        [Key(1, Column = "VISITEDPOINTLIST_ID")]
        [Bag(Cascade = "all-delete-orphan", Inverse = true)]
        [OneToMany(2, ClassType = typeof(VisitedPoint))]
        public virtual IList<VisitedPoint> VisitedPoints
        {
            get { return visitedPoints; }
            set { visitedPoints = value; }
        }

        /// <summary>
        /// ImageFile
        /// </summary>
        [Bag(Cascade = "all-delete-orphan", Inverse = true)]
        [OneToMany(2, ClassType = typeof(FieldCampaignFile))]
        [Key(1, Column = "FIELDCAMPAIGNFILELIST_ID")]
        public virtual IList<FieldCampaignFile> FieldCampaignFiles
        {
            get { return fieldCampaignFiles; }
            set { fieldCampaignFiles = value; }
        }

        /// <summary>
        /// Returns the name of field campaign with start date and end date (read only)
        /// </summary>
        public virtual string DateInterval
        {
            // A null Name concatenates as empty, so the result then starts with " (". Both dates
            // use the dd_MM_yyyy format of DateTimeManager, e.g. Name "Survey" gives "Survey
            // (start - end)".
            get { return Name + " (" + StartDateString + " - " + EndDateString + ")";}
        }

        /// <summary>
        /// Returns the start date by default format (read only)
        /// </summary>
        public virtual string StartDateString
        {
            get { return DateTimeManager.FormattedDate(this.DateTimeCampaignStart, DateTimeManager.DateTimeFormats.dd_MM_yyyy); }
        }

        /// <summary>
        /// Returns the end date by default format (read only)
        /// </summary>
        public virtual string EndDateString
        {
            get { return DateTimeManager.FormattedDate(this.DateTimeCampaignEnd, DateTimeManager.DateTimeFormats.dd_MM_yyyy); }
        }

        /// <summary>
        /// FieldCampaign constructor
        /// </summary>
        public FieldCampaign()
        {
            // The collections exist from construction so AddVisitedPoint and AddFile work on a new
            // campaign. NHibernate sets its own collections when it loads a campaign.
            this.VisitedPoints = new List<VisitedPoint>();
            this.FieldCampaignFiles = new List<FieldCampaignFile>();
        }

        /// <summary>
        /// FieldCampaign constructor
        /// </summary>
        /// <param name="startDate"> start date </param>
        /// <param name="endDate"> end date </param>
        /// <param name="description"> description </param>
        public FieldCampaign(DateTime startDate, DateTime endDate, String description)
            : this()
        {
            this.DateTimeCampaignStart = startDate;
            this.DateTimeCampaignEnd = endDate;
            this.Description = description;
        }

        /// <summary>
        /// FieldCampaign constructor
        /// </summary>
        /// <param name="startDate"> start date </param>
        /// <param name="endDate"> end date </param>
        public FieldCampaign(DateTime startDate, DateTime endDate)
            : this()
        {
            this.DateTimeCampaignStart = startDate;
            this.DateTimeCampaignEnd = endDate;
        }

        /// <summary>
        /// FieldCampaign constructor
        /// </summary>
        /// <param name="description"> description </param>
        public FieldCampaign(String description)
            : this()
        {
            this.Description = description;
        }

        /// <summary>
        /// Add visited point
        /// </summary>
        /// <param name="visitedPoint"> visited point to add</param>
        public virtual void AddVisitedPoint(VisitedPoint visitedPoint)
        {
            // The bag is inverse, so NHibernate writes the link from the point's FieldCampaign and
            // not from this list. Both sides are set here, because a point only added to the list
            // is not linked on save.
            this.VisitedPoints.Add(visitedPoint);
            visitedPoint.FieldCampaign = this;
        }

        /// <summary>
        /// Remove visited point
        /// </summary>
        /// <param name="visitedPoint"> visited point to remove</param>
        public virtual void RemoveVisitedPoint(VisitedPoint visitedPoint)
        {
            // Only the list entry is removed. Because the bag is all-delete-orphan, the removed
            // point is deleted from the database on flush.
            this.VisitedPoints.Remove(visitedPoint);
        }

        /// <summary>
        ///  Add file
        /// </summary>
        /// <param name="fileToAdd">file to add</param>
        public virtual void AddFile(FieldCampaignFile fileToAdd)
        {
            // This uses the same two-sided link as for visited points. FieldCampaignFile requires
            // a non-null FieldCampaign when it is saved.
            FieldCampaignFiles.Add(fileToAdd);
            fileToAdd.FieldCampaign = this;
        }

        /// <summary>
        /// Remove file
        /// </summary>
        /// <param name="fileToRemove">file to remove</param>
        public virtual void RemoveFile(FieldCampaignFile fileToRemove)
        {
            // The removed file becomes an orphan and is deleted on flush.
            this.FieldCampaignFiles.Remove(fileToRemove);
        }

        /// <summary>
        /// Compares two objects
        /// </summary>
        /// <param name="obj"> the reference object with which to compare.</param>
        /// <returns> true if the given object is a FieldCampaign with the same ID</returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            // Equality depends only on ID, so two campaigns not yet saved, both with ID 0, compare
            // equal. Subclass instances, including NHibernate proxies, pass the is check.
            if (obj is FieldCampaign && ((FieldCampaign)obj).ID == this.ID) return true;

            return false;
        } //End of Equals()
        
        /// <summary>
        /// Returns a string with the representation of the field campaign
        /// </summary>
        /// <returns> string representation of the field campaign</returns>
        public override String ToString()
        {
            return DateInterval;
        }


    } //End of class FieldCampaign
} //End of namespace CalviNor.EnvironmentalMonitoring.Domain

/*
 * Holds a risk notice with a unique name and a description capped at 3999 characters. The notice
 * links to an area, a risk level and a recipient, and carries flags that choose email and SMS
 * delivery. The risk type is not stored here and is read through the linked risk level.
 */
using System;
using NHibernate.Mapping.Attributes;
using System.Linq;

namespace CalviNor.RiskManagement.Domain
{
    [ClassAttribute(DynamicUpdate = true)]
    public class RiskInformation
    {
        [IdAttribute(Name = "ID")]
        [GeneratorAttribute(1, Class = "native")]
        public virtual long ID { set; get; }

        /// <summary>
        /// Mapped unique, so two notices with the same name conflict when saved.
        /// </summary>
        [PropertyAttribute(Unique = true)]
        public virtual string Name { set; get; }

        private string description;

        /// <summary>
        /// The setter cuts at the mapped length, 3999 characters.
        /// </summary>
        [PropertyAttribute(Length = 3999)]
        public virtual string Description
        {
            set
            {
                // Example: a 5000-character value keeps its first 3999 characters; null is stored
                // as null.
                if (value!=null) description = value.Substring(0, Math.Min(value.Length, 3999));
                else description = value;
            }
            get { return description; }
        }

        [PropertyAttribute]
        public virtual string EmailTemplate { set; get; }

        [ManyToOneAttribute(Name = "AreaAtRisk", Column = "AREAATRISK_ID")]
        public virtual AreaAtRisk AreaAtRisk { set; get; }

        [ManyToOneAttribute(Name = "RiskLevel", Column = "RISKLEVEL_ID")]
        public virtual RiskLevel RiskLevel { set; get; }

        /// <summary>
        /// Not mapped; follows RiskLevel to its RiskType on each read. It throws a
        /// NullReferenceException when RiskLevel or its RiskType is null.
        /// </summary>
        public virtual RiskType.RiskTypes RiskType
        {
            get { return this.RiskLevel.RiskType.TypeOfRisk; }
        }

        /// <summary>
        /// Loaded eagerly together with the notice.
        /// </summary>
        [ManyToOneAttribute(Name = "RiskInformationRecipient", Column = "RISKINFORMATIONRECIPIENT_ID", Lazy = NHibernate.Mapping.Attributes.Laziness.No)]
        public virtual RiskInformationRecipient RiskInformationRecipient { set; get; }
        
        [PropertyAttribute]
        public virtual Boolean SendEmail { set; get; }
        
        [PropertyAttribute]
        public virtual Boolean SendSMS { set; get; }

        /// <summary>
        /// Leaves all links null and both send flags false, their bool default.
        /// </summary>
        public RiskInformation()
        {
        }

        /// <summary>
        /// Description goes through its setter, so the 3999-character cut applies here too.
        /// </summary>
        public RiskInformation(String name, String description)
        {
            this.Name = name;
            this.Description = description;
            this.SendEmail = false;
            this.SendSMS = false;
        }

        /// <summary>
        /// The last parameter is stored as RiskInformationRecipient; both send flags start false.
        /// </summary>
        public RiskInformation(String name, String description, AreaAtRisk aar, RiskLevel rl, RiskInformationRecipient group)
        {
            this.Name = name;
            this.Description = description;
            this.AreaAtRisk = aar;
            this.RiskLevel = rl;
            this.RiskInformationRecipient = group;
            this.SendEmail = false;
            this.SendSMS = false;
        }
    }
}

/*
 * Links an area at risk to a risk level and to the logical test for that level, as one stored
 * record. None of the three references is marked not-null, and only AreaAtRisk can be set at
 * construction; RiskLevel and LogicalTest must be assigned afterwards.
 */
using CalviNor.LogicalTests.Domain;
using System.Xml.Serialization;
using NHibernate.Mapping.Attributes;

namespace CalviNor.RiskManagement.Domain
{
   [Class(DynamicUpdate = true)]
    public class RiskLevelAtAreaAtRisk
    {
        #region Prorities

        private long id;

        [Generator(1, Class = "native")]
        [Id(Name = "ID")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        AreaAtRisk areaAtRisk;
        [ManyToOne(Name = "AreaAtRisk", Column = "AREAATRISK_ID")]
        public virtual AreaAtRisk AreaAtRisk
        {
            get { return areaAtRisk; }
            set { areaAtRisk = value; }
        }

        #endregion



        #region Properties

        [ManyToOne(Name = "RiskLevel", Column = "RISKLEVEL_ID")]
        public virtual RiskLevel RiskLevel { get; set; }

        [ManyToOne(Name = "LogicalTest", Column = "LOGICALTEST_ID")]
        public virtual LogicalTest LogicalTest { get; set; }
        #endregion


        #region Constructors

        /// <summary>
        /// Used by NHibernate when loading; it leaves all three references null.
        /// </summary>
        public RiskLevelAtAreaAtRisk()
        {
        }

        #endregion

        public RiskLevelAtAreaAtRisk(AreaAtRisk areaAtRisk)
        {
            this.AreaAtRisk = areaAtRisk;
        }
    }
}

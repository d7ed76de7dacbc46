/*
 * Records a dated risk level for an AreaAtRisk. Both the level and the area link are required
 * columns.
 */
using System;
using NHibernate.Mapping.Attributes;

namespace CalviNor.RiskManagement.Domain
{
    [ClassAttribute(DynamicUpdate = true)]
    public class RiskStatus
    {
        private long id;
        private DateTime date;
        private RiskLevel riskLevel;
        /// <summary>
        /// Holds the AreaAtRisk this status belongs to, mapped through RISKEVOLUTIONLIST_ID.
        /// </summary>
        private AreaAtRisk riskEvolution;

        [IdAttribute(Name = "ID")]
        [GeneratorAttribute(1, Class = "native")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        [PropertyAttribute]
        public virtual DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        [ManyToOneAttribute(Column = "RISKLEVEL_ID", NotNull = true)]
        public virtual RiskLevel RiskLevel
        {
            get { return riskLevel; }
            set { riskLevel = value; }
        }

        /// <summary>
        /// Not-null, so a status cannot be saved without its area.
        /// </summary>
        [ManyToOneAttribute(Column = "RISKEVOLUTIONLIST_ID", NotNull = true)]
        public virtual AreaAtRisk RiskEvolution
        {
            get { return riskEvolution; }
            set { riskEvolution = value; }
        }

        public RiskStatus()
        {
        }

        /// <summary>
        /// Sets only the date and level; RiskEvolution must still be assigned before saving.
        /// </summary>
        public RiskStatus(DateTime dt, RiskLevel rl)
        {
            this.Date = dt;
            this.RiskLevel = rl;
        }
    }
}

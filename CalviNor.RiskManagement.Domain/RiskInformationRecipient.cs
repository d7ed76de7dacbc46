using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Mapping.Attributes;

namespace CalviNor.RiskManagement.Domain
{
    /// <summary>
    /// Base class for risk information recipients. Represents all the recipients grouped in a common entry point (table)
    /// </summary>
    /// <remarks>uses JOINED subclass inheritance as described on http://www.hibernate.org/hib_docs/nhibernate/html/inheritance.html </remarks>
    [Class(DynamicUpdate = true)]
    public abstract class RiskInformationRecipient
    {
        #region Properties
        /// <summary>
        /// Person and PersonGroup are joined subclasses keyed on this ID, so each of their rows
        /// shares its ID with a row here.
        /// </summary>
        private long id;
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        private string description;
        /// <summary>
        /// Description 
        /// </summary>
        [Property(Length = 3999)]
        public virtual string Description
        {
            get { return description; }
            set { if (value != null) description = value.Substring(0, Math.Min(value.Length, 3999)); else description = value; }
        }

        /// <summary>
        /// Never initialised in this class, so it is null on a new instance until assigned or
        /// loaded. save-update cascades saves to linked RiskInformation but not deletes.
        /// </summary>
        private IList<RiskInformation> riskInformationRecipients;

         [Bag(Table = "RiskInformationRiskInfoRecipientList", Generic = true, Cascade = "save-update")]
        [Key(1,Column = "RISKINFORMATIONRECIPIENT_ID")]
        [ManyToMany(2, Column="RISKINFORMATION_ID", ClassType = typeof(RiskInformation))]
        public virtual IList<RiskInformation> RiskInformationRecipients
        {
            get { return riskInformationRecipients; }
            set { riskInformationRecipients = value; }
        }

        #endregion
    }
}

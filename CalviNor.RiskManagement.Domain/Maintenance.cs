/*
 * Records one maintenance event on an outdoor unit, as a date and a description limited to 3999
 * characters. Each entry belongs to exactly one Outdoor.
 */
using NHibernate.Mapping.Attributes;
using System;
using System.Linq;

namespace CalviNor.RiskManagement.Domain
{
    /// <summary>
    /// Class that represents a outdoor maintenance date.
    /// </summary>
    [Class(DynamicUpdate=true)]
    public class Maintenance
    {
        #region Properties

        #region Fields
        long id;
        DateTime maintenanceDate;
        string maintenanceDescription;
        Outdoor outdoor;
        #endregion
        [Generator(1, Class = "native")]
        [Id(Name = "ID")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        [Property]
        public virtual DateTime MaintenanceDate
        {
            get { return maintenanceDate; }
            set { maintenanceDate = value; }
        }

        [Property(Length = 3999)]
        public virtual string MaintenanceDescription
        {
            get { return maintenanceDescription; }
            // Strings longer than 3999 characters keep only their first 3999, and null is stored
            // as null.
            set { if (value != null) maintenanceDescription = value.Substring(0, Math.Min(value.Length, 3999)); else maintenanceDescription = value; }
        }
        #endregion

        /// <summary>
        /// Not null in the mapping, so Outdoor must be assigned before the entry is saved. Neither
        /// constructor sets it.
        /// </summary>
        [ManyToOne(Name = "Outdoor", Column = "MAINTENANCELIST_ID", NotNull = true)]
        public virtual Outdoor Outdoor
        {
            get { return outdoor; }
            set { outdoor = value; }
        }

        #region Constructors

        public Maintenance()
        {
        }

        /// <summary>
        /// The description goes through the setter, so text longer than 3999 characters is cut to
        /// its first 3999.
        /// </summary>
        public Maintenance(DateTime date,string description)
        {
            MaintenanceDate = date;
            MaintenanceDescription = description;
        }

        #endregion
    }
}

using NHibernate.Mapping.Attributes;
using System;
using System.Linq;

namespace CalviNor.RiskManagement.Domain
{
    /// <summary>
    /// Class that represents a outdoor inoperation date.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class OutdoorInoperational
    {
        #region Properties

        #region Fields
        private long id;
        private DateTime dateInoperational;
        private DateTime? dateOperational;
        private string description;
        private Outdoor outdoor;
        #endregion

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        [Property]
        public virtual DateTime DateInoperational
        {
            get { return dateInoperational; }
            set { dateInoperational = value; }
        }

        [Property]
        public virtual DateTime? DateOperational
        {
            // Nullable, unlike DateInoperational. No constructor sets it, so it starts null.
            get { return dateOperational; }
            set { dateOperational = value; }
        }

        [Property(Length = 3999)]
        public virtual string Description
        {
            get { return description; }
            // Strings longer than 3999 characters keep only their first 3999, and null is stored
            // as null.
            set { if (value != null) description = value.Substring(0, Math.Min(value.Length, 3999)); else description = value; }
        }
        #endregion

        /// <summary>
        /// Mapped NotNull, so Outdoor must be assigned before saving. No constructor sets it.
        /// </summary>
        [ManyToOne(Name = "Outdoor", Column = "INOPERATIONALLIST_ID", NotNull = true)]
        public virtual Outdoor Outdoor
        {
            get { return outdoor; }
            set { outdoor = value; }
        }

        #region Constructs
        /// <summary>
        /// Constructs a new instance of OutdoorInoperation class.
        /// </summary>
        public OutdoorInoperational()
        {

        }

        /// <summary>
        /// Constructs a new instance of OutdoorInoperation class, associating it with given date of inoperational
        /// </summary>
        /// <param name="inopDate"></param>
        public OutdoorInoperational(DateTime inopDate): this()
        {
            DateInoperational = inopDate;
        }

        /// <summary>
        /// Constructs a new instance of OutdoorInoperation class, associating it with given date of inoperational and description
        /// </summary>
        /// <param name="inopDate"></param>
        /// <param name="descrption"></param>
        public OutdoorInoperational(DateTime inopDate, string descrption): this()
        {
            DateInoperational = inopDate;
            Description = descrption;
        }

        #endregion
    }
}

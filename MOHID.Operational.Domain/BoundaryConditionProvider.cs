namespace MOHID.Operational.Domain
{
    /// <summary>
    /// Class BoundaryConditionProvider.
    /// </summary>
    [NHibernate.Mapping.Attributes.Class(DynamicUpdate = true)]
    public class BoundaryConditionProvider
    {
        #region Properties

        /// <summary>
        /// The "native" generator lets the database assign this on first save. It stays 0 on new,
        /// unsaved instances.
        /// </summary>
        private long _id;

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [NHibernate.Mapping.Attributes.Id(Name = "ID")]
        [NHibernate.Mapping.Attributes.Generator(1, Class = "native")]
        public virtual long ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Only the order between providers matters, so the values need not be consecutive.
        /// </summary>
        private int _priorityNumber;

        /// <summary>
        /// Gets or sets the priority number. The priority number is relative to other providers
        /// It determines the priority in downloading the forcing files.
        /// Ex: if PriorityNumber = 2, files downloaded from this ftp will have priority over PriorityNumber = 3 providers..
        /// </summary>
        /// <value>The priority number.</value>
        [NHibernate.Mapping.Attributes.Property]
        public virtual int PriorityNumber
        {
            get { return _priorityNumber; }
            set { _priorityNumber = value; }
        }

        private string _description;

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [NHibernate.Mapping.Attributes.Property]
        public virtual string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Several providers may share one boundary condition through the BOUNDARYCONDITION_ID
        /// column. Members are virtual so NHibernate can load this reference through a proxy.
        /// </summary>
        private BoundaryCondition _boundaryCondition;

        /// <summary>
        /// Gets or sets the boundary condition.
        /// </summary>
        /// <value>The boundary condition.</value>
        [NHibernate.Mapping.Attributes.ManyToOne(Column = "BOUNDARYCONDITION_ID")]
        public virtual BoundaryCondition BoundaryCondition
        {
            get { return _boundaryCondition; }
            set { _boundaryCondition = value; }
        }
        #endregion
          
    }
}

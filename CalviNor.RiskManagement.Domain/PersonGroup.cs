/*
 * Represents a named group of persons that can receive risk information as one recipient. It is
 * mapped as a joined subclass of the recipient base. This side owns the many-to-many
 * PersonGroupList link, so membership changes made here are the ones that get stored.
 */
using System.Collections.Generic;
using NHibernate.Mapping.Attributes;

namespace CalviNor.RiskManagement.Domain
{
    /// <summary>
    /// Class that represents a group of persons.
    /// </summary>
    [Key(Column = "ID")]
    [JoinedSubclass(ExtendsType = typeof(RiskInformationRecipient), DynamicUpdate = true)]
    public class PersonGroup : RiskInformationRecipient
    {
        #region Properties
        /// <summary>
        /// Name of group
        /// </summary>
        private string name;
        [Property]
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }


        private IList<Person> persons;
        /// <summary>
        /// Not inverse, so adding a person here writes the PersonGroupList row, and saving the
        /// group also saves new persons.
        /// </summary>
        [Bag(Table = "PersonGroupList", Generic = true, Cascade = "save-update")]
        [Key(1, Column = "GROUP_ID")]
        [ManyToMany(2, Column = "PERSON_ID", ClassType = typeof(Person))]
        public virtual IList<Person> Persons
        {
            get { return persons; }
            set { persons = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Starts with an empty member list so Persons is never null on a new group.
        /// </summary>
        public PersonGroup()
        {
            Persons = new List<Person>();
        }

        public PersonGroup(string name): this()
        {
            Name = name;
        }

        public PersonGroup(string name,string description): this()
        {
            Name = name;
            Description = description;
        }
        #endregion

        public override string ToString()
        {
            // Returns null when no name is set.
            return Name;
        }
    }
}

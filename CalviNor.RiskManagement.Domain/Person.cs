/*
 * Adds name and contact data to the shared recipient base, using NHibernate's joined-subclass
 * mapping. A Person row lives in its own table, joined by ID to the base row that holds
 * Description and the risk-information links. Group membership is stored in the PersonGroupList
 * table, whose rows are written from the PersonGroup side.
 */
using System.Collections.Generic;
using NHibernate.Mapping.Attributes;

namespace CalviNor.RiskManagement.Domain
{
    /// <summary>
    /// Class that represents a person.
    /// </summary>
    [Key(Column = "ID")]
    [JoinedSubclass(ExtendsType=typeof(RiskInformationRecipient), DynamicUpdate = true)]
    public class Person : RiskInformationRecipient
    {
        #region Properties
        string firstName;
        /// <summary>
        /// The first name of the person
        /// </summary>
        [Property]
        public virtual string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        string lastName;
        /// <summary>
        /// The last name of the person
        /// </summary>
        [Property]
        public virtual string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }

        /// <summary>
        /// Joins with one space, and null parts become empty, so a missing last name still leaves
        /// the trailing space (for example, "A" and null gives "A ").
        /// </summary>
        public virtual string FullName
        {
            get
            {
                return FirstName + " " + LastName;
            }
        }

        string phoneNumber;
        /// <summary>
        /// The mobile to send alarms - with international prefix
        /// </summary>
        [Property]
        public virtual string PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }

        string email;
        /// <summary>
        /// The email of the person to be notified in case of alarm
        /// </summary>
        [Property]
        public virtual string Email
        {
            get { return email; }
            set { email = value; }
        }
        IList<PersonGroup> groups;
        /// <summary>
        /// Inverse, so adding a group here alone writes no PersonGroupList row. The person must
        /// also be added to that group's Persons. Save-update cascades saving to new groups.
        /// </summary>
        [Bag(Table = "PersonGroupList", Generic = true, Cascade = "save-update", Inverse = true)]
        [Key(1, Column = "PERSON_ID")]
        [ManyToMany(2, Column = "GROUP_ID", ClassType = typeof(PersonGroup))]
        public virtual IList<PersonGroup> Groups
        {
            get { return groups; }
            set { groups = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Starts with an empty group list so Groups is never null on a new person.
        /// </summary>
        public Person()
        {
            Groups = new List<PersonGroup>();
        }

        public Person(string firstName, string lastName, string phoneNumber, string email)
            : this()
        {
            FirstName = firstName;
            LastName = lastName;
            PhoneNumber = phoneNumber;
            Email = email;

        }

        public Person(string firstName, string lastName, string phoneNumber, string email,string description)
            : this()
        {
            FirstName = firstName;
            LastName = lastName;
            PhoneNumber = phoneNumber;
            Email = email;
            // Goes through the base setter, which keeps at most 3999 characters.
            Description = description;
        }
        #endregion

        public override string ToString()
        {
            return FirstName + " " + LastName;
        }


    }
}

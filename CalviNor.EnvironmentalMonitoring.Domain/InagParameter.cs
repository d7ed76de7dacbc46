using NHibernate.Mapping.Attributes;
using CalviNor.Shared.Domain;

namespace CalviNor.EnvironmentalMonitoring.Domain
{
    /// <summary>
    /// Parameter in Inag DataBase
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class InagParameter
    {
        /// <summary>
        /// Local generated key. InagID is a separate stored number, and this mapping does not make
        /// it unique.
        /// </summary>
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        virtual public long ID { get; set; }

        [Property]
        virtual public long InagID { get; set; }

        [Property]
        virtual public string InagName { get; set; }

        /// <summary>
        /// Parameter can be null
        /// </summary>
        [ManyToOne]
        virtual public Parameter Parameter { get; set; }

        /// <summary>
        /// Returns the name of the parameter (read only)
        /// </summary>
        virtual public string ParameterName
        {
            get
            {
                // An unlinked parameter yields an empty string instead of a null dereference, and
                // ToString shows that empty string.
                if (Parameter != null) return Parameter.Name;
                return string.Empty;
            }
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public InagParameter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InagParameter" /> class.
        /// </summary>
        public InagParameter(long inagId, string inagName)
            : this()
        {
            // Parameter stays null. The mapping allows an InagParameter without a linked
            // Parameter.
            this.InagID = inagId;
            this.InagName = inagName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InagParameter" /> class.
        /// </summary>
        /// <param name="inagId">The inag id.</param>
        /// <param name="inagName">Name of the inag.</param>
        /// <param name="param">The param.</param>
        public InagParameter(long inagId, string inagName, Parameter param)
            : this(inagId, inagName)
        {
            this.Parameter = param;
        }

        /// <summary>
        /// Returns a string with the representation of the parameter name
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ParameterName;
        }

    } //End of class InagParameter
} //End of namespace CalviNor.EnvironmentalMonitoring.Domain

using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A measured or modelled quantity, known by its Name; DisplayName is what the user sees.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class Parameter
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        [Property]
        public virtual string DisplayName { get; set; }

        [Property]
        public virtual string Units { get; set; }

        [Property]
        public virtual bool Visible { get; set; }

        /// <summary>
        /// .NET numeric format used to show values of this parameter, for example "N2".
        /// </summary>
        [Property]
        public virtual string NumericDisplayFormat { get; set; }

        public Parameter()
        {
        }

        public Parameter(string name)
            : this(name, name)
        {
        }

        public Parameter(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }

        public Parameter(string name, string displayName, string units, bool visible, string numericDisplayFormat)
            : this(name, displayName)
        {
            Units = units;
            Visible = visible;
            NumericDisplayFormat = numericDisplayFormat;
        }
    }
}

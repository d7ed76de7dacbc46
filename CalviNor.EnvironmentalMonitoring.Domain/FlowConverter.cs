using NHibernate.Mapping.Attributes;

namespace CalviNor.EnvironmentalMonitoring.Domain
{
    /// <summary>
    /// Class to create flow converters
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class FlowConverter
    {
        /// <summary>
        /// The unique identification field
        /// </summary>
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        virtual public long ID { get; set; }

        /// <summary>
        /// name
        /// </summary>
        [Property]
        virtual public string Name { get; set; }

        /// <summary>
        /// description
        /// </summary>
        [Property]
        virtual public string Description { get; set; }

        /// <summary>
        /// 'a' parameter
        /// </summary>
        [Property]
        virtual public double A { get; set; }
        [Property]
        virtual public double B { get; set; }
        /// <summary>
        /// Minimum of water height
        /// </summary>
        [Property]
        virtual public double Hmin { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public FlowConverter()
        {
            // New converters start with A and B at 1 and Hmin at 0 until edited.
            A=1;
            B=1;
            Hmin = 0;
            // Placeholder texts. ToString returns Name, so an unedited converter shows "<New Flow
            // Converter>".
            Name = "<New Flow Converter>";
            Description = "<Description for this flow converter>";
        }

        /// <summary>
        /// ToString method
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }
    }
}

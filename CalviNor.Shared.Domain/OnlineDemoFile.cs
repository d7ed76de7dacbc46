using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A stored online demo file row; only its key is read in this code.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class OnlineDemoFile
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }
    }
}

using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A remote server known by name; RemoteHostURL ends with a slash.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class ActionServer
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        [Property]
        public virtual string Description { get; set; }

        [Property]
        public virtual string RemoteHostURL { get; set; }
    }
}

// Stand-in for NHibernate.Mapping.Attributes: the mapping attributes that the entities of this project carry.
// Each attribute only holds its values; HbmSerializer reads them and writes the hbm.xml mapping.
using System;

namespace NHibernate.Mapping.Attributes
{
    public enum Laziness { False, Proxy, NoProxy, No = False }

    public enum FetchMode { Join, Select }

    /// <summary>Base of every mapping attribute: the position orders the attributes of one member.</summary>
    public abstract class BaseAttribute : Attribute
    {
        protected BaseAttribute() { }
        protected BaseAttribute(int position) { Position = position; }
        public int Position { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = false)]
    public class ClassAttribute : BaseAttribute
    {
        public ClassAttribute() { }
        public ClassAttribute(int position) : base(position) { }
        public string Name { get; set; }
        public string Table { get; set; }
        public bool DynamicUpdate { get; set; }
        public bool Lazy { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class JoinedSubclassAttribute : BaseAttribute
    {
        public JoinedSubclassAttribute() { }
        public JoinedSubclassAttribute(int position) : base(position) { }
        public string Table { get; set; }
        public Type ExtendsType { get; set; }
        public bool DynamicUpdate { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class IdAttribute : BaseAttribute
    {
        public IdAttribute() { }
        public IdAttribute(int position) : base(position) { }
        public string Name { get; set; }
        public string Column { get; set; }
        public string Type { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class GeneratorAttribute : BaseAttribute
    {
        public GeneratorAttribute() { }
        public GeneratorAttribute(int position) : base(position) { }
        public string Class { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class PropertyAttribute : BaseAttribute
    {
        public PropertyAttribute() { }
        public PropertyAttribute(int position) : base(position) { }
        public string Name { get; set; }
        public string Column { get; set; }
        public string Type { get; set; }
        public int Length { get; set; }
        public bool NotNull { get; set; }
        public bool Unique { get; set; }
        public string Formula { get; set; }
        public string Access { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class ManyToOneAttribute : BaseAttribute
    {
        public ManyToOneAttribute() { }
        public ManyToOneAttribute(int position) : base(position) { }
        public string Name { get; set; }
        public string Column { get; set; }
        public Type ClassType { get; set; }
        public bool NotNull { get; set; }
        public string Cascade { get; set; }
        public FetchMode Fetch { get { return fetch.GetValueOrDefault(); } set { fetch = value; } }
        public Laziness Lazy { get { return lazy.GetValueOrDefault(); } set { lazy = value; } }
        internal FetchMode? fetch;
        internal Laziness? lazy;
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class, AllowMultiple = false)]
    public class KeyAttribute : BaseAttribute
    {
        public KeyAttribute() { }
        public KeyAttribute(int position) : base(position) { }
        public string Column { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class BagAttribute : BaseAttribute
    {
        public BagAttribute() { }
        public BagAttribute(int position) : base(position) { }
        public string Name { get; set; }
        public string Table { get; set; }
        public string Cascade { get; set; }
        public bool Inverse { get; set; }
        public bool Generic { get; set; }
        public string OrderBy { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class OneToManyAttribute : BaseAttribute
    {
        public OneToManyAttribute() { }
        public OneToManyAttribute(int position) : base(position) { }
        public Type ClassType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class ManyToManyAttribute : BaseAttribute
    {
        public ManyToManyAttribute() { }
        public ManyToManyAttribute(int position) : base(position) { }
        public string Column { get; set; }
        public Type ClassType { get; set; }
    }
}

// Stand-in for NHibernate.Mapping.Attributes: HbmSerializer writes the hbm.xml mapping of every class of an
// assembly that carries [Class] or [JoinedSubclass], from the attributes on the class and its members.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace NHibernate.Mapping.Attributes
{
    public class HbmSerializer
    {
        public static readonly HbmSerializer Default = new HbmSerializer();

        const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        /// <summary>Writes the mapping of the mapped classes of the assembly; the stream is positioned at its start.</summary>
        public MemoryStream Serialize(Assembly assembly)
        {
            var stream = new MemoryStream();
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (var writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartElement("hibernate-mapping", "urn:nhibernate-mapping-2.2");
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                // A joined subclass must follow the class it extends: base classes first.
                foreach (var type in types.OrderBy(Depth).ThenBy(t => t.FullName))
                {
                    var cls = type.GetCustomAttribute<ClassAttribute>(false);
                    var sub = type.GetCustomAttribute<JoinedSubclassAttribute>(false);
                    if (cls != null) WriteClass(writer, type, cls);
                    else if (sub != null) WriteJoinedSubclass(writer, type, sub);
                }
                writer.WriteEndElement();
            }
            stream.Position = 0;
            return stream;
        }

        static int Depth(Type t) { int d = 0; for (; t.BaseType != null; t = t.BaseType) d++; return d; }

        static string TypeName(Type t) { return t.FullName + ", " + t.Assembly.GetName().Name; }

        static void Attr(XmlWriter w, string name, object value)
        {
            if (value == null) return;
            if (value is bool) value = ((bool)value) ? "true" : "false";
            w.WriteAttributeString(name, value.ToString());
        }

        void WriteClass(XmlWriter w, Type type, ClassAttribute cls)
        {
            w.WriteStartElement("class");
            Attr(w, "name", TypeName(type));
            Attr(w, "table", cls.Table);
            if (cls.DynamicUpdate) Attr(w, "dynamic-update", true);
            if (!cls.Lazy) Attr(w, "lazy", false);
            WriteMembers(w, type, true);
            w.WriteEndElement();
        }

        void WriteJoinedSubclass(XmlWriter w, Type type, JoinedSubclassAttribute sub)
        {
            w.WriteStartElement("joined-subclass");
            Attr(w, "name", TypeName(type));
            Attr(w, "extends", TypeName(sub.ExtendsType ?? type.BaseType));
            Attr(w, "table", sub.Table);
            if (sub.DynamicUpdate) Attr(w, "dynamic-update", true);
            // A subclass of a class mapped not lazy is not lazy either (no proxy of the base hides its type).
            var root = type.BaseType;
            while (root != null && !root.IsDefined(typeof(ClassAttribute), false)) root = root.BaseType;
            if (root != null && !root.GetCustomAttribute<ClassAttribute>(false).Lazy) Attr(w, "lazy", false);
            var key = type.GetCustomAttribute<KeyAttribute>(false);
            w.WriteStartElement("key");
            Attr(w, "column", key != null && key.Column != null ? key.Column : "ID");
            w.WriteEndElement();
            WriteMembers(w, type, false);
            w.WriteEndElement();
        }

        /// <summary>The members of the class and of its base classes that are not mapped themselves.</summary>
        static MemberInfo[] MembersOf(Type type)
        {
            var list = type.GetMembers(MemberFlags).ToList();
            for (var b = type.BaseType; b != null && b != typeof(object); b = b.BaseType)
            {
                if (b.IsDefined(typeof(ClassAttribute), false) || b.IsDefined(typeof(JoinedSubclassAttribute), false)) break;
                list.AddRange(b.GetMembers(MemberFlags));
            }
            return list.Where(m => m is PropertyInfo || m is FieldInfo).ToArray();
        }

        static Type MemberType(MemberInfo m) { return m is PropertyInfo ? ((PropertyInfo)m).PropertyType : ((FieldInfo)m).FieldType; }

        void WriteMembers(XmlWriter w, Type type, bool withId)
        {
            // Position is never read. Elements are written grouped by kind: the id, then
            // properties, then many-to-one, then bags.
            var members = MembersOf(type);
            if (withId)
                foreach (var m in members)
                {
                    var id = m.GetCustomAttribute<IdAttribute>();
                    if (id == null) continue;
                    w.WriteStartElement("id");
                    Attr(w, "name", id.Name ?? m.Name);
                    Attr(w, "column", id.Column);
                    Attr(w, "type", id.Type);
                    var gen = m.GetCustomAttribute<GeneratorAttribute>();
                    w.WriteStartElement("generator");
                    Attr(w, "class", gen != null && gen.Class != null ? gen.Class : "native");
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
            foreach (var m in members)
            {
                var p = m.GetCustomAttribute<PropertyAttribute>();
                if (p == null) continue;
                w.WriteStartElement("property");
                Attr(w, "name", p.Name ?? m.Name);
                Attr(w, "column", p.Column);
                Attr(w, "type", p.Type);
                if (p.Length > 0) Attr(w, "length", p.Length);
                if (p.NotNull) Attr(w, "not-null", true);
                if (p.Unique) Attr(w, "unique", true);
                Attr(w, "formula", p.Formula);
                Attr(w, "access", p.Access);
                w.WriteEndElement();
            }
            foreach (var m in members)
            {
                var mo = m.GetCustomAttribute<ManyToOneAttribute>();
                if (mo == null) continue;
                w.WriteStartElement("many-to-one");
                Attr(w, "name", mo.Name ?? m.Name);
                Attr(w, "class", TypeName(mo.ClassType ?? MemberType(m)));
                Attr(w, "column", mo.Column);
                if (mo.NotNull) Attr(w, "not-null", true);
                Attr(w, "cascade", mo.Cascade);
                if (mo.fetch.HasValue) Attr(w, "fetch", mo.fetch == FetchMode.Join ? "join" : "select");
                if (mo.lazy.HasValue) Attr(w, "lazy", mo.lazy == Laziness.Proxy ? "proxy" : mo.lazy == Laziness.NoProxy ? "no-proxy" : "false");
                w.WriteEndElement();
            }
            foreach (var m in members)
            {
                var bag = m.GetCustomAttribute<BagAttribute>();
                if (bag == null) continue;
                var key = m.GetCustomAttribute<KeyAttribute>();
                var otm = m.GetCustomAttribute<OneToManyAttribute>();
                var mtm = m.GetCustomAttribute<ManyToManyAttribute>();
                var element = ElementType(MemberType(m));
                w.WriteStartElement("bag");
                Attr(w, "name", bag.Name ?? m.Name);
                Attr(w, "table", bag.Table);
                Attr(w, "cascade", bag.Cascade);
                if (bag.Inverse) Attr(w, "inverse", true);
                Attr(w, "order-by", bag.OrderBy);
                w.WriteStartElement("key");
                Attr(w, "column", key != null ? key.Column : null);
                w.WriteEndElement();
                if (mtm != null)
                {
                    w.WriteStartElement("many-to-many");
                    Attr(w, "class", TypeName(mtm.ClassType ?? element));
                    Attr(w, "column", mtm.Column);
                }
                else
                {
                    w.WriteStartElement("one-to-many");
                    Attr(w, "class", TypeName(otm != null && otm.ClassType != null ? otm.ClassType : element));
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        static Type ElementType(Type collection)
        {
            if (collection.IsGenericType) return collection.GetGenericArguments()[0];
            var list = collection.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>));
            return list != null ? list.GetGenericArguments()[0] : typeof(object);
        }
    }
}

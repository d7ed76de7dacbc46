using System.Linq;

namespace CalviNor.Utils.DAL
{
    /// <summary>
    /// Copies between two entities of different sessions (databases).
    /// </summary>
    public static class MappedObjectExtensions
    {
        /// <summary>
        /// Copies into target the values of the source properties that are mapped as columns
        /// (NHibernate [Property]); the Id, references and collections are left as they are.
        /// </summary>
        public static void CopyMappedObjectProperties<T1, T2>(this T1 target, T2 source)
        {
            foreach (var p in typeof(T1).GetProperties())
            {
                var sp = typeof(T2).GetProperty(p.Name);
                if (sp != null && p.CanWrite && p.GetCustomAttributes(true).Any(a => a.GetType().FullName == "NHibernate.Mapping.Attributes.PropertyAttribute"))
                    p.SetValue(target, sp.GetValue(source, null), null);
            }
        }
    }
}

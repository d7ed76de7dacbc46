using System;
using NHibernate.Proxy;
using Newtonsoft.Json;

namespace CalviNor.Server
{
    /// <summary>
    /// Writes an NHibernate proxy (a lazily loaded entity) as the entity it stands for, loading it.
    /// </summary>
    public class ProxyConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(INHibernateProxy).IsAssignableFrom(objectType);
        }

        public override bool CanRead
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, ((INHibernateProxy)value).HibernateLazyInitializer.GetImplementation());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}

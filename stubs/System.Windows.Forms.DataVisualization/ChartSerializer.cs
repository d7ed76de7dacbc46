// Stand-in for the chart serializer of System.Windows.Forms.DataVisualization.Charting: saves a chart's areas
// (with their axes), series (with their points) and legends as XML, one element per object and one attribute per
// settable property that holds more than its default (an axis bound left automatic is not written), and loads such a file back into the chart in place of what it held.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Save walks each collection by reflection over TypeDescriptor properties: it nests a child
    /// element for each chart element, recurses into lists and writes the rest as invariant-culture
    /// attributes. Load mirrors this, clearing each collection and rebuilding its items with their
    /// parameterless constructors.
    /// </summary>
    public class ChartSerializer
    {
        private readonly Chart chart;

        internal ChartSerializer(Chart chart)
        {
            this.chart = chart;
            Content = SerializationContents.Default;
            SerializableContent = "";
        }

        /// <summary>
        /// Content, Format and SerializableContent are kept but never read in this stub, so unlike
        /// the library they do not limit what is saved or loaded.
        /// </summary>
        public SerializationContents Content { get; set; }
        public SerializationFormat Format { get; set; }
        public string SerializableContent { get; set; }

        public void Save(string fileName)
        {
            var root = new XElement("Chart");
            Write(root, "ChartAreas", chart.ChartAreas);
            Write(root, "Series", chart.Series);
            Write(root, "Legends", chart.Legends);
            root.Save(fileName);
        }

        public void Load(string fileName)
        {
            XElement root = XElement.Load(fileName);
            Read(root.Element("ChartAreas"), chart.ChartAreas);
            Read(root.Element("Series"), chart.Series);
            Read(root.Element("Legends"), chart.Legends);
        }

        private static void Write(XElement parent, string name, IEnumerable items)
        {
            var element = new XElement(name);
            foreach (object item in items) element.Add(Write(new XElement(item.GetType().Name), item));
            parent.Add(element);
        }

        private static XElement Write(XElement element, object item)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(item))
            {
                object value = property.GetValue(item);
                if (value is ChartElement) element.Add(Write(new XElement(property.Name), value));
                else if (value is IList && !(value is Array)) Write(element, property.Name, (IList)value);
                else if (!property.IsReadOnly && property.ShouldSerializeValue(item)) element.SetAttributeValue(property.Name, ToText(value));
            }
            return element;
        }

        private static void Read(XElement element, IList items)
        {
            items.Clear();
            if (element == null) return;
            Type itemType = items.GetType().GetProperty("Item", new[] { typeof(int) }).PropertyType;
            foreach (XElement child in element.Elements())
            {
                object item = Activator.CreateInstance(itemType);
                items.Add(Read(child, item));
            }
        }

        private static object Read(XElement element, object item)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(item))
            {
                object value = property.GetValue(item);
                if (value is ChartElement) Read(element.Element(property.Name) ?? new XElement(property.Name), value);
                else if (value is IList && !(value is Array)) Read(element.Element(property.Name), (IList)value);
                else if (!property.IsReadOnly && element.Attribute(property.Name) != null) property.SetValue(item, FromText(element.Attribute(property.Name).Value, property.PropertyType));
            }
            return item;
        }

        private static string ToText(object value)
        {
            if (value is double[]) return string.Join(" ", ((double[])value).Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            return value == null ? "" : TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
        }

        private static object FromText(string text, Type type)
        {
            if (type == typeof(double[])) return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }
    }
}

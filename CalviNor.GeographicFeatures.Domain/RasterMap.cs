/*
 * Persistent record of one raster file path, owned by a RasterMapCollection.
 */
using NHibernate.Mapping.Attributes;

namespace CalviNor.GeographicFeatures.Domain
{
    [Class(DynamicUpdate = true)]
    public class RasterMap
    {
        [Generator(1, Class = "native"), Id(Name = "ID")]
        public virtual long ID { get; set; }

        [Property()]
        public virtual string Path { get; set; }

        /// <summary>
        /// NotNull, so a map must be linked to a collection before it is saved; AddRasterMap sets
        /// this link.
        /// </summary>
        [ManyToOne(Name = "RasterMapCollection", Column = "RASTERMAPCOLLECTION_ID", NotNull = true)]
        public virtual RasterMapCollection RasterMapCollection { get; set; }

        public RasterMap()
        {

        }

        public RasterMap(string path) : this()
        {
            Path = path;
        }

    }
}

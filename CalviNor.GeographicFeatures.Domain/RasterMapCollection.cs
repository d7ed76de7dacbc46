/*
 * Named, persistent group of raster maps with a visibility range, mapped one-to-many to RasterMap.
 */
using NHibernate.Mapping.Attributes;
using System.Collections.Generic;

namespace CalviNor.GeographicFeatures.Domain
{

    [Class(DynamicUpdate = true)]
    public class RasterMapCollection
    {
        [Generator(1, Class = "native"), Id(Name = "ID")]
        public virtual long ID { get; set; }


        [Property()]
        public virtual string CollectionName { get; set; }

        [Property()]
        public virtual double MinVisibility { get; set; }

        [Property()]
        public virtual double MaxVisibility { get; set; }

        /// <summary>
        /// Inverse means the RasterMap side writes the foreign key. All-delete-orphan deletes a map
        /// once it is removed from this list.
        /// </summary>
        [Bag(Name = "RasterMaps", Inverse = true, Cascade = "all-delete-orphan")]
        [Key(1, Column = "RASTERMAPCOLLECTION_ID")]
        [OneToMany(2, ClassType = typeof(RasterMap))]
        public virtual IList<RasterMap> RasterMaps { get; set; }

        public RasterMapCollection()
        {
            RasterMaps = new List<RasterMap>();
            MinVisibility = 0;
            // The default range, 0 to double.MaxValue, has no upper bound.
            MaxVisibility = double.MaxValue;
        }

        public RasterMapCollection(string name) : this()
        {
            CollectionName = name;
        }

        public virtual void AddRasterMap(RasterMap rm)
        {
            RasterMaps.Add(rm);
            // Setting the back-reference is what persists the link, since the bag is inverse.
            rm.RasterMapCollection = this;
        }

    }
}

using System;
using NHibernate.Mapping.Attributes;

namespace CalviNor.HydraulicStructures.Domain
{
    /// <summary>
    /// A stretch of a channel with one cross section: a water container whose volume is the section
    /// area at the water depth times the length. Its level is the water depth.
    /// </summary>
    [Serializable]
    [JoinedSubclass(ExtendsType = typeof(WaterContainer), DynamicUpdate = true)]
    [Key(Column = "ID")]
    public class ChannelReach : WaterContainer
    {
        [ManyToOne(Column = "CHANNEL_ID", ClassType = typeof(Channel), Fetch = FetchMode.Select)]
        public virtual Channel Channel { get; set; }

        [ManyToOne(Column = "CROSSSECTION_ID", ClassType = typeof(CrossSection), Cascade = "all", Lazy = Laziness.False)]
        public virtual CrossSection CrossSection { get; set; }

        [Property]
        public virtual double Length { get; set; }

        [Property]
        public virtual double InitialWaterDepth { get; set; }

        [Property]
        public virtual double MaximumFlow { get; set; }

        public ChannelReach()
        {
            CrossSection = new CrossSection();
        }

        /// <summary>
        /// Wetted area of the section at the depth: Geometry1 is the height (diameter of a circular
        /// section), Geometry2 the (bottom) width and Geometry3 the top width of a trapezoid.
        /// </summary>
        protected virtual double SectionArea(double depth)
        {
            var cs = CrossSection;
            switch (cs.CrossSectionType)
            {
                case CrossSection.CrossSectionTypes.Trapezoidal:
                    return (cs.Geometry2 + (cs.Geometry3 - cs.Geometry2) / 2 / cs.Geometry1 * depth) * depth;
                case CrossSection.CrossSectionTypes.Circular:
                    double r = cs.Geometry1 / 2, d = Math.Min(Math.Max(depth, 0), cs.Geometry1);
                    return r * r * Math.Acos((r - d) / r) - (r - d) * Math.Sqrt(2 * r * d - d * d);
                default:
                    return cs.Geometry2 * depth;
            }
        }

        /// <summary>
        /// Width of the water surface at the depth.
        /// </summary>
        protected virtual double SurfaceWidth(double depth)
        {
            var cs = CrossSection;
            switch (cs.CrossSectionType)
            {
                case CrossSection.CrossSectionTypes.Trapezoidal:
                    return cs.Geometry2 + (cs.Geometry3 - cs.Geometry2) / cs.Geometry1 * depth;
                case CrossSection.CrossSectionTypes.Circular:
                    double r = cs.Geometry1 / 2, d = Math.Min(Math.Max(depth, 0), cs.Geometry1);
                    return 2 * Math.Sqrt(2 * r * d - d * d);
                default:
                    return cs.Geometry2;
            }
        }

        public override double GetVolumeFromLevel(double level)
        {
            return SectionArea(level) * Length;
        }

        /// <summary>
        /// The depth whose volume is the given one (bisection over 0 .. Geometry1); a volume above the
        /// full section gives Geometry1.
        /// </summary>
        public override double GetDepthFromVolume(double volume)
        {
            double low = 0, high = CrossSection.Geometry1;
            if (volume >= GetVolumeFromLevel(high)) return high;
            for (int i = 0; i < 60; i++)
            {
                double mid = (low + high) / 2;
                if (GetVolumeFromLevel(mid) < volume) low = mid; else high = mid;
            }
            return (low + high) / 2;
        }

        public override double GetLevelFromVolume(double volume)
        {
            return GetDepthFromVolume(volume);
        }

        public override double GetSurfaceAreaFromVolume(double volume)
        {
            return SurfaceWidth(GetDepthFromVolume(volume)) * Length;
        }
    }

    /// <summary>
    /// Shape of a channel reach: Geometry1 is the height (the diameter for circular sections),
    /// Geometry2 the width (bottom width of a trapezoid), Geometry3 the top width of a trapezoid.
    /// </summary>
    [Serializable]
    [Class(DynamicUpdate = true)]
    public class CrossSection
    {
        /// <summary>
        /// Round is another name of Circular.
        /// </summary>
        public enum CrossSectionTypes { Rectangular, Trapezoidal, Circular, Irregular, Generic, CircularPipe, RectangularPipe, CompoundTrapezoidal, CompoundRectangular, Round = Circular }

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual CrossSectionTypes CrossSectionType { get; set; }

        [Property]
        public virtual double Geometry1 { get; set; }

        [Property]
        public virtual double Geometry2 { get; set; }

        [Property]
        public virtual double Geometry3 { get; set; }

        public virtual ChannelReach ChannelReach { get; set; }
    }
}

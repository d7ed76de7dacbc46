using CalviNor.Shared.Domain;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A GIS Feature for up/downstream cross sections 
    /// </summary>
    [System.Serializable]
    public class StrahlerOrderCrossSection
    {
        /// <summary>
        /// This is the order of the upstream node. Strahler orders start at 1, but no range is
        /// enforced here.
        /// </summary>
        private int strahlerOrder;
        /// <summary>
        /// The order of the upstream node.
        /// </summary>
        public int StrahlerOrder
        {
            get { return this.strahlerOrder; }
            set { this.strahlerOrder = value; }
        }

        /// <summary>
        /// The section is held by reference, so several entries can share one CrossSection.
        /// </summary>
        private CrossSection crossSection;
        /// <summary>
        /// The Cross Section
        /// </summary>
        public CrossSection CrossSection
        {
            get { return this.crossSection; }
            set { this.crossSection = value; }
        }

        /// <summary>
        /// The parameterless constructor leaves the order at 0 and the section null.
        /// </summary>
        public StrahlerOrderCrossSection()
        {
        }

        /// <summary>
        /// Gets a new Strahler Order Cross section
        /// </summary>
        public StrahlerOrderCrossSection(int order, CrossSection section)
        {
            this.StrahlerOrder = order;
            this.CrossSection = section;
        }
    }
}

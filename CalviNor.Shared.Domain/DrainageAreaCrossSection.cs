namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// The cross section used for nodes draining the given area.
    /// </summary>
    public class DrainageAreaCrossSection
    {
        public double DrainageArea { get; set; }
        public CrossSection CrossSection { get; set; }

        public DrainageAreaCrossSection()
        {
        }

        public DrainageAreaCrossSection(double drainageArea, CrossSection crossSection)
        {
            DrainageArea = drainageArea;
            CrossSection = crossSection;
        }
    }
}

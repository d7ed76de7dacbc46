using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.UI
{
    /// <summary>
    /// Collapsing panel that shows and edits a cross section in a property grid; the section type is
    /// read-only unless AllowSectionTypeChange is set.
    /// </summary>
    public class UCCrossSection : UCCollapsingPanel
    {
        private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private CrossSection crossSection;

        public UCCrossSection()
        {
            kryptonHeaderGroup1.ValuesPrimary.Heading = "Cross Section";
            kryptonHeaderGroup1.Panel.Controls.Add(propertyGrid);
            propertyGrid.PropertyValueChanged += (s, e) =>
            {
                if (!AllowSectionTypeChange && e.ChangedItem.PropertyDescriptor.Name == "SectionType")
                    crossSection.SectionType = (CrossSection.CrossSectionTypes)e.OldValue;
                propertyGrid.Refresh();
            };
        }

        public bool AllowSectionTypeChange { get; set; }

        public CrossSection CrossSection
        {
            get { return crossSection; }
            set { crossSection = value; propertyGrid.SelectedObject = value; }
        }
    }
}

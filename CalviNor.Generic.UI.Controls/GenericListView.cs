/*
 * Lays out the shared list dialog inside GenericForm's panel1: a split container with the list
 * group on the left and an options group on the right. Derived dialogs fill the list group and
 * wire the buttons, since nothing here handles a click.
 */
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace CalviNor.Generic.UI.Controls
{
    /// <summary>
    /// Base of the list dialogs: the list (kryptonHeaderGroup1) on the left and the options
    /// (kryptonHeaderGroup2: Add, Edit, Remove) on the right, closed with the Close button.
    /// </summary>
    public class GenericListView : GenericForm
    {
        protected KryptonSplitContainer kryptonSplitContainer1;
        protected KryptonHeaderGroup kryptonHeaderGroup1;
        protected KryptonHeaderGroup kryptonHeaderGroup2;
        protected KryptonButton btnAdd;
        protected KryptonButton btnEdit;
        protected KryptonButton btnRemove;

        public GenericListView()
        {
            // The options side stays fixed when the form is resized and is never narrower than
            // 110; the list side takes up the rest.
            kryptonSplitContainer1 = new KryptonSplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel2, Panel2MinSize = 110 };
            kryptonHeaderGroup1 = new KryptonHeaderGroup { Dock = DockStyle.Fill, HeaderVisibleSecondary = false };
            kryptonHeaderGroup2 = new KryptonHeaderGroup { Dock = DockStyle.Fill, HeaderVisibleSecondary = false };
            kryptonHeaderGroup1.ValuesPrimary.Heading = "List";
            kryptonHeaderGroup2.ValuesPrimary.Heading = "Options";
            btnAdd = new KryptonButton { Dock = DockStyle.Top, Text = "Add..." };
            // Edit and Remove start disabled and nothing in this class enables them; derived
            // dialogs must do so, for example when an item is selected.
            btnEdit = new KryptonButton { Dock = DockStyle.Top, Text = "Edit", Enabled = false };
            btnRemove = new KryptonButton { Dock = DockStyle.Top, Text = "Remove", Enabled = false };
            // Top-docked controls stack from the last added upward, so adding Remove, Edit, Add in
            // that order shows Add at the top and Remove at the bottom.
            kryptonHeaderGroup2.Panel.Controls.AddRange(new Control[] { btnRemove, btnEdit, btnAdd });
            kryptonSplitContainer1.Panel1.Controls.Add(kryptonHeaderGroup1);
            kryptonSplitContainer1.Panel2.Controls.Add(kryptonHeaderGroup2);
            panel1.Controls.Add(kryptonSplitContainer1);
            // The OK and Cancel buttons are hidden, and the Close button acts as OK.
            ShowBtnOkCancel = false;
            ShowBtnCloseAsOkBtn = true;
        }
    }
}

using System;
using System.Windows.Forms;

namespace CalviNor.Generic.UI.Controls
{
    /// <summary>
    /// Base of the add/edit dialogs of one domain object: OK commits what the dialog saved in its
    /// scope before closing; Cancel closes without committing.
    /// </summary>
    public class GenericDetailForm : GenericForm
    {
        /// <summary>The object the dialog edits.</summary>
        public object DomainObject { get; set; }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            scope.CommitWithoutClose();
            base.btnOK_Click(sender, e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Closed without OK, the stored object is read back, so the scope's commit keeps nothing of what was edited in place.
            if (DialogResult != DialogResult.OK && DomainObject != null && scope.Contains(DomainObject))
                scope.Refresh(DomainObject);
            base.OnFormClosed(e);
        }
    }
}

using System;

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
    }
}

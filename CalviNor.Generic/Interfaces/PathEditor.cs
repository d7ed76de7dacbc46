/*
 * Lets a property grid edit a path string through a modal file dialog. The property's OfdParams
 * attribute, when present, supplies the dialog's filter and title.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

namespace CalviNor.Generic.Interfaces
{
    /// <summary>
    /// Property grid editor of a file path property: a button that opens a file dialog, with the filter and
    /// title given by the property's <see cref="OfdParamsAttribute"/>.
    /// </summary>
    public class PathEditor : UITypeEditor
    {
        [AttributeUsage(AttributeTargets.Property)]
        public class OfdParamsAttribute : Attribute
        {
            public OfdParamsAttribute(string filter, string title)
            {
                Filter = filter;
                Title = title;
            }

            public string Filter { get; private set; }
            public string Title { get; private set; }
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style makes the grid show a button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (var dialog = new OpenFileDialog())
            {
                // Without a context or property descriptor no attribute is read, and the dialog
                // opens with its defaults.
                var parameters = context == null || context.PropertyDescriptor == null ? null
                    : context.PropertyDescriptor.Attributes.OfType<OfdParamsAttribute>().FirstOrDefault();
                if (parameters != null)
                {
                    dialog.Filter = parameters.Filter;
                    dialog.Title = parameters.Title;
                }
                // The dialog starts on the current path when the value is a string; any other
                // value leaves the file name empty.
                dialog.FileName = value as string;
                // Cancelling returns the original value unchanged, so the property is not touched;
                // OK returns the chosen path.
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : value;
            }
        }
    }
}

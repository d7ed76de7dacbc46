using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace CalviNor.Models.MohidRiver.NumericalModel
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class Resource1
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("CalviNor.Models.MohidRiver.NumericalModel.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Discharges
        {
            get
            {
                return ResourceManager.GetString("Discharges", resourceCulture);
            }
        }

        internal static string DrainageNetwork
        {
            get
            {
                return ResourceManager.GetString("DrainageNetwork", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap MOHIDRiver24
        {
            get
            {
                object @object = Resource1.ResourceManager.GetObject("MOHIDRiver24", Resource1.resourceCulture);
                return (System.Drawing.Bitmap)@object;
            }
        }

        internal Resource1()
        {
        }
    }
}

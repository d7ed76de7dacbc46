// Stand-in for Ninject: StandardKernel.Load finds the assembly files matching the patterns in the application
// folder and runs every NinjectModule they hold; [Inject] marks a member for injection.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Ninject
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public class InjectAttribute : Attribute
    {
    }

    public class StandardKernel
    {
        public void Load(params string[] filePatterns)
        {
            foreach (var file in filePatterns.SelectMany(p => Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, p)))
                foreach (var type in Assembly.LoadFrom(file).GetTypes().Where(t => typeof(Modules.NinjectModule).IsAssignableFrom(t) && !t.IsAbstract))
                    ((Modules.NinjectModule)Activator.CreateInstance(type)).Load();
        }
    }
}

namespace Ninject.Modules
{
    /// <summary>A set of bindings a kernel loads.</summary>
    public abstract class NinjectModule
    {
        public abstract void Load();
    }
}

namespace Ninject.Syntax { internal static class Namespace { } }

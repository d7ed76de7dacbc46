using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Cecil;

namespace GURU2.Tests
{
    /// <summary>
    /// Mono has no WPF, and the viewer's data classes hold WPF-typed fields (a series' parent window).
    /// This lets those types load from the framework's reference assemblies, copied beside the tests
    /// into wpf/ and unmarked as reference assemblies in memory; no WPF member is run. Mono's own
    /// partial WindowsBase is kept for the viewer, and the WPF assemblies get the full one under
    /// another name.
    /// </summary>
    static class WpfMetadata
    {
        const string Prefix = "Wpf.";
        /// <summary>Each assembly is made once, also when tests running side by side ask for it together.</summary>
        static readonly Dictionary<string, Assembly> made = new Dictionary<string, Assembly>();

        /// <summary>Runs when the test assembly loads, before any test touches the viewer's types.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Enable()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string name = new AssemblyName(e.Name).Name;
                if (name.StartsWith(Prefix)) name = name.Substring(Prefix.Length);
                string file = Path.Combine(Path.GetDirectoryName(new Uri(typeof(WpfMetadata).Assembly.CodeBase).LocalPath), "wpf", name + ".dll");
                if (!File.Exists(file)) return null;
                lock (made)
                {
                    if (!made.ContainsKey(name)) made[name] = Make(name, file);
                    return made[name];
                }
            };
        }

        static Assembly Make(string name, string file)
        {
            var asm = AssemblyDefinition.ReadAssembly(file);
            asm.CustomAttributes.Remove(asm.CustomAttributes.First(a => a.AttributeType.Name == "ReferenceAssemblyAttribute"));
            if (name == "WindowsBase" || name == "System.Xaml") asm.Name.Name = Prefix + name;
            foreach (var r in asm.MainModule.AssemblyReferences.Where(r => r.Name == "WindowsBase" || r.Name == "System.Xaml")) r.Name = Prefix + r.Name;
            var ms = new MemoryStream();
            asm.Write(ms);
            return Assembly.Load(ms.ToArray());
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's marker for a module initializer, which .NET Framework does not declare.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

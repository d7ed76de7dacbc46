/*
 * Lazily built singleton that uses MEF to discover IServerPlugin exports in assemblies beside the
 * executing assembly, then starts each one once during construction. Later calls find plugins by
 * Name to start, stop or report details, and GetStatusDescription gathers every plugin's details.
 * The Plugins sequence filled by composition is the only shared state. If composition fails, it is
 * replaced with an empty sequence so the other members still work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using Common.Logging;

namespace CalviNor.Server
{

    public class PluginManager
    {
        private static PluginManager _instance;

        private static readonly object lockInstance = new object();
        
        private PluginManager()
        {
            
            var logger = LogManager.GetLogger(typeof(PluginManager));
            try
            {
                var catalog = new AggregateCatalog();
                // Scans the executing assembly's folder, not the process working directory, and
                // only file names matching *Plugin*.
                catalog.Catalogs.Add(new DirectoryCatalog(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "*Plugin*"));

                //Create the CompositionContainer with the parts in the catalog
                var container = new CompositionContainer(catalog);

                //Fill the imports of this object
                container.ComposeParts(this);
            }
            catch (Exception exception)
            {
                // Type-load failures keep their causes in LoaderExceptions, so each is logged
                // separately before the outer exception.
                if (exception is ReflectionTypeLoadException)
                {
                    var typeLoadException = (ReflectionTypeLoadException)exception;
                    var loaderExceptions = typeLoadException.LoaderExceptions;
                    foreach (var loaderException in loaderExceptions)
                    {
                        logger.Error("LoaderException", loaderException);
                    }
                }
                logger.Error("Error loading plugins", exception);
                // Keeps any plugins already assigned; otherwise an empty sequence prevents a null
                // reference in the start loop below and in every lookup.
                Plugins = Plugins ?? Enumerable.Empty<IServerPlugin>();
            }
            foreach (IServerPlugin plugin in Plugins)
            {
                // Start's boolean only chooses the log message; a plugin that fails to start stays
                // in the list and can be started later through StartPlugin.
                if (plugin.Start())
                {
                    logger.InfoFormat("Plugin {0} - {1} loaded correctly.", plugin.Name, plugin.GetVersion());
                }
                else
                {
                    logger.ErrorFormat("Plugin {0} - {1} not loaded.", plugin.Name, plugin.GetVersion());
                }
            }
        }

        public static PluginManager Instance
        {
            get
            {
                // The lock ensures concurrent first calls build only one manager, so plugins are
                // discovered and started once.
                lock (lockInstance)
                {
                    if (_instance == null)
                        _instance = new PluginManager();
                }
                return _instance;
            }
        }

        public int PluginCount
        {
            get { return Plugins.Count();  }
        }

        public bool StopPlugin(string pluginName)
        {
            // SingleOrDefault gives null for an unknown name, so the method returns false, but it
            // throws if two plugins share a name.
            var plugin = Plugins.SingleOrDefault(p => p.Name == pluginName);
            if (plugin != null)
            {
                return plugin.Stop();
            }
            return false;
        }

        public bool StartPlugin(string pluginName)
        {
            var plugin = Plugins.SingleOrDefault(p => p.Name == pluginName);
            if (plugin != null)
            {
                return plugin.Start();
            }
            return false;
        }

        public PluginDetails GetPluginDetails(string pluginName)
        {
            var plugin = Plugins.SingleOrDefault(p => p.Name == pluginName);
            if (plugin != null)
            {
                return plugin.GetPluginDetails();
            }
            return null;
        }


        [ImportMany((typeof(IServerPlugin)))]
        protected IEnumerable<IServerPlugin> Plugins; //Don't use IList<T> as the collection otherwise recomposition will fail

        internal PluginDetails[] GetStatusDescription()
        {
            IList<PluginDetails> list = new List<PluginDetails>();
            foreach (IServerPlugin plugin in Plugins)
            {
                list.Add(plugin.GetPluginDetails());
            }
            return list.ToArray();
        }

        public void StopAllPlugins()
        {
            foreach (IServerPlugin plugin in Plugins)
            {
                plugin.Stop();
            }
        }
    }
}

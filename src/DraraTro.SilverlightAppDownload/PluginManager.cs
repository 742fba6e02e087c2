/*
 * Downloads one plugin assembly, then loads it and creates an instance of each type that
 * implements IPlugin. DownloadAndLoadAllPlugins remembers the assembly and starts a Downloader.
 * Its completion handler loads the types and raises PluginsLoaded. Failures surface as
 * PluginsDownloadFailed or PluginError.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using DraraTro.SilverlightAppDownload.Common;

namespace DraraTro.SilverlightAppDownload
{
    public class PluginManager
    {
        List<IPlugin> _plugins = new List<IPlugin>();
        /// <summary>
        /// Holds the requested assembly from the start of the download until its completion handler
        /// runs. A second request made before then replaces it.
        /// </summary>
        PluginAssembly _assemblyToLoad;

        public event EventHandler PluginsLoaded;
        public event EventHandler PluginsDownloadFailed;
        public event EventHandler<PluginErrorEventArgs> PluginError;

        public void DownloadAndLoadAllPlugins(PluginAssembly assemblyToLoad)
        {
            _assemblyToLoad = assemblyToLoad;
            // Drops results from any earlier request. LoadedPlugins hands out this same list, so
            // callers see it emptied too.
            _plugins.Clear();

            Downloader downloader = new Downloader();
            downloader.Completed += OnDownloadComplete;
            downloader.DownloadFailed += OnDownloadFailed;
            downloader.Open("GET", assemblyToLoad.Url);
            downloader.Send();
        }

        void OnDownloadComplete(object sender, EventArgs e)
        {
            LoadAssemblyPlugins(_assemblyToLoad);
            if (PluginsLoaded != null)
                PluginsLoaded(this, new EventArgs());
        }

        void OnDownloadFailed(object sender, EventArgs e)
        {
            if (PluginsDownloadFailed != null)
                PluginsDownloadFailed(this, new EventArgs());
        }

        public IList<IPlugin> LoadedPlugins
        {
            get
            {
                return _plugins;
            }
        }

        protected void LoadAssemblyPlugins(PluginAssembly assembly)
        {
            try
            {
                Assembly loadedAssembly = Assembly.Load(assembly.AssemblyName);

                var types = loadedAssembly.GetTypes();
                foreach (var curType in types)
                {
                    // Matching goes by the interface's full name, compared case-sensitively.
                    // Activator.CreateInstance then needs a parameterless constructor on each
                    // matched type.
                    if (curType.GetInterface(typeof(IPlugin).FullName, false) != null)
                    {
                        IPlugin curPlugin = (IPlugin)Activator.CreateInstance(curType);
                        _plugins.Add(curPlugin);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                if (PluginError != null)
                    PluginError(this, new PluginErrorEventArgs(ex));

                // Rethrowing ends OnDownloadComplete before PluginsLoaded is raised. Plugins
                // created before the failure stay in the list.
                throw;
            }
        }
    }
}

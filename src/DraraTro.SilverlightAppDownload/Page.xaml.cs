/*
 * Lets the user load plugins on demand. Page_Loaded builds a PluginManager and subscribes to its
 * three events. The button click asks the manager to fetch one named assembly. The event handlers
 * then either report progress in statusText or place each loaded plugin's root element inside
 * pluginContainer. Every step overwrites statusText, so it shows only the latest message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using DraraTro.SilverlightAppDownload.Common.Controls;

namespace DraraTro.SilverlightAppDownload
{
    public partial class Page : Canvas
    {
        PluginManager _pluginManager;

        public void Page_Loaded(Object o, EventArgs e)
        {
            // Required to initialize variables
            InitializeComponent();

            // The click handler is attached here, just before _pluginManager is created, so no
            // click can be handled while the manager is still missing.
            loadPlugins.Click += loadPlugins_Click;

            _pluginManager = new PluginManager();
            _pluginManager.PluginsLoaded += OnPluginsLoaded;
            _pluginManager.PluginsDownloadFailed += OnPluginsDownloadFailed;
            _pluginManager.PluginError += OnPluginError;
        }

        void loadPlugins_Click(object sender, EventArgs e)
        {
            try
            {
                statusText.Text = "About to load plugins.";

                // The assembly name and its relative file URL are fixed here. Whether the plugins
                // loaded is reported later through the manager's events, not by this call.
                _pluginManager.DownloadAndLoadAllPlugins(new DraraTro.SilverlightAppDownload.Common.PluginAssembly("DraraTro.SilverlightAppDownload.LibOne, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", new Uri("DraraTro.SilverlightAppDownload.LibOne.dll", UriKind.Relative)));

                statusText.Text = "Call to load plugins completed.";
            }
            catch (Exception ex)
            {
                statusText.Text = ex.ToString();
            }
        }

        void OnPluginError(object sender, PluginErrorEventArgs e)
        {
            statusText.Text = e.Exception.ToString();
        }

        void OnPluginsDownloadFailed(object sender, EventArgs e)
        {
            statusText.Text = "Download Failed";
        }

        void OnPluginsLoaded(object sender, EventArgs e)
        {
            statusText.Text = "OnPluginsLoaded called";

            try
            {
                foreach (DraraTro.SilverlightAppDownload.Common.IPlugin curPlugin in _pluginManager.LoadedPlugins)
                {
                    FrameworkElement element = curPlugin.RootElement;

                    // Every plugin is pinned to the container's top-left corner and sized to fill
                    // it, so with several plugins the later ones cover the earlier ones.
                    element.SetValue(Canvas.LeftProperty, 0.0);
                    element.SetValue(Canvas.TopProperty, 0.0);
                    element.Width = pluginContainer.Width;
                    element.Height = pluginContainer.Height;
                    element.Visibility = Visibility.Visible;

                    pluginContainer.Children.Add(element);
                    statusText.Text = "Element added to tree";
                }
            }
            catch (Exception ex)
            {
                statusText.Text = ex.ToString();
            }
        }
    }
}

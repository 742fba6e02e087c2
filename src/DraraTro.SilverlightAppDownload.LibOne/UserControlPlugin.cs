/*
 * A user control built from embedded XAML, handed to a plugin host as its own root element.
 */
using System.Windows.Controls;
using DraraTro.SilverlightAppDownload.Common.Controls.Base;
using System.Windows;
using DraraTro.SilverlightAppDownload.Common;

namespace DraraTro.SilverlightAppDownload.LibOne
{
    public class UserControlPlugin : ControlBase, IPlugin
    {
        public UserControlPlugin()
        {
            LoadXaml("DraraTro.SilverlightAppDownload.LibOne.UserControlPlugin.xaml");
        }

        protected override void UpdateLayout()
        {
        }

        /// <summary>
        /// This is an explicit interface implementation, so RootElement is only reachable through
        /// an IPlugin reference.
        /// </summary>
        FrameworkElement IPlugin.RootElement
        {
            get { return this; }
        }

    }
}

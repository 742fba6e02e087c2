/*
 * Exposes, through the IPlugin interface, a control whose visual tree is built from XAML text read
 * out of this assembly's embedded resources.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using DraraTro.SilverlightAppDownload.Common;

namespace DraraTro.SilverlightAppDownload.LibTwo
{
    public class UserControlPlugin : Control
    {
        public UserControlPlugin()
        {
            // GetManifestResourceStream returns null when no resource has this exact name.
            System.IO.Stream controlResource = GetType().Assembly.GetManifestResourceStream("DraraTro.SilverlightAppDownload.LibTwo.UserControlPlugin.xaml");
            string xaml;
            using (System.IO.StreamReader reader = new System.IO.StreamReader(controlResource))
            {
                xaml = reader.ReadToEnd();
            }
            this.InitializeFromXaml(xaml);
        }
    }

    public class ClassPlugin : IPlugin
    {
        FrameworkElement IPlugin.RootElement
        {
            get 
            {
                // Each get builds a new control, re-reading and parsing the XAML.
                return new UserControlPlugin();
            }
        }
    }
}

// The part of Page that Silverlight's build generated from Page.xaml.
using System.Windows.Controls;
using DraraTro.SilverlightAppDownload.Common.Controls;

namespace DraraTro.SilverlightAppDownload
{
    public partial class Page
    {
        private TextBlock statusText;
        private SimpleButton loadPlugins;
        private Canvas pluginContainer;

        private void InitializeComponent()
        {
            statusText = (TextBlock)FindName("statusText");
            loadPlugins = (SimpleButton)FindName("loadPlugins");
            pluginContainer = (Canvas)FindName("pluginContainer");
        }
    }
}

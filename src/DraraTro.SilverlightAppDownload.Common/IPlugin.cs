/*
 * A plugin's contract: it exposes the element to display.
 */
using System.Windows;

namespace DraraTro.SilverlightAppDownload.Common
{
    public interface IPlugin
    {
        FrameworkElement RootElement { get; }
    }
}

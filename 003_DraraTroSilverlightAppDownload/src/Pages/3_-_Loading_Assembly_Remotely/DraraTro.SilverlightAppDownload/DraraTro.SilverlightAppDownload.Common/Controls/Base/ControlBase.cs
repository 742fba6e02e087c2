using System.IO;
using System.Windows.Controls;

namespace DraraTro.SilverlightAppDownload.Common.Controls.Base
{
    public class ControlBase : Control
    {
        protected void LoadXaml(string resourceName)
        {
            Stream resource = GetType().Assembly.GetManifestResourceStream(resourceName);
            InitializeFromXaml(new StreamReader(resource).ReadToEnd());
            UpdateLayout();
        }

        protected virtual void UpdateLayout()
        {
        }
    }
}

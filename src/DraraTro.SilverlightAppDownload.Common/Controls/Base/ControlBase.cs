/*
 * Builds a control's content from XAML embedded in the assembly of its runtime type, so subclasses
 * in other assemblies find their own resources, and then runs the overridable UpdateLayout hook.
 */
using System.IO;
using System.Windows.Controls;

namespace DraraTro.SilverlightAppDownload.Common.Controls.Base
{
    public class ControlBase : Control
    {
        protected void LoadXaml(string resourceName)
        {
            using (StreamReader reader = new StreamReader(GetType().Assembly.GetManifestResourceStream(resourceName)))
            {
                InitializeFromXaml(reader.ReadToEnd());
            }
            UpdateLayout();
        }

        protected virtual void UpdateLayout()
        {
        }
    }
}

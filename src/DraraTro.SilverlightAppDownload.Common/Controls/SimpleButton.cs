/*
 * Button-like control that takes its look from embedded XAML and turns each left mouse-button
 * release into a Click event; with no subscriber, a release does nothing.
 */
using System;
using DraraTro.SilverlightAppDownload.Common.Controls.Base;

namespace DraraTro.SilverlightAppDownload.Common.Controls
{
    public class SimpleButton : ControlBase
    {
        public event EventHandler Click;

        public SimpleButton()
        {
            LoadXaml("DraraTro.SilverlightAppDownload.Common.Controls.SimpleButton.xaml");
            MouseLeftButtonUp += OnMouseLeftButtonUp;
        }

        void OnMouseLeftButtonUp(object sender, EventArgs e)
        {
            if (Click != null) Click(this, e);
        }
    }
}

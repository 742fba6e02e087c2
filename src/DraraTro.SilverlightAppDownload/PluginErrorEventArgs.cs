/*
 * Carries the exception from a failed plugin load to PluginError subscribers. The internal
 * constructor keeps creation within this assembly, and the value is read-only.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace DraraTro.SilverlightAppDownload
{
    public class PluginErrorEventArgs : EventArgs
    {
        private Exception _exception;

        internal PluginErrorEventArgs(Exception exception)
        {
            _exception = exception;
        }

        public Exception Exception
        {
            get
            {
                return _exception;
            }
        }
    }
}

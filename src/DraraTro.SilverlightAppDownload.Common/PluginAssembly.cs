/*
 * Pairs an assembly name with a URI; both are set only in the constructor and are read-only
 * outside the class.
 */
using System;

namespace DraraTro.SilverlightAppDownload.Common
{
    public class PluginAssembly
    {
        public PluginAssembly(string assemblyName, Uri url)
        {
            AssemblyName = assemblyName;
            Url = url;
        }

        public string AssemblyName { get; private set; }

        public Uri Url { get; private set; }
    }
}

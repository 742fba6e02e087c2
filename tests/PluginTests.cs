/*
 * Runs the stub Silverlight host as a separate dotnet process against a site folder, clicks
 * loadPlugins through standard input, and checks the element tree and status text that it prints.
 * The site folder comes from assembly metadata. A separate test checks that ClassPlugin returns a
 * new UserControlPlugin on each read of RootElement.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using DraraTro.SilverlightAppDownload.Common;
using DraraTro.SilverlightAppDownload.LibTwo;
using Xunit;

public class PluginTests
{
    static readonly string SiteFolder = typeof(PluginTests).Assembly.GetCustomAttribute<AssemblyMetadataAttribute>().Value;

    static string ClickLoadPlugins(string siteFolder)
    {
        string[] arguments = { Path.Combine(System.AppContext.BaseDirectory, "Silverlight.dll"), Path.Combine(siteFolder, "Page.xaml") };
        Process host = Process.Start(new ProcessStartInfo("dotnet", arguments) { RedirectStandardInput = true, RedirectStandardOutput = true });
        host.StandardInput.WriteLine("loadPlugins");
        // Closing standard input ends the host's read loop, so the process exits after handling
        // the one click and ReadToEnd can return.
        host.StandardInput.Close();
        // Output is read before waiting so that a full output pipe cannot block the child process.
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        return output;
    }

    [Fact]
    public void ClickAddsLibOneControlToPage()
    {
        string output = ClickLoadPlugins(SiteFolder);

        Assert.Contains("statusText: Element added to tree\n", output);
        Assert.EndsWith("  Canvas pluginContainer\n    UserControlPlugin\n      Canvas\n        TextBlock: LibOne plugin\n", output);
    }

    [Theory]
    [InlineData(null, "statusText: Download Failed\n")]
    [InlineData("not an assembly", "statusText: System.BadImageFormatException")]
    public void ClickReportsFailedPluginLoad(string libOne, string status)
    {
        // Each case gets its own site with a copied Page.xaml and a link to the shared ClientBin,
        // so the LibOne file written here affects only this run.
        string site = Directory.CreateTempSubdirectory().FullName;
        File.Copy(Path.Combine(SiteFolder, "Page.xaml"), Path.Combine(site, "Page.xaml"));
        Directory.CreateSymbolicLink(Path.Combine(site, "ClientBin"), Path.Combine(SiteFolder, "ClientBin"));
        // With no file, the download fails; a text file downloads but cannot load as an assembly,
        // which shows up as a BadImageFormatException in the status text.
        if (libOne != null) File.WriteAllText(Path.Combine(site, "DraraTro.SilverlightAppDownload.LibOne.dll"), libOne);

        Assert.Contains(status, ClickLoadPlugins(site));
    }

    [Fact]
    public void EachReadOfLibTwoRootElementGivesANewControl()
    {
        IPlugin plugin = new ClassPlugin();

        FrameworkElement first = plugin.RootElement;
        FrameworkElement second = plugin.RootElement;

        Assert.IsType<UserControlPlugin>(first);
        Assert.IsType<UserControlPlugin>(second);
        Assert.NotSame(first, second);
    }
}

// Stands in for the Silverlight 1.1 browser plug-in, with only the members that this project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    public enum Visibility
    {
        /// <summary>
        /// This stub has only Visible, while the real Silverlight enumeration also has Collapsed.
        /// </summary>
        Visible
    }

    public class DependencyProperty
    {
    }

    public class FrameworkElement
    {
        Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();
        internal List<FrameworkElement> ChildElements = new List<FrameworkElement>();

        public event EventHandler Loaded;
        public event EventHandler MouseLeftButtonUp;

        public string Name { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public Visibility Visibility { get; set; }

        public void SetValue(DependencyProperty property, object value)
        {
            // Values are only stored here, so setting Canvas.LeftProperty or TopProperty moves
            // nothing, unlike Silverlight, where these attached properties position the element
            // inside its Canvas.
            _values[property] = value;
        }

        public object FindName(string name)
        {
            if (Name == name) return this;
            foreach (FrameworkElement child in ChildElements)
            {
                object found = child.FindName(name);
                if (found != null) return found;
            }
            return null;
        }

        internal void RaiseLoaded()
        {
            if (Loaded != null) Loaded(this, EventArgs.Empty);
        }

        internal void RaiseMouseLeftButtonUp()
        {
            if (MouseLeftButtonUp != null) MouseLeftButtonUp(this, EventArgs.Empty);
        }
    }

    public class Downloader
    {
        internal static Queue<Downloader> Queued = new Queue<Downloader>();
        internal static Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        Uri _uri;

        public event EventHandler Completed;
        public event EventHandler DownloadFailed;

        public void Open(string verb, Uri uri)
        {
            _uri = uri;
        }

        public void Send()
        {
            // Sending only queues the downloader; Host later runs it by reading the file from the
            // local site folder and raising Completed or DownloadFailed. Silverlight instead
            // fetches over the network in the background.
            Queued.Enqueue(this);
        }

        internal void Run()
        {
            string path = Path.Combine(Host.SiteFolder, _uri.OriginalString);
            if (!File.Exists(path))
            {
                if (DownloadFailed != null) DownloadFailed(this, EventArgs.Empty);
                return;
            }
            Files[Path.GetFileName(path)] = File.ReadAllBytes(path);
            if (Completed != null) Completed(this, EventArgs.Empty);
        }
    }
}

namespace System.Windows.Controls
{
    public class Canvas : FrameworkElement
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty();
        public static readonly DependencyProperty TopProperty = new DependencyProperty();

        public List<FrameworkElement> Children
        {
            get { return ChildElements; }
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Control : FrameworkElement
    {
        protected void InitializeFromXaml(string xaml)
        {
            ChildElements.Add(Host.Load(XElement.Parse(xaml), null));
        }
    }
}

namespace System.Windows.Ink
{
    public class Stroke
    {
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard
    {
    }
}

static class Host
{
    const string ClassPrefix = "clr-namespace:";
    internal static string SiteFolder;

    static void Main(string[] args)
    {
        SiteFolder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
        AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        FrameworkElement page = Load(XElement.Load(args[0]), null);
        Run(page.RaiseLoaded);
        Print(page, 0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            FrameworkElement target = (FrameworkElement)page.FindName(line);
            if (target != null) Run(target.RaiseMouseLeftButtonUp);
            while (Downloader.Queued.Count > 0) Run(Downloader.Queued.Dequeue().Run);
            Print(page, 0);
        }
    }

    static Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
    {
        byte[] file;
        if (Downloader.Files.TryGetValue(new AssemblyName(e.Name).Name + ".dll", out file)) return Assembly.Load(file);
        return null;
    }

    static void Run(Action handler)
    {
        try
        {
            handler();
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error: " + ex.GetType().FullName + ": " + ex.Message.Trim());
        }
    }

    static void Print(FrameworkElement element, int depth)
    {
        string line = new string(' ', depth * 2) + element.GetType().Name;
        if (element.Name != null) line += " " + element.Name;
        if (element is TextBlock) line += ": " + ((TextBlock)element).Text;
        Console.WriteLine(line);
        foreach (FrameworkElement child in element.ChildElements) Print(child, depth + 1);
    }

    static Type LoadType(string typeName, string assemblyReference)
    {
        string[] parts = assemblyReference.Split(";assembly=");
        return Assembly.LoadFrom(Path.Combine(SiteFolder, parts[1])).GetType(parts[0] + typeName, true);
    }

    internal static FrameworkElement Load(XElement xml, FrameworkElement root)
    {
        XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
        string xmlNamespace = xml.Name.NamespaceName;
        Type type = typeof(Canvas).Assembly.GetType("System.Windows.Controls." + xml.Name.LocalName);
        if (xml.Attribute(x + "Class") != null) type = LoadType("", xml.Attribute(x + "Class").Value);
        else if (xmlNamespace.StartsWith(ClassPrefix)) type = LoadType("." + xml.Name.LocalName, xmlNamespace.Substring(ClassPrefix.Length));
        FrameworkElement element = (FrameworkElement)Activator.CreateInstance(type);
        if (root == null) root = element;
        foreach (XAttribute attribute in xml.Attributes())
        {
            if (attribute.IsNamespaceDeclaration || attribute.Name == x + "Class") continue;
            EventInfo eventInfo = type.GetEvent(attribute.Name.LocalName);
            PropertyInfo property = type.GetProperty(attribute.Name.LocalName);
            if (eventInfo != null) eventInfo.AddEventHandler(element, Delegate.CreateDelegate(eventInfo.EventHandlerType, root, attribute.Value));
            else property.SetValue(element, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value));
        }
        foreach (XElement child in xml.Elements()) ((Canvas)element).Children.Add(Load(child, root));
        return element;
    }
}

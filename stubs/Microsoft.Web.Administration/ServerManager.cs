// Stand-in for Microsoft.Web.Administration (IIS configuration; IIS is a Windows host that is not
// here and the package is not served): the members GitDevelopmentCreator calls, kept in one XML
// file that CommitChanges writes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public class ServerManager : IDisposable
    {
        /// <summary>
        /// Keeps the configuration in this XML file under the user's application data; the real
        /// ServerManager reads and writes the IIS applicationHost.config of the machine.
        /// </summary>
        public static string ConfigFile { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft.Web.Administration", "applicationHost.xml");

        readonly XDocument document;

        public ServerManager()
        {
            // With no saved file it starts from one site named Default Web Site and nothing under
            // it.
            document = File.Exists(ConfigFile)
                ? XDocument.Load(ConfigFile)
                : new XDocument(new XElement("configuration", new XElement("site", new XAttribute("name", "Default Web Site"))));
            Sites = new SiteCollection(document.Root);
        }

        public SiteCollection Sites { get; }

        /// <summary>The configuration of a path under a site ("site/path"); null when the site is unknown.</summary>
        public Configuration GetWebConfiguration(string siteName, string virtualPath)
        {
            int slash = siteName.IndexOf('/');
            Site site = Sites[slash < 0 ? siteName : siteName.Substring(0, slash)];
            if (site == null)
                return null;
            XElement config = site.Element.Elements("webConfiguration").FirstOrDefault(e => (string)e.Attribute("path") == virtualPath);
            if (config == null)
            {
                config = new XElement("webConfiguration", new XAttribute("path", virtualPath ?? string.Empty));
                site.Element.Add(config);
            }
            return new Configuration(config);
        }

        public void CommitChanges()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            document.Save(ConfigFile);
        }

        public void Dispose()
        {
        }
    }

    public class ConfigurationElement
    {
        public ConfigurationElement(XElement element)
        {
            Element = element;
            Attributes = new ConfigurationAttributeCollection(element);
        }

        internal XElement Element { get; }

        public ConfigurationAttributeCollection Attributes { get; }

        public object this[string attributeName]
        {
            get { return Attributes[attributeName].Value; }
            set { Attributes[attributeName].Value = value; }
        }
    }

    public class ConfigurationAttributeCollection
    {
        readonly XElement element;

        internal ConfigurationAttributeCollection(XElement element)
        {
            this.element = element;
        }

        public ConfigurationAttribute this[string name] => new ConfigurationAttribute(element, name);
    }

    public class ConfigurationAttribute
    {
        readonly XElement element;
        readonly string name;

        internal ConfigurationAttribute(XElement element, string name)
        {
            this.element = element;
            this.name = name;
        }

        public object Value
        {
            // Every value reads back as a string, or null when the attribute is absent; the real
            // ConfigurationAttribute.Value gives the type the IIS schema sets for the attribute,
            // such as bool or long.
            get { return (string)element.Attribute(name); }
            set { element.SetAttributeValue(name, value); }
        }
    }

    public class ConfigurationElementCollection : ConfigurationElement, IEnumerable<ConfigurationElement>
    {
        public ConfigurationElementCollection(XElement element) : base(element)
        {
        }

        public ConfigurationElement CreateElement(string elementTagName)
        {
            return new ConfigurationElement(new XElement(elementTagName));
        }

        public ConfigurationElement Add(ConfigurationElement element)
        {
            Element.Add(element.Element);
            return element;
        }

        public IEnumerator<ConfigurationElement> GetEnumerator()
        {
            return Element.Elements().Select(e => new ConfigurationElement(e)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationSection : ConfigurationElement
    {
        public ConfigurationSection(XElement element) : base(element)
        {
        }

        public ConfigurationElementCollection GetCollection()
        {
            return new ConfigurationElementCollection(Element);
        }
    }

    public class Configuration
    {
        readonly XElement element;

        internal Configuration(XElement element)
        {
            this.element = element;
        }

        public ConfigurationSection GetSection(string sectionPath)
        {
            XElement section = element.Elements("section").FirstOrDefault(e => (string)e.Attribute("path") == sectionPath);
            if (section == null)
            {
                section = new XElement("section", new XAttribute("path", sectionPath));
                element.Add(section);
            }
            return new ConfigurationSection(section);
        }
    }

    public class Site : ConfigurationElement
    {
        public Site(XElement element) : base(element)
        {
        }

        public string Name => (string)Element.Attribute("name");

        public ApplicationCollection Applications => new ApplicationCollection(Element);
    }

    /// <summary>The elements of one kind under a parent, found by their path.</summary>
    public abstract class PathElementCollection<T> where T : ConfigurationElement
    {
        readonly XElement parent;
        readonly string elementName;

        internal PathElementCollection(XElement parent, string elementName)
        {
            this.parent = parent;
            this.elementName = elementName;
        }

        protected abstract T Wrap(XElement element);

        public T this[string path]
        {
            get
            {
                XElement element = parent.Elements(elementName).FirstOrDefault(e => string.Equals((string)e.Attribute("path"), path, StringComparison.OrdinalIgnoreCase));
                return element == null ? null : Wrap(element);
            }
        }

        public int Count => parent.Elements(elementName).Count();

        public T Add(string path, string physicalPath)
        {
            if (this[path] != null)
                throw new InvalidOperationException("Cannot add duplicate collection entry with path '" + path + "'");
            var element = new XElement(elementName, new XAttribute("path", path), new XAttribute("physicalPath", physicalPath));
            parent.Add(element);
            return Wrap(element);
        }
    }

    public class Application : ConfigurationElement
    {
        public Application(XElement element) : base(element)
        {
        }

        public string Path => (string)Element.Attribute("path");

        public VirtualDirectoryCollection VirtualDirectories => new VirtualDirectoryCollection(Element);
    }

    public class ApplicationCollection : PathElementCollection<Application>
    {
        internal ApplicationCollection(XElement site) : base(site, "application")
        {
        }

        protected override Application Wrap(XElement element) => new Application(element);
    }

    public class VirtualDirectory : ConfigurationElement
    {
        public VirtualDirectory(XElement element) : base(element)
        {
        }

        public string Path => (string)Element.Attribute("path");

        public string PhysicalPath => (string)Element.Attribute("physicalPath");
    }

    public class VirtualDirectoryCollection : PathElementCollection<VirtualDirectory>
    {
        internal VirtualDirectoryCollection(XElement application) : base(application, "virtualDirectory")
        {
        }

        protected override VirtualDirectory Wrap(XElement element) => new VirtualDirectory(element);
    }

    public class SiteCollection : IEnumerable<Site>
    {
        readonly XElement root;

        internal SiteCollection(XElement root)
        {
            this.root = root;
        }

        List<Site> All => root.Elements("site").Select(e => new Site(e)).ToList();

        public Site this[int index] => All[index];

        public Site this[string name] => All.FirstOrDefault(s => s.Name == name);

        public IEnumerator<Site> GetEnumerator()
        {
            return All.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

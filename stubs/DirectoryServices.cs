// Stand-in for the IIS metabase that System.DirectoryServices reaches through IIS:// paths on
// Windows: IIS is a host these machines lack, and Mono's System.DirectoryServices speaks LDAP only.
// It holds only the members VdirUtil calls and keeps the tree (W3SVC/1/Root and the entries under
// it, with their properties) in an XML file: the IIS_METABASE environment variable names it, by
// default metabase.xml in the current directory.
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace System.DirectoryServices
{
    public class DirectoryEntry
    {
        const string Server = "IIS://localhost";
        internal readonly XmlElement Element;
        readonly string path;

        static string MetabaseFile => Environment.GetEnvironmentVariable("IIS_METABASE") ?? "metabase.xml";

        public DirectoryEntry(string path)
        {
            var metabase = new XmlDocument();
            if (File.Exists(MetabaseFile))
                metabase.Load(MetabaseFile);
            else
                metabase.LoadXml("<metabase><entry name='W3SVC' class='IIsWebService'><entry name='1' class='IIsWebServer'>" +
                                 "<entry name='Root' class='IIsWebVirtualDir' /></entry></entry></metabase>");
            Element = metabase.DocumentElement;
            this.path = path;
            // After the server come the names of the entries down the tree.
            foreach (string name in path.Substring(Server.Length + 1).Split('/'))
                Element = Children.Child(name, null);
        }

        internal DirectoryEntry(XmlElement element, string path)
        {
            Element = element;
            this.path = path;
        }

        public DirectoryEntries Children => new DirectoryEntries(this, path);

        public PropertyCollection Properties => new PropertyCollection(Element);

        /// <summary>
        /// Only AppCreate(inProcess) is known: it marks the entry as an application, run in the
        /// web server's process or out of it.
        /// </summary>
        public object Invoke(string methodName, params object[] args)
        {
            if (methodName != "AppCreate")
                throw new NotSupportedException(methodName);
            Properties["AppRoot"][0] = "/LM" + path.Substring(Server.Length);
            Properties["AppIsolated"][0] = (bool)args[0] ? 0 : 1;
            return null;
        }

        public void CommitChanges() => Element.OwnerDocument.Save(MetabaseFile);
    }

    public class DirectoryEntries
    {
        readonly DirectoryEntry parent;
        readonly string path;

        internal DirectoryEntries(DirectoryEntry parent, string path)
        {
            this.parent = parent;
            this.path = path;
        }

        /// <summary>The child entry of that name and, where one is given, that class, or null.</summary>
        XmlElement Named(string name, string schemaClassName)
        {
            foreach (XmlElement child in parent.Element.SelectNodes("entry"))
                if (child.GetAttribute("name") == name && (schemaClassName == null || child.GetAttribute("class") == schemaClassName))
                    return child;
            return null;
        }

        internal XmlElement Child(string name, string schemaClassName) =>
            Named(name, schemaClassName) ?? throw new COMException("The system cannot find the path specified.", unchecked((int)0x80070003));

        public DirectoryEntry Find(string name, string schemaClassName) =>
            new DirectoryEntry(Child(name, schemaClassName), path + "/" + name);

        public DirectoryEntry Add(string name, string schemaClassName)
        {
            if (Named(name, null) != null)
                throw new COMException("Cannot create a file when that file already exists.", unchecked((int)0x800700B7));
            XmlElement entry = parent.Element.OwnerDocument.CreateElement("entry");
            entry.SetAttribute("name", name);
            entry.SetAttribute("class", schemaClassName);
            parent.Element.AppendChild(entry);
            return new DirectoryEntry(entry, path + "/" + name);
        }

        /// <summary>Removes the entry with all the entries under it.</summary>
        public void Remove(DirectoryEntry entry) => parent.Element.RemoveChild(entry.Element);
    }

    public class PropertyCollection
    {
        readonly XmlElement entry;

        internal PropertyCollection(XmlElement entry)
        {
            this.entry = entry;
        }

        public PropertyValueCollection this[string propertyName] => new PropertyValueCollection(entry, propertyName);
    }

    /// <summary>The values of one property, each a property element of the entry, kept as text.</summary>
    public class PropertyValueCollection
    {
        readonly XmlElement entry;
        readonly string name;

        internal PropertyValueCollection(XmlElement entry, string name)
        {
            this.entry = entry;
            this.name = name;
        }

        XmlNodeList Values => entry.SelectNodes("property[@name='" + name + "']");

        /// <summary>Setting a value that isn't there yet adds it.</summary>
        public object this[int index]
        {
            get { return Values[index].InnerText; }
            set
            {
                XmlElement property = (XmlElement)Values[index];
                if (property == null)
                {
                    property = entry.OwnerDocument.CreateElement("property");
                    property.SetAttribute("name", name);
                    entry.AppendChild(property);
                }
                property.InnerText = value.ToString();
            }
        }
    }
}

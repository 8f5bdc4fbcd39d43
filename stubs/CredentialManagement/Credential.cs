// Stand-in for the CredentialManagement package (a wrapper of the Windows Credential Manager, which
// is neither served here nor on this host): credentials kept in one XML file under the user's
// config folder, one element a target.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CredentialManagement
{
    public enum CredentialType
    {
        None,
        Generic,
        DomainPassword
    }

    public enum PersistanceType
    {
        Session = 1,
        LocalComputer = 2,
        Enterprise = 3
    }

    public class Credential : IDisposable
    {
        static readonly object fileLock = new object();

        public static string StoreFile { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CredentialManagement", "credentials.xml");

        public string Target { get; set; }
        public string Password { get; set; }
        public CredentialType Type { get; set; } = CredentialType.Generic;
        public PersistanceType PersistanceType { get; set; } = PersistanceType.LocalComputer;

        static XDocument Read()
        {
            return File.Exists(StoreFile) ? XDocument.Load(StoreFile) : new XDocument(new XElement("credentials"));
        }

        static void Write(XDocument doc)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StoreFile));
            doc.Save(StoreFile);
        }

        XElement Find(XDocument doc)
        {
            return doc.Root.Elements("credential").FirstOrDefault(e => (string)e.Attribute("target") == Target);
        }

        public bool Load()
        {
            lock (fileLock)
            {
                XElement element = Find(Read());
                if (element == null)
                    return false;
                // Only password, type and persistence are read back; this stub has no Username,
                // unlike the package's Credential, which loads one too.
                Password = (string)element.Attribute("password");
                Type = (CredentialType)Enum.Parse(typeof(CredentialType), (string)element.Attribute("type"));
                PersistanceType = (PersistanceType)Enum.Parse(typeof(PersistanceType), (string)element.Attribute("persistance"));
                return true;
            }
        }

        public bool Save()
        {
            if (string.IsNullOrEmpty(Target))
                return false;
            lock (fileLock)
            {
                XDocument doc = Read();
                Find(doc)?.Remove();
                doc.Root.Add(new XElement("credential", new XAttribute("target", Target), new XAttribute("password", Password ?? string.Empty),
                    new XAttribute("type", Type), new XAttribute("persistance", PersistanceType)));
                Write(doc);
                return true;
            }
        }

        public bool Delete()
        {
            lock (fileLock)
            {
                XDocument doc = Read();
                XElement element = Find(doc);
                if (element == null)
                    return false;
                element.Remove();
                Write(doc);
                return true;
            }
        }

        public void Dispose()
        {
        }
    }
}

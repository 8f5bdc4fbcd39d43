/*
 * Holds the user settings, which XmlSerializer writes whole to settings.xml under the roaming
 * application-data folder. Load reads that file and uses defaults when it is absent or unreadable.
 * On first use it assigns a Guid and saves at once. Save overwrites the file every time.
 * Per-workspace options live in WorkspacePreferences and are looked up on the instance held in
 * GenericSettings.SettingsManager. The provisioning password is kept encrypted, and a plain-text
 * view of it is excluded from the XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace GitElteraLibrary.Managers
{
    /// <summary>
    /// The program's settings, kept as XML under the user's config folder. The one instance is the
    /// one loaded into GenericSettings.SettingsManager.
    /// </summary>
    [Serializable]
    public class SettingsManager
    {
        static string SettingsFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GitDevelopmentCreator", "settings.xml");

        public List<SingleWorkspacePreferences> WorkspacePreferences { get; set; } = new List<SingleWorkspacePreferences>();
        public string LastWorkspaceFolder { get; set; } = string.Empty;
        public int Width { get; set; }
        public int Height { get; set; }
        public int WindowState { get; set; } = -1;
        public Point Location { get; set; }
        public bool PrerequisiteAlreadyChecked { get; set; }
        public string LastThemeName { get; set; }
        public string LastColorSchemeName { get; set; }
        public Guid Guid { get; set; }
        public string ProvisioningUser { get; set; }
        public string ProvisioningPassword { get; set; }
        public List<Activations> MyActivations { get; set; } = new List<Activations>();

        /// <summary>
        /// XmlIgnore keeps the plain text out of the file; only the encrypted ProvisioningPassword
        /// is written. An empty value stays empty in both directions without calling AesCrypto.
        /// </summary>
        [XmlIgnore]
        public string DecryptedProvisioningPassword
        {
            get { return string.IsNullOrEmpty(ProvisioningPassword) ? string.Empty : AesCrypto.DecryptString(ProvisioningPassword); }
            set { ProvisioningPassword = string.IsNullOrEmpty(value) ? string.Empty : AesCrypto.EncryptString(value); }
        }

        /// <summary>
        /// Never returns null.
        /// </summary>
        public static SettingsManager Load()
        {
            SettingsManager settings = null;
            if (File.Exists(SettingsFile))
            {
                try
                {
                    // A malformed file is logged with an empty workspace folder and replaced by
                    // defaults. Their Guid is empty, so the Save below overwrites the unreadable
                    // file.
                    using (FileStream fs = new FileStream(SettingsFile, FileMode.Open, FileAccess.Read))
                        settings = new XmlSerializer(typeof(SettingsManager)).Deserialize(fs) as SettingsManager;
                }
                catch (Exception ex)
                {
                    LogManager.LogMessage("Unable to read settings: " + ex.Message, "", LogMessageType.Error);
                }
            }
            settings = settings ?? new SettingsManager();
            // True both for fresh defaults and for an older file that has no Guid element.
            if (settings.Guid == Guid.Empty)
            {
                settings.Guid = Guid.NewGuid();
                // Save is outside the try, so a write failure here reaches the caller.
                settings.Save();
            }
            return settings;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            // FileMode.Create truncates any existing file, so the whole object replaces it.
            using (FileStream fs = new FileStream(SettingsFile, FileMode.Create))
                new XmlSerializer(typeof(SettingsManager)).Serialize(fs, this);
        }

        public static SingleWorkspacePreferences GetSingleWorkspacePreference(string workspaceFolder)
        {
            // Compares folders ignoring case and returns null when no entry matches.
            // GenericSettings.SettingsManager must already be loaded.
            return GenericSettings.SettingsManager.WorkspacePreferences.Find(p => string.Compare(p.WorkspaceFolder, workspaceFolder, StringComparison.InvariantCultureIgnoreCase) == 0);
        }
    }

    /// <summary>
    /// One workspace's options. The parameterless constructor is what XmlSerializer uses.
    /// </summary>
    [Serializable]
    public class SingleWorkspacePreferences
    {
        public SingleWorkspacePreferences()
        {
        }

        public SingleWorkspacePreferences(string workspaceFolder)
        {
            WorkspaceFolder = workspaceFolder;
        }

        public string WorkspaceFolder { get; set; }
        public BuildOutput LastBuildOutput { get; set; }
        public VisualStudio VisualStudio { get; set; }
        public bool Build64Bit { get; set; }
        public bool GenereateClickOnceManifest { get; set; }
        /// <summary>
        /// A file that omits this element keeps the default on load, since the serializer only sets
        /// the elements it finds.
        /// </summary>
        public string DotnetDBMngUrl { get; set; } = "http://localhost:53973";
        public int AngularServerPort { get; set; } = 4200;
        public string AngularServerUrl { get; set; }
        public string DotnetServerUrl { get; set; }
        public string MailRecipients { get; set; }
        public bool SchedulingActive { get; set; }
        /// <summary>
        /// Defaults to 4 until the user saves another value.
        /// </summary>
        public int SchedulingHours { get; set; } = 4;
    }
}

/*
 * Loads a Config from config.xml, found in the folder of the calling assembly, into the static
 * ConfigInstance. A default Config is used when the file is absent or cannot be deserialized.
 * ConfigInstance stays null until Init runs.
 */
using System.Reflection;
using System.IO;
using System.Xml.Serialization;

namespace GitElteraLibrary.Managers
{
    /// <summary>
    /// ConfigManager class
    /// </summary>
    public class ConfigManager
    {
        #region Constructors

        static ConfigManager() { }

        #endregion

        #region Properties

        public static Config ConfigInstance { get; set; }

        #endregion

        const string configXml = "config.xml";

        #region Public Methods

        public static void Init()
        {
            LoadSettings();
        }
        
        #endregion

        #region Private methods

        /// <summary>
        /// LoadSettings
        /// </summary>
        private static void LoadSettings()
        {
            //Carica le impostazioni da un file xml
            string configPath = Path.Combine(new DirectoryInfo(Assembly.GetCallingAssembly().Location).Parent.FullName, configXml);

            // The path is config.xml next to the calling assembly's file; for example, an assembly
            // at C:\App\Lib.dll gives C:\App\config.xml.
            if (!File.Exists(configPath))
            {
                ConfigInstance = new Config();
                return;
            }
            
            XmlSerializer serializer = new XmlSerializer(typeof(Config));
            
            using (FileStream fs = new FileStream(configPath, FileMode.Open))
            {
                try
                {
                    // A malformed file is not reported. Any deserialization error falls back to a
                    // default Config, so callers cannot tell a bad file from a missing one.
                    ConfigInstance = serializer.Deserialize(fs) as Config;
                }
                catch
                {
                    ConfigInstance = new Config();
                }
            }
        }

        #endregion
    }
}

/*
 * Supplies instance credentials, a key and a security value, either from the global configuration
 * or from a per-workspace JSON file, and writes that file. GetInstanceInfos and
 * CreateInstanceKeyConfig share the file name and the exact property names. A change on one side
 * needs the same change on the other.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;

namespace GitElteraLibrary.Managers
{
    public class InstanceInfoManager
    {
        /// <summary>
        /// Returns null unless both values are set in ConfigManager.ConfigInstance. Otherwise it
        /// copies them as they are, and unlike GetInstanceInfos it does not upper-case the key.
        /// </summary>
        public static InstanceInfo GetInstanceInfosOnPremise()
        {
            if ( string.IsNullOrEmpty(ConfigManager.ConfigInstance.InstanceKey) || string.IsNullOrEmpty(ConfigManager.ConfigInstance.SecurityValue)
                )
                return null;
            return new InstanceInfo
            {
                InstanceKey=ConfigManager.ConfigInstance.InstanceKey,
                SecurityValue = ConfigManager.ConfigInstance.SecurityValue
            };
        }

        /// <summary>
        /// Null if the workspace has no instance-config.json. The indexer is case-sensitive, so
        /// "InstanceKey" and "securityValue" must match the names CreateInstanceKeyConfig writes. A
        /// missing or null property gives null; the key is upper-cased.
        /// </summary>
        public static InstanceInfo GetInstanceInfos(string workspaceFolder)
        {
            string jsonFile = Path.Combine(workspaceFolder, "instance-config.json");
            if (!File.Exists(jsonFile))
                return null;

            // JObject.Parse throws on malformed JSON, and that exception is not caught here, so it
            // reaches the caller.
            var obj = JObject.Parse(File.ReadAllText(jsonFile));
            // Example: a stored "ab12" is returned as "AB12", while the security value is kept as
            // stored.
            string instancekey = obj["InstanceKey"]?.Value<string>()?.ToUpperInvariant();
            string securityValue = obj["securityValue"]?.Value<string>();
            return new InstanceInfo
            {
                InstanceKey = instancekey,
                SecurityValue = securityValue
            };
        }

        /// <summary>
        /// Overwrites the workspace's instance-config.json. Failures are logged, not thrown; the
        /// result is false when the file could not be written.
        /// </summary>
        public static bool CreateInstanceKeyConfig(string workspaceFolder, string instanceKey, string securityValue)
        {
            string jsonFile = Path.Combine(workspaceFolder, "instance-config.json");

            try
            {
                // A failed delete is only logged; File.CreateText below still tries to overwrite
                // the file.
                if (File.Exists(jsonFile))
                    File.Delete(jsonFile);
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("Error creating folder for register on provisioning system: " + ex.Message, workspaceFolder, LogMessageType.Error, "");
            }

            // Create the file.
            try
            {
                // CreateText truncates any existing file, and disposing the writers flushes the
                // JSON to disk. Null arguments are written as JSON null.
                using (StreamWriter sw = File.CreateText(jsonFile))
                {
                    using (JsonWriter writer = new JsonTextWriter(sw))
                    {
                        writer.WriteStartObject();
                        writer.WritePropertyName("InstanceKey");
                        writer.WriteValue(instanceKey);
                        writer.WritePropertyName("securityValue");
                        writer.WriteValue(securityValue);
                        writer.WriteEndObject();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("Error during register on provisioning system: " + ex.Message, workspaceFolder, LogMessageType.Error, "");
                return false;
            }

            return true;
        }
    }
}

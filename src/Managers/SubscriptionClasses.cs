/*
 * Data shapes with public get/set properties and no logic. Most requests nest a DatabaseClass, an
 * account name and per-operation options. GenericResponse is the Result and Messages pair that
 * GwamManager.DeleteSubscription returns.
 */
using System.Collections.Generic;

namespace GitElteraLibrary.Managers
{
    // What the provisioning and database-management services are sent and answer.

    public class SubscriptionInfo
    {
        public string SubscriptionKey { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Identifies a database by instance and subscription, and carries its server, name, owner
    /// login and password.
    /// </summary>
    public class DatabaseClass
    {
        public string InstanceKey { get; set; }
        public string SubscriptionKey { get; set; }
        public string Name { get; set; }
        public string Dbserver { get; set; }
        public string Dbname { get; set; }
        public string Dbowner { get; set; }
        public string Dbpassword { get; set; }
        public string Provider { get; set; }
    }

    /// <summary>
    /// Adds nothing to DatabaseClass; it has the same shape under another type name.
    /// </summary>
    public class SubscriptionDatabase : DatabaseClass
    {
    }

    /// <summary>
    /// Adds nothing to DatabaseClass; it has the same shape under another type name.
    /// </summary>
    public class CheckstructureClass : DatabaseClass
    {
    }

    public class GenericResponse
    {
        public bool Result { get; set; }
        public string Messages { get; set; }
    }

    /// <summary>
    /// Adds nothing to GenericResponse.
    /// </summary>
    public class CheckStructureResponse : GenericResponse
    {
    }

    /// <summary>
    /// Its text property is Message in the singular, unlike GenericResponse.Messages, so the two
    /// map to different JSON names.
    /// </summary>
    public class UpgradeStructureResponse
    {
        public bool Result { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Asks for a structure upgrade on Database, with an optional configuration to import and
    /// whether default data is loaded.
    /// </summary>
    public class UpgradeStructureClass
    {
        public DatabaseClass Database { get; set; }
        public string AccountName { get; set; }
        public string ImportConfiguration { get; set; }
        public bool ImportDefaultData { get; set; }
    }

    /// <summary>
    /// A login separate from Database's own Dbowner and Dbpassword.
    /// </summary>
    public class AdminCredentialsClass
    {
        public string Provider { get; set; }
        public string Server { get; set; }
        public string Database { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Pairs the admin login with the target database and a description for a new subscription.
    /// </summary>
    public class ConfigureNewSubscriptionClass
    {
        public AdminCredentialsClass AdminCredentials { get; set; }
        public DatabaseClass Database { get; set; }
        public string Description { get; set; }
        public string AccountName { get; set; }
    }

    public class DeleteDatabaseContentClass
    {
        public DatabaseClass Database { get; set; }
        public string AccountName { get; set; }
    }

    public class ExportDataClass
    {
        public DatabaseClass Database { get; set; }
        public string AccountName { get; set; }
        /// <summary>
        /// FormatType is passed through as text; SaveInDockerVolume picks where the export is
        /// written.
        /// </summary>
        public string FormatType { get; set; }
        public bool SaveInDockerVolume { get; set; }
    }

    /// <summary>
    /// Three independent flags that control how an import treats existing records and tables.
    /// </summary>
    public class ImportParametersClass
    {
        public bool OverwriteRecord { get; set; }
        public bool DeleteTableContext { get; set; }
        public bool NoOptional { get; set; }
    }

    public class ImportDataClass
    {
        public DatabaseClass Database { get; set; }
        public ImportParametersClass ImportParameters { get; set; }
        public string AccountName { get; set; }
        /// <summary>
        /// ImportKey names the data to import; LoadFromDockerVolume reads it from the volume
        /// instead.
        /// </summary>
        public string ImportKey { get; set; }
        public bool LoadFromDockerVolume { get; set; }
    }

    public class Configuration
    {
        public string Name { get; set; }
        public List<string> ConfigurationList { get; set; }
    }

    /// <summary>
    /// Holds only identifying fields, with no server or credentials, unlike DatabaseClass.
    /// </summary>
    public class DeleteDatabaseClass
    {
        public string InstanceKey { get; set; }
        public string SubscriptionKey { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Each flag chooses independently whether that database is deleted.
    /// </summary>
    public class DeleteParametersClass
    {
        public bool DeleteDMSDatabase { get; set; }
        public bool DeleteERPDatabase { get; set; }
    }

    public class DeleteSubscription
    {
        public DeleteDatabaseClass Database { get; set; }
        public DeleteParametersClass DeleteParameters { get; set; }
        public string AccountName { get; set; }
    }
}

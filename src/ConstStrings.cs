/*
 * Shared string constants for repository and folder names, instance configuration file and keys,
 * application folders and microservice relative paths, so other code builds paths and compares
 * names from one spelling. The casing varies between values, for example "Tbws-library" against
 * "library", so case-sensitive comparisons need the exact text.
 */
namespace GitElteraLibrary
{
    public class ConstStrings
    {
        public const string Standard = "Standard";
        public const string Custom = "Custom";
        public const string TaskBuilder = "TaskBuilder";
        public const string Framework = "Framework";
        public const string TbUtility = "TbUtility";
        public const string TbJson = "TbJson";
        public const string TaskBuilderNet = "TaskBuilderNet";
        public const string WebFramework = "WebFramework";
        public const string TbwTaskBuilder = "tbw-taskbuilder";
        public const string TbwClient = "tbw-client";
        public const string TbwServer = "tbw-server";
        public const string TbwsLibrary = "Tbws-library";
        public const string MELSAVIA = "MELSAVIA";
        public const string MelsaviaLibrary = "Melsavia-library";
        public const string Library = "library";
        public const string NodeModules = "node_modules";
        public const string MicroDBManagement = "micro-database-management";
        public const string EfMigrationTools = "ef-migration-tools";
        /// <summary>
        /// TbwClientFolder and Client both hold "client", so either constant yields the same path
        /// segment.
        /// </summary>
        public const string TbwClientFolder = "client";
        public const string TbwServerFolder = "server";
        public const string MelsaviaTools = "melsavia-tools";
        public const string WebServer = "web-server";
        /// <summary>
        /// Cloud and Desktop are compared with Repo.RepoType in Repos.GetAllAvailableRepos,
        /// case-sensitively, to filter repositories by target.
        /// </summary>
        public const string Cloud = "Cloud";
        public const string Desktop = "Desktop";

        /// <summary>
        /// InstanceKey matches the Config.InstanceKey property name exactly, while SecurityValue is
        /// "securityValue" and differs in case from Config.SecurityValue.
        /// </summary>
        public const string InstanceConfigFile = "instance-config.json";
        public const string InstanceKey = "InstanceKey";
        public const string SecurityValue = "securityValue";

        public const string Applications = "Applications";
        public const string ClickOnceDeployer = "ClickOnceDeployer";
        public const string Apps = "Apps";
        public const string TbApps = "TbApps";
        public const string Script = "script";
        public const string TbAppManager = "TbAppManager";
        public const string Console = "AdministrationConsole";
        public const string Client = "client";
        public const string Core = "core";
        public const string WebForm = "web-form";

        public const string M4 = "M4";
        public const string ReportingStudio = "reporting-studio";
        public const string Erp = "erp";
        public const string Esp = "esp";
        public const string ErpServiceEngine = "ERPServicesEngine";
        public const string Libs = "libs";
        public const string Menu = "menu";

        public const string Nuget = "Nuget";

        #region Microservices
        /// <summary>
        /// These are relative paths with backslash separators, two segments deep except
        /// microgwamapp, which has three; combine them with a base folder rather than using them
        /// alone.
        /// </summary>
        public const string microdomainservicemanager = "micro-domain-service-manager\\micro-domain-service-manager";
        public const string consoleserver = "cloud-console\\server";
        public const string microgwamlogin = "micro-gwam-login\\micro-gwam-login";
        public const string microgwamaccount = "micro-gwam-account\\micro-gwam-account";
        public const string microgwamapp = "gwam-app\\server\\gwam-app";
        #endregion
    }
}

/*
 * Serializable settings model: service endpoints, an instance key and security value, a
 * developer-only flag, and a list of named project paths. AppId, StatsServer and GitHubApiUrl get
 * default values when an instance is constructed.
 */
using System;
using System.Collections.Generic;

namespace GitElteraLibrary
{
    [Serializable]
    public class Config
    {
        public string AppId { get; set; } = "DVS";
        public string ProvisioningFrontEndUrl { get; set; }
        public string ProvisioningApiUrl { get; set; }
        public string GWAMUrl { get; set; }
        public string GWAMConsoleDomain { get; set; }
        public bool InstanceForDeveloperOnly { get; set; }
        public string StatsServer { get; set; } = string.Empty;
        public string GitHubApiUrl { get; set; } = "https://api.github.com";
        public string InstanceKey { get; set; }
        public string SecurityValue { get; set; }

        /// <summary>
        /// Stays null until it is assigned or filled by deserialization.
        /// </summary>
        public LibraryProjects LibraryProjects { get; set; }
    }

    [Serializable]
    public class LibraryProjects : List<Project>
    {
    }

    /// <summary>
    /// A name and path pair, one entry of LibraryProjects.
    /// </summary>
    [Serializable]
    public class Project
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }
}

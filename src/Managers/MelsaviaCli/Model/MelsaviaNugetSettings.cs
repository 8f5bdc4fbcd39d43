/*
 * Holds the NuGet packaging options that the generator commands share and turns them into the
 * extra argument text each command appends. Setting WorkspaceFolder fixes the local package
 * folder. The version setters validate through CheckNugetVersion and throw ArgumentException on
 * bad input, so an invalid value never replaces the stored one.
 */
using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;
using NuGet;
using System;
using System.IO;

namespace GitElteraLibrary.Managers.MelsaviaCli.Model
{
    public class MelsaviaNugetSettings : BaseMelsaviaNugetVersionCecker, IMelsaviaNugetSettings
    {
        private string _workspaceFolder;

        public string WorkspaceFolder
        {
            get => _workspaceFolder;
            set
            {
                _workspaceFolder = value;
                // Overwrites any LocalNugetOutputFolder set earlier; for example C:\ws gives
                // C:\ws\Nuget.
                LocalNugetOutputFolder = Path.Combine(_workspaceFolder, "Nuget");
            }
        }

        /// <summary>
        /// The default is stored without validation; it holds wildcards that CheckNugetVersion
        /// accepts only after replacing "*" with "0".
        /// </summary>
        private string _localNugetVersion = "*.*.*-local";
        private string _publishNugetInizializeVersion;

        public string NugetPackageCommandString
        {
            get
            {
                // Every fragment starts with a space, so the result can be appended straight after
                // another argument, and it stays empty when both switches are off. For example,
                // with only GenerateLocalNuget set the result is ' -np:*.*.*-local
                // -npo:"C:\ws\Nuget"'.
                var command = "";
                if (GenerateLocalNuget)
                {
                    command += " " + $"{this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(LocalNugetVersion)).Command}{LocalNugetVersion}";
                    command += " " + $"{this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(LocalNugetOutputFolder)).Command}\"{LocalNugetOutputFolder}\"";
                }

                if (PublishNugetOnServer)
                {
                    // The increment type is written through its ToString, so the enum value's name
                    // follows -npp:.
                    command += $" {this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(PublishNugetVersionIncrementType)).Command}{PublishNugetVersionIncrementType}";
                    // An empty initial version leaves out the -npi: flag entirely.
                    if (!string.IsNullOrEmpty(PublishNugetInizializeVersion))
                        command += " " + $"{this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(PublishNugetInizializeVersion)).Command}{PublishNugetInizializeVersion}";
                }

                return command;
            }
        }

        public MelsaviaNugetSettings()
        {
        }

        public bool GenerateLocalNuget { get; set; }

        [MelsaviaSettingsAttribute("-np:")]
        public string LocalNugetVersion
        {
            get => _localNugetVersion;
            set
            {
                if (!CheckNugetVersion(value, "*", "0"))
                {
                    throw new ArgumentException("invalid LocalNugetVersion '" + value);
                }

                _localNugetVersion = value;
            }
        }
        [MelsaviaSettingsAttribute("-npo:")]
        public string LocalNugetOutputFolder { set; get; }

        public bool PublishNugetOnServer { get; set; }
        [MelsaviaSettingsAttribute("-npp:")]
        public VersionIncrementType PublishNugetVersionIncrementType { get; set; }

        [MelsaviaSettingsAttribute("-npi:")]
        public string PublishNugetInizializeVersion
        {
            get => _publishNugetInizializeVersion;
            set
            {
                // Null or empty is allowed and means no initial version; any other value must
                // parse as a semantic version with no wildcard substitution.
                if (!string.IsNullOrEmpty(value) && !CheckNugetVersion(value))
                {
                    throw new ArgumentException("invalid PublishNugetInizializeVersion '" + value);
                }

                _publishNugetInizializeVersion = value;
            }
        }
    }
}

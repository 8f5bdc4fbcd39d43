/*
 * Builds the Tb development environment command from the workspace, the output folder and an
 * output version, each tagged with its flag. Unlike the other commands it appends no dependency
 * library and no nuget fragment.
 */
using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;
using NuGet;
using System;

namespace GitElteraLibrary.Managers.MelsaviaCli.Model
{
    public class TbdeMelsaviaCommand : BaseMelsaviaCommand, ITbdeMelsaviaCommand
    {
        private string _outputVersion = "1.0";

        public TbdeMelsaviaCommand()
        {
            this.SpecificFolderName = "Tbde";
        }

        public override string CommandString
        {
            get
            {
                // For example workspace C:\ws gives -i:"C:\ws"
                // -o:"C:\ws\Standard\melsavia-models\Tbde" -v:1.0 with a trailing space.
                return $"{this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(WorkspaceFolder)).Command}\"{WorkspaceFolder}\" " +
                    $"{this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(OutputFolder)).Command}\"{OutputFolder}\" " +
                    $"{this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(OutputVersion)).Command}{OutputVersion} ";
            }
        }

        public override string SpecificFolderName { get; protected set; }

        /// <summary>
        /// Overridden only to attach the -i: flag; the base setter still resets the output base.
        /// </summary>
        [MelsaviaSettingsAttribute("-i:")]
        public override string WorkspaceFolder { get => base.WorkspaceFolder; set => base.WorkspaceFolder = value; }
        [MelsaviaSettingsAttribute("-v:")]
        public string OutputVersion
        {
            get => _outputVersion;
            set
            {
                // No wildcard substitution happens here, so a value like "1.*" is rejected with
                // ArgumentException.
                if (!CheckNugetVersion(value))
                {
                    throw new ArgumentException("invalid OutputVersion '" + value);
                }

                _outputVersion = value;
            }
        }
    }
}

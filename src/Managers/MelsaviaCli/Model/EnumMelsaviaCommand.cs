using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;

namespace GitElteraLibrary.Managers.MelsaviaCli.Model
{
    public class EnumMelsaviaCommand : BaseMelsaviaCommand, IEnumMelsaviaCommand
    {
        public EnumMelsaviaCommand()
        {
            this.SpecificFolderName = "Enums";
        }
        /// <summary>
        /// The flag and the value are joined with no space, e.g. "-tbflibrary:develop".
        /// </summary>
        [MelsaviaSettingsAttribute("-tbflibrary:")]
        public override string DependencyLibrary { get => base.DependencyLibrary; set => base.DependencyLibrary = value; }

        public override string CommandString
        {
            get
            {
                // Unlike the other commands, this one starts with "-create" and passes the
                // workspace and output folder as quoted positional values.
                return $"-create \"{WorkspaceFolder}\" \"{OutputFolder}\" {this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(DependencyLibrary)).Command}{DependencyLibrary}{MelsaviaNugetSettings.NugetPackageCommandString}";
            }
        }

        public override string SpecificFolderName { get; protected set; }
    }
}

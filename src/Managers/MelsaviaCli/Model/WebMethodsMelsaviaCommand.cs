/*
 * Builds the web API model command: the quoted output folder ending in WebMethods, the dependency
 * library under -tbbridge:, then the shared nuget fragment.
 */
using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;

namespace GitElteraLibrary.Managers.MelsaviaCli.Model
{
    public class WebMethodsMelsaviaCommand : BaseMelsaviaCommand, IWebMethodsMelsaviaCommand
    {
        public WebMethodsMelsaviaCommand()
        {
            this.SpecificFolderName = "WebMethods";
        }
        [MelsaviaSettingsAttribute("-tbbridge:")]
        public override string DependencyLibrary { get => base.DependencyLibrary; set => base.DependencyLibrary = value; }

        public override string CommandString
        {
            get
            {
                // For example, with the defaults this gives
                // -o:"C:\ws\Standard\melsavia-models\WebMethods" -tbbridge:develop, then a space
                // and the nuget text.
                return $"{this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(OutputFolder)).Command}\"{OutputFolder}\" " +
                    $"{this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(DependencyLibrary)).Command}{DependencyLibrary} " +
                    $"{MelsaviaNugetSettings.NugetPackageCommandString}";
            }
        }

        public override string SpecificFolderName { get; protected set; }
    }
}

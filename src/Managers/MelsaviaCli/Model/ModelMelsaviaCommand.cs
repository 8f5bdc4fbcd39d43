/*
 * Builds the data model generator's arguments: output folder, dependency library under -tv:, the
 * optional conversion and duplicate-column flags, then the shared nuget fragment.
 */
using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;

namespace GitElteraLibrary.Managers.MelsaviaCli.Model
{
    public class ModelMelsaviaCommand : BaseMelsaviaCommand, IModelMelsaviaCommand
    {
        /// <summary>
        /// Defaults to true, so -c is sent unless it is switched off.
        /// </summary>
        [MelsaviaSettingsAttribute("-c")]
        public bool GenerateConversion { get; set; } = true;
        public ModelMelsaviaCommand()
        {
            this.SpecificFolderName = "Model";
        }

        [MelsaviaSettingsAttribute("-tv:")]
        public override string DependencyLibrary { get => base.DependencyLibrary; set => base.DependencyLibrary = value; }

        /// <summary>
        /// With the defaults the text is -o:"…\Model" -tv:develop -c, followed by the nuget
        /// fragment, which brings its own leading space.
        /// </summary>
        public override string CommandString
        {
            get
            {
                // The output flag and the quoted value are joined directly, e.g.
                // -o:"C:\ws\Standard\melsavia-models\Model"; the optional flags follow, each ending in
                // a space.
                return $"{this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(OutputFolder)).Command}\"{OutputFolder}\" " +
                    $"{this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(DependencyLibrary)).Command}{DependencyLibrary} " +
                    $"{_generateConversion}{this._ignoreDuplicateColumnNames}{MelsaviaNugetSettings.NugetPackageCommandString}";
            }
        }

        public override string SpecificFolderName { get; protected set; }

        /// <summary>
        /// Yields "-c " or an empty string, so a disabled flag leaves no stray space in the
        /// command.
        /// </summary>
        private string _generateConversion
        {
            get
            {
                if (!GenerateConversion)
                    return "";
                return this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(GenerateConversion)).Command + " ";
            }
        }

        /// <summary>
        /// Same pattern for -ignoreDCN, which is off by default.
        /// </summary>
        private string _ignoreDuplicateColumnNames
        {
            get
            {
                if (!IgnoreDuplicateColumnNames)
                    return "";
                return this.GetCustomAttribute<MelsaviaSettingsAttribute>(nameof(IgnoreDuplicateColumnNames)).Command + " ";
            }
        }

        [MelsaviaSettingsAttribute("-ignoreDCN")]
        public bool IgnoreDuplicateColumnNames { get; set; }
    }
}

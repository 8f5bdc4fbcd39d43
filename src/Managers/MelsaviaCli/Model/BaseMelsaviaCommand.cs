using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;
using System.IO;
using System.Runtime.Serialization;

namespace GitElteraLibrary.Managers.MelsaviaCli.Model
{
    public abstract class BaseMelsaviaCommand : BaseMelsaviaNugetVersionCecker, IMelsaviaCommand
    {
        private string _workspaceFolder;
        private string _outputFolder;

        public abstract string CommandString { get; }
        public abstract string SpecificFolderName { get; protected set; }


        /// <summary>
        /// Setting the workspace always resets the output base to
        /// &lt;workspace&gt;\Standard\melsavia-models; a null workspace makes Path.Combine throw.
        /// </summary>
        public  virtual string WorkspaceFolder
        {
            get => _workspaceFolder;
            set
            {
                _workspaceFolder = value;
                // The base folder is stored; each subclass's SpecificFolderName is added when
                // OutputFolder is read.
                OutputFolder = Path.Combine(_workspaceFolder, "Standard", MelsaviaConsts.MelsaviaModels);
            }
        }
        [IgnoreDataMember]
        public IMelsaviaNugetSettings MelsaviaNugetSettings { get; set; }

        [MelsaviaSettingsAttribute("-o:")]
        public string OutputFolder {
            // e.g. base C:\ws\Standard\melsavia-models with SpecificFolderName "Enums" gives
            // C:\ws\Standard\melsavia-models\Enums; this throws if no workspace has been set yet.
            get=>Path.Combine(_outputFolder, SpecificFolderName);
            private set=> _outputFolder =value;
        }
        /// <summary>
        /// Default dependency value, used until the user changes it.
        /// </summary>
        private string _dependencyLibrary = "develop";
        public virtual string DependencyLibrary { get => _dependencyLibrary; set => _dependencyLibrary = value; }

        public bool Enabled { get; protected set; } = true;

        public BaseMelsaviaCommand()
        {
        }
    }
}

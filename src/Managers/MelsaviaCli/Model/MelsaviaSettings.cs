/*
 * Owns one instance of each generator command plus one MelsaviaNugetSettings, and maps an action
 * constant to the full argument string for melsavia.exe. The constructor wires the same nuget
 * settings object into all four commands, so a change to it shows up in every command string that
 * includes the nuget fragment. The WorkspaceFolder setter then passes the folder to each part, and
 * each part recomputes its output paths.
 */
using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;
using System;

namespace GitElteraLibrary.Managers.MelsaviaCli.Model
{
    public class MelsaviaSettings : IMelsaviaSettings
    {
        private string _workspaceFolder;

        public IEnumMelsaviaCommand Enums { get; private set; }
        public IModelMelsaviaCommand Model { get; private set; }
        public IWebMethodsMelsaviaCommand WebMethods { get; private set; }
        public ITbdeMelsaviaCommand Tbde { get; private set; }

        public IMelsaviaNugetSettings MelsaviaNugetSettings { get; private set; }

        public string WorkspaceFolder
        {
            get => _workspaceFolder;
            set
            {
                _workspaceFolder = value;
                // The nuget settings and all commands get the folder together here; a command read
                // before this assignment has no output base, and its OutputFolder getter throws.
                this.MelsaviaNugetSettings.WorkspaceFolder = _workspaceFolder;
                Enums.WorkspaceFolder = _workspaceFolder;
                Model.WorkspaceFolder = _workspaceFolder;
                WebMethods.WorkspaceFolder = _workspaceFolder;
                Tbde.WorkspaceFolder = _workspaceFolder;
            }
        }

        public MelsaviaSettings()
        {
            this.MelsaviaNugetSettings = new MelsaviaNugetSettings();
            Enums = new EnumMelsaviaCommand();
            Enums.MelsaviaNugetSettings = this.MelsaviaNugetSettings;
            Model = new ModelMelsaviaCommand();
            Model.MelsaviaNugetSettings = this.MelsaviaNugetSettings;
            WebMethods = new WebMethodsMelsaviaCommand { MelsaviaNugetSettings = this.MelsaviaNugetSettings };
            Tbde = new TbdeMelsaviaCommand { MelsaviaNugetSettings = this.MelsaviaNugetSettings };
        }

        /// <summary>
        /// Returns the action, a space and that command's own string, for example "/tbde " + " " +
        /// Tbde.CommandString; any other value throws.
        /// </summary>
        public string GetCommandArgs(string command)
        {

            switch (command)
            {
                case MelsaviaConsts.EnumsAction:
                    {
                        return command + " " + Enums.CommandString;
                    }
                case MelsaviaConsts.DataModelAction:
                    {
                        return command + " " + Model.CommandString;
                    }
                case MelsaviaConsts.WebMethodsAction:
                    {
                        return command + " " + WebMethods.CommandString;
                    }
                case MelsaviaConsts.TbdeAction:
                    {
                        return command + " " + Tbde.CommandString;
                    }
                default:
                    throw new Exception("Not managed command: " + command);
            }
        }
    }
}

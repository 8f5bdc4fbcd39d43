/*
 * Checks the argument strings MelsaviaSettings builds for each Melsavia action and the checks its
 * version setters make. Output goes under the workspace's Standard/melsavia-models folder in one
 * subfolder per kind, and the nuget options join the data model command when they are enabled.
 */
using System;
using System.IO;
using GitElteraLibrary.Managers.MelsaviaCli;
using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;
using GitElteraLibrary.Managers.MelsaviaCli.Model;
using Xunit;

namespace GitDevelopmentCreator.Tests
{
    public class MelsaviaSettingsTests
    {
        /// <summary>
        /// Has a space, and the expected strings quote every path.
        /// </summary>
        const string Workspace = "/my ws";

        static string Output(string kind)
        {
            return Path.Combine(Workspace, "Standard", "melsavia-models", kind);
        }

        static MelsaviaSettings NewSettings()
        {
            return new MelsaviaSettings { WorkspaceFolder = Workspace };
        }

        [Fact]
        public void EachActionBuildsItsCommandLine()
        {
            var settings = NewSettings();

            Assert.Equal("/em  -create \"" + Workspace + "\" \"" + Output("Enums") + "\" -tbflibrary:develop", settings.GetCommandArgs(MelsaviaConsts.EnumsAction));
            // By default the model command carries develop as version and ends with -c; turning
            // GenerateConversion off drops the -c, as the next test shows.
            Assert.Equal("/mm  -o:\"" + Output("Model") + "\" -tv:develop -c ", settings.GetCommandArgs(MelsaviaConsts.DataModelAction));
            Assert.Equal("/wm  -o:\"" + Output("WebMethods") + "\" -tbbridge:develop ", settings.GetCommandArgs(MelsaviaConsts.WebMethodsAction));
            Assert.Equal("/tbde  -i:\"" + Workspace + "\" -o:\"" + Output("Tbde") + "\" -v:1.0 ", settings.GetCommandArgs(MelsaviaConsts.TbdeAction));
            // Assert.Throws matches the exact type, so an unknown action must throw a plain
            // Exception, not a subclass.
            Assert.Throws<Exception>(() => settings.GetCommandArgs("/xx "));
        }

        [Fact]
        public void ModelFlagsAndNugetOptionsJoinTheCommandLine()
        {
            var settings = NewSettings();
            settings.Model.GenerateConversion = false;
            settings.Model.IgnoreDuplicateColumnNames = true;
            settings.Model.DependencyLibrary = "release";
            var nuget = settings.MelsaviaNugetSettings;
            nuget.GenerateLocalNuget = true;
            nuget.PublishNugetOnServer = true;
            nuget.PublishNugetVersionIncrementType = VersionIncrementType.Minor;
            nuget.PublishNugetInizializeVersion = "2.1.0";

            // Local nuget adds -np with the default version pattern and -npo with the Nuget folder
            // directly in the workspace, beside Standard; publishing adds the increment type and
            // the start version.
            Assert.Equal("/mm  -o:\"" + Output("Model") + "\" -tv:release -ignoreDCN  -np:*.*.*-local -npo:\"" + Path.Combine(Workspace, "Nuget") + "\" -npp:Minor -npi:2.1.0",
                settings.GetCommandArgs(MelsaviaConsts.DataModelAction));
        }

        [Fact]
        public void InvalidVersionsAreRefusedAndTheOldValueKept()
        {
            var settings = NewSettings();
            var nuget = settings.MelsaviaNugetSettings;

            nuget.LocalNugetVersion = "1.*.*-local";
            // A refused value throws ArgumentException and leaves the previous value in place; an
            // empty start version is accepted.
            Assert.Throws<ArgumentException>(() => nuget.LocalNugetVersion = "one.two");
            Assert.Equal("1.*.*-local", nuget.LocalNugetVersion);

            nuget.PublishNugetInizializeVersion = "";
            Assert.Throws<ArgumentException>(() => nuget.PublishNugetInizializeVersion = "x");
            Assert.Equal("", nuget.PublishNugetInizializeVersion);

            Assert.Throws<ArgumentException>(() => settings.Tbde.OutputVersion = "v2");
            settings.Tbde.OutputVersion = "2.0.1";
            Assert.Equal("2.0.1", settings.Tbde.OutputVersion);
        }
    }
}

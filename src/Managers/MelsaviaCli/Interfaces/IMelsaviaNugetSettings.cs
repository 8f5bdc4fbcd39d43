/*
 * Settings for NuGet output: local package generation with version and folder, server publishing
 * with a starting version and increment step, a read-only command string, plus the inherited
 * CheckNugetVersion.
 */
namespace GitElteraLibrary.Managers.MelsaviaCli.Interfaces
{
	public interface IMelsaviaNugetSettings : IMelsaviaNugetVersionChecker
	{
		string WorkspaceFolder { get; set; }

		string NugetPackageCommandString { get; }

		bool GenerateLocalNuget { get; set; }

		string LocalNugetVersion { get; set; }

		string LocalNugetOutputFolder { get; set; }

		bool PublishNugetOnServer { get; set; }

		string PublishNugetInizializeVersion { get; set; }

		VersionIncrementType PublishNugetVersionIncrementType { get; set; }
	}
}

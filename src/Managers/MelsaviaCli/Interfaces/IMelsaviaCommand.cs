namespace GitElteraLibrary.Managers.MelsaviaCli.Interfaces
{
	/// <summary>
	/// Every command can answer CheckNugetVersion through the inherited IMelsaviaNugetVersionChecker
	/// contract.
	/// </summary>
	public interface IMelsaviaCommand : IMelsaviaNugetVersionChecker
	{
		bool Enabled { get; }

		string WorkspaceFolder { get; set; }

		string CommandString { get; }

		string OutputFolder { get; }

		string DependencyLibrary { get; set; }

		IMelsaviaNugetSettings MelsaviaNugetSettings { get; set; }
	}
}

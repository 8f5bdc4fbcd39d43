/*
 * Exposes four read-only command objects, the NuGet settings, a settable workspace folder, and
 * GetCommandArgs, which takes and returns a string.
 */
namespace GitElteraLibrary.Managers.MelsaviaCli.Interfaces
{
	public interface IMelsaviaSettings
	{
		IEnumMelsaviaCommand Enums { get; }

		IModelMelsaviaCommand Model { get; }

		IWebMethodsMelsaviaCommand WebMethods { get; }

		ITbdeMelsaviaCommand Tbde { get; }

		IMelsaviaNugetSettings MelsaviaNugetSettings { get; }

		string WorkspaceFolder { get; set; }

		string GetCommandArgs(string command);
	}
}

/*
 * Adds a settable OutputVersion string to the shared command contract.
 */
namespace GitElteraLibrary.Managers.MelsaviaCli.Interfaces
{
	public interface ITbdeMelsaviaCommand : IMelsaviaCommand, IMelsaviaNugetVersionChecker
	{
		string OutputVersion { get; set; }
	}
}

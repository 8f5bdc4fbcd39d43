/*
 * Joins the command and NuGet version-check contracts without adding members.
 */
namespace GitElteraLibrary.Managers.MelsaviaCli.Interfaces
{
	public interface IEnumMelsaviaCommand : IMelsaviaCommand, IMelsaviaNugetVersionChecker
	{
	}
}

/*
 * Single-method contract; the two trailing string arguments are optional and default to null.
 */
namespace GitElteraLibrary.Managers.MelsaviaCli.Interfaces
{
	public interface IMelsaviaNugetVersionChecker
	{
		bool CheckNugetVersion(string checkNugetVersion, string containesStr = null, string replaceStr = null);
	}

}

/*
 * Holds a repository's name, branch and URL as public fields.
 */
namespace GitElteraLibrary.Managers
{
	public class RepoSettings
	{
		public string Name;
		public string Branch;
		public string Url;

		public RepoSettings()
		{
		}
	}
}

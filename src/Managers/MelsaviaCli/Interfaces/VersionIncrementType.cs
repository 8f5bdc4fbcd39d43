/*
 * Four increment levels; Revision is zero, so an unset value means Revision.
 */
namespace GitElteraLibrary.Managers.MelsaviaCli.Interfaces
{
	public enum VersionIncrementType 
	{
		Revision,
		Patch,
		Minor,
		Major
	}
}

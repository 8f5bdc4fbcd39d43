/*
 * Holds a workspace, created empty so it starts out non-null.
 */
namespace GitElteraLibrary.Managers
{
    public class SyncStatistics
    {
        public Workspace Workspace { get; set; } = new Workspace();
    }
}

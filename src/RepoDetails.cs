/*
 * Holds a repository's folder name, current branch and URL.
 */
namespace GitElteraLibrary
{
    public class RepoDetails
    {
        public string Name { get; set; }
        public string Branch { get; set; }
        public string Url { get; set; }
    }
}

/*
 * Provides a shared check that a version string parses as a NuGet SemanticVersion, optionally
 * after a text substitution.
 */
using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;
using NuGet;

namespace GitElteraLibrary.Managers.MelsaviaCli.Model
{
    public abstract class BaseMelsaviaNugetVersionCecker : IMelsaviaNugetVersionChecker
    {
        public BaseMelsaviaNugetVersionCecker()
        {
        }

        public bool CheckNugetVersion(string checkNugetVersion, string containesStr = null, string replaceStr = null)
        {
            // This lets wildcard patterns pass: "*.*.*-local" with "*" replaced by "0" is tested
            // as "0.0.0-local", and every occurrence is replaced.
            if (!string.IsNullOrEmpty(containesStr) && !string.IsNullOrEmpty(replaceStr) && checkNugetVersion.Contains(containesStr))
            {
                checkNugetVersion = checkNugetVersion.Replace(containesStr, replaceStr);
            }

            if (SemanticVersion.TryParse(checkNugetVersion, out _))
            {
                return true;
            }

            return false;
        }
    }
}

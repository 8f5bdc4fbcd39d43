/*
 * Describes repositories and loads the list of them from Repos.xml beside the calling assembly,
 * keeping it in a static cache after the first read. Lookups match repositories by URL ignoring
 * case, and GetAllAvailableRepos filters them by target: cloud, desktop or untyped. Repo equality
 * also depends on the URL alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using GitElteraLibrary.Managers;

namespace GitElteraLibrary
{
    [Serializable]
    public class Repo : ICloneable, IEquatable<Repo>
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public string WorkingDir { get; set; }
        public string FolderName { get; set; }
        public string SolutionName { get; set; }
        public string CsmSolutionName { get; set; }
        public bool Mandatory { get; set; }
        public string Branch { get; set; }
        public bool IsLegacy { get; set; }
        public bool AllowRunMicroservice { get; set; }
        public string MicroserviceFolder { get; set; }
        public bool IsInternalRepo { get; set; }
        public string RepoType { get; set; }

        /// <summary>
        /// All thirteen properties are strings or bools, so the copy shares no mutable state with
        /// the original.
        /// </summary>
        public object Clone()
        {
            return new Repo()
            {
                Name = Name,
                Url = Url,
                WorkingDir = WorkingDir,
                FolderName = FolderName,
                SolutionName = SolutionName,
                CsmSolutionName = CsmSolutionName,
                Mandatory = Mandatory,
                Branch = Branch,
                IsLegacy = IsLegacy,
                AllowRunMicroservice = AllowRunMicroservice,
                MicroserviceFolder = MicroserviceFolder,
                IsInternalRepo = IsInternalRepo,
                RepoType = RepoType
            };
        }

        /// <summary>
        /// Two repos are equal when their Url values match ignoring case, whatever their other
        /// fields hold; List.Contains and IndexOf rely on this.
        /// </summary>
        public bool Equals(Repo other)
        {
            return string.Compare(Url, other.Url, StringComparison.InvariantCultureIgnoreCase) == 0;
        }
    }

    [Serializable]
    public class Repos : List<Repo>
    {
        private const string ReposXml = "Repos.xml";
        /// <summary>
        /// Filled on the first successful read and returned from then on; later changes to the file
        /// are not picked up.
        /// </summary>
        private static Repos cachedRepos;
        public Repos()
        { }

        public static Repos GetStaticRepos()
        {
            if (cachedRepos != null)
                return cachedRepos;

            // Resolves Repos.xml in the folder of the assembly that calls this method.
            string reposFile = Path.Combine(new DirectoryInfo(Assembly.GetCallingAssembly().Location).Parent.FullName, ReposXml);
            XmlSerializer ser = new XmlSerializer(typeof(Repos));
            // A missing or unreadable file throws to the caller here; GetAllAvailableRepos catches
            // this only when isCloud is non-null.
            using (FileStream fs = new FileStream(reposFile, FileMode.Open, FileAccess.Read))
            {
                cachedRepos = ser.Deserialize(fs) as Repos;
                return cachedRepos;
            }
        }

		public static Repo FindSpecificRepoByUrl(string url)
		{
			// Searches every repository whatever its type and returns null when no URL matches.
			return GetAllAvailableRepos(null).Find(f => string.Compare(f.Url, url, StringComparison.InvariantCultureIgnoreCase) == 0);			
		}

		public static Repo FindSpecificRepoByUrl(List<Repo> repos, string url)
		{
			return repos.Find(f => string.Compare(f.Url, url, StringComparison.InvariantCultureIgnoreCase) == 0);
		}

		/// <summary>
		/// Null isCloud returns the cached list itself, so changes made by the caller alter the
		/// cache; otherwise a new filtered list is built. For example, true keeps RepoType "Cloud"
		/// or empty, false keeps "Desktop" or empty, with case-sensitive comparison.
		/// </summary>
		public static List<Repo> GetAllAvailableRepos(bool? isCloud)
		{
			if (isCloud == null)
				return GetStaticRepos();

			try
			{
				return GetStaticRepos()
					.Where(repo =>
				{
					//per la retrocompatibilità con la configurazione precedente aggiunta l'empty
					if (string.IsNullOrEmpty(repo.RepoType) || (isCloud.Value && repo.RepoType == ConstStrings.Cloud) || (!isCloud.Value && repo.RepoType == ConstStrings.Desktop))
						return true;
					else
						return false;
				})
				.ToList();
			}
			catch (Exception ex)
			{
				LogManager.LogMessage("Unable to read the repositories: " + ex.Message, "", LogMessageType.Error);
				return new List<Repo>();
			}
		}
	}
}

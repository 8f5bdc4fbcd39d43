/*
 * Builds one throwaway environment for the whole test run and offers helpers that make local bare
 * git repositories and run git in a folder. Init has to run before the other members, because Root
 * stays null until then. Init points HOME, the config folder and the global git config at a fresh
 * temporary Root, so that clone URLs with the remote prefix resolve to bare folders under
 * RemotesFolder. CreateRemote seeds a working copy with a fixed file layout, commits it, adds
 * branches and clones it bare. PushCommit clones one branch, commits a single file and pushes it
 * back. Every git call goes through Git, which throws when git exits with a nonzero code.
 */
using System;
using System.Diagnostics;
using System.IO;
using GitElteraLibrary.Managers;

namespace GitDevelopmentCreator.Tests
{
    /// <summary>
    /// One temporary home for the whole run: the user's config folder, a global git config that
    /// points https://github.com/Alrorel/ at local bare repositories, and stubs/bin on PATH.
    /// </summary>
    public static class TestEnvironment
    {
        /// <summary>
        /// Init holds this lock, so parallel callers build the environment only once; initialized
        /// is read and written only under it.
        /// </summary>
        static readonly object initLock = new object();
        static bool initialized;

        /// <summary>
        /// Null until Init runs, then fixed for the rest of the run.
        /// </summary>
        public static string Root { get; private set; }
        public static string RemotesFolder => Path.Combine(Root, "remotes");

        public static void Init()
        {
            lock (initLock)
            {
                if (initialized)
                    return;
                // The "N" format gives 32 hex digits without hyphens, so each run gets its own
                // folder under the system temp path.
                Root = Path.Combine(Path.GetTempPath(), "gdc-tests-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(RemotesFolder);
                // HOME and XDG_CONFIG_HOME both point into Root, so anything that writes user
                // configuration writes it there.
                Environment.SetEnvironmentVariable("HOME", Root);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, ".config"));
                string gitConfig = Path.Combine(Root, "gitconfig");
                // The insteadOf rule rewrites any URL that starts with the prefix to RemotesFolder
                // plus "/". A URL ending in ERP.git therefore clones remotes/ERP.git.
                File.WriteAllText(gitConfig, "[user]\n\tname = Test\n\temail = test@example.com\n[init]\n\tdefaultBranch = master\n" +
                    "[url \"" + RemotesFolder + "/\"]\n\tinsteadOf = https://github.com/Alrorel/\n");
                // git reads this file as its global config, and with prompts off it fails instead
                // of waiting for credentials.
                Environment.SetEnvironmentVariable("GIT_CONFIG_GLOBAL", gitConfig);
                Environment.SetEnvironmentVariable("GIT_TERMINAL_PROMPT", "0");
                // stubs/bin goes first on PATH, so its executables win over same-named ones found
                // later.
                Environment.SetEnvironmentVariable("PATH", Path.Combine(RepoRoot, "stubs", "bin") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
                // These two calls run only after the environment variables above are set.
                ConfigManager.Init();
                GitElteraLibrary.GenericSettings.SettingsManager = SettingsManager.Load();
                // This is set last: if any step throws, a later call starts over with a new Root.
                initialized = true;
            }
        }

        public static string RepoRoot
        {
            get
            {
                // Walks up from the test binaries' folder until it reaches the folder that holds
                // the solution file.
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "GitDevelopmentCreator.sln")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        public static string NewFolder(string name)
        {
            // The suffix is the first 8 hex digits of a GUID, for example "workspace-1a2b3c4d", so
            // asking twice for the same name gives two folders.
            string folder = Path.Combine(Root, name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>A bare repository named like the one at github.com/Alrorel, with a develop branch and the given others.</summary>
        public static string CreateRemote(string name, params string[] branches)
        {
            string bare = Path.Combine(RemotesFolder, name + ".git");
            // An existing remote is returned unchanged, and the branches argument is then ignored;
            // this lets every test constructor call it again.
            if (Directory.Exists(bare))
                return bare;
            string work = NewFolder("seed-" + name);
            // "-b develop" makes develop the first branch, whatever defaultBranch the global
            // config sets.
            Git(work, "init -q -b develop");
            File.WriteAllText(Path.Combine(work, "README.md"), name + Environment.NewLine);
            // Every repository gets what the row actions look for: its solution, a script folder,
            // a library project, a microservice folder and a melsavia.exe test tool.
            File.WriteAllText(Path.Combine(work, name + ".sln"), "");
            Directory.CreateDirectory(Path.Combine(work, "script"));
            File.WriteAllText(Path.Combine(work, "script", "build.bat"), "echo built");
            Directory.CreateDirectory(Path.Combine(work, "Framework", "TbJson"));
            File.WriteAllText(Path.Combine(work, "Framework", "TbJson", "TbJson.csproj"), "<Project Sdk=\"Microsoft.NET.Sdk\"><PropertyGroup><OutputPath>bin</OutputPath></PropertyGroup></Project>");
            Directory.CreateDirectory(Path.Combine(work, name));
            File.WriteAllText(Path.Combine(work, name, "service.txt"), name);
            Directory.CreateDirectory(Path.Combine(work, "dist"));
            File.WriteAllText(Path.Combine(work, "dist", "melsavia.exe"), "#!/bin/sh\necho melsavia ran with $*\n");
            Git(work, "add .");
            // Records the executable bit in the index, so clones check the script out as
            // executable whatever the file mode on disk.
            Git(work, "update-index --chmod=+x dist/melsavia.exe");
            Git(work, "commit -q -m initial");
            // Each extra branch is created at the single initial commit, the same commit as
            // develop.
            foreach (string branch in branches)
                Git(work, "branch " + branch);
            // A bare clone of the seed copies its local branches as the branches of the remote.
            Git(RemotesFolder, "clone -q --bare \"" + work + "\" \"" + bare + "\"");
            return bare;
        }

        /// <summary>Adds a commit to a branch of a bare repository.</summary>
        public static void PushCommit(string name, string branch, string fileName)
        {
            string work = NewFolder("push-" + name);
            // Clones into the new folder itself; the branch must already exist in the bare
            // repository.
            Git(work, "clone -q -b " + branch + " \"" + Path.Combine(RemotesFolder, name + ".git") + "\" .");
            File.WriteAllText(Path.Combine(work, fileName), fileName);
            Git(work, "add .");
            // The file name is the unquoted commit message, so it has to be a single word.
            Git(work, "commit -q -m " + fileName);
            Git(work, "push -q origin " + branch);
        }

        /// <summary>
        /// Returns git's standard output and throws InvalidOperationException with standard error
        /// when the exit code is not zero.
        /// </summary>
        public static string Git(string folder, string arguments)
        {
            var info = new ProcessStartInfo("git", arguments)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("git " + arguments + " failed: " + error);
                return output;
            }
        }
    }
}

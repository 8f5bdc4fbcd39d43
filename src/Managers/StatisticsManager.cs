/*
 * Posts usage statistics as JSON to the server named by ConfigManager's StatsServer, and does
 * nothing when that value is empty. Start statistics collect every configured workspace and its
 * repositories into the static startStatistics object, then post it to the "start" endpoint. Other
 * statistics post a single event with one workspace to the "other" endpoint. Both senders swallow
 * every exception and return false, so callers only learn success or failure.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace GitElteraLibrary.Managers
{
    class StatisticsManager
    {
        /// <summary>
        /// The only instance, since the constructor is private.
        /// </summary>
        public static StatisticsManager statisticsManagerInstance = new StatisticsManager();
        /// <summary>
        /// Shared by every caller and never cleared here, so workspaces added by earlier
        /// collections are sent again with later ones.
        /// </summary>
        public static StartStatistics startStatistics = new StartStatistics();

        private StatisticsManager()
        {

        }

        static bool IsStatisticsActive()
        {
            return !string.IsNullOrEmpty(ConfigManager.ConfigInstance.StatsServer);
        }

        public void AddStartWorkspace(Workspace workspace)
        {
            if (!IsStatisticsActive()) return;

            // Contains compares references, because Workspace defines no equality of its own.
            if (startStatistics.Workspaces.Contains(workspace)) return;

            startStatistics.Workspaces.Add(workspace);
        }

        public static async Task<bool> SendOtherStatistics(StatisticType statisticType, string workspaceFolder, List<Repo> activeRepos)
        {
            return await SendOtherStatistics(new OtherStatistics()
            {
                StatisticType = statisticType,
                Workspace = new Workspace()
                {
                    Name = workspaceFolder,
                    Repos = activeRepos
                }
            });
        }

        /// <summary>
        /// Send Other statistic to statistic server
        /// </summary>
        /// <returns></returns>
        public static async Task<bool> SendOtherStatistics(OtherStatistics otherStatistics)
        {
            if (!IsStatisticsActive()) return false;

            // An invalid URI, a network failure or a non-success status all end in the catch below
            // and return false.
            try
            {
                // The endpoint name is appended as-is, so StatsServer needs a trailing '/' for
                // "other" to become its own path segment.
                Uri uri = new Uri(ConfigManager.ConfigInstance.StatsServer + "other");
                using (var request = new HttpRequestMessage(HttpMethod.Post, uri))
                {
                    using (var client = new HttpClient())
                    {
                        request.Content = new StringContent(JsonConvert.SerializeObject(otherStatistics), Encoding.UTF8, "application/json");
                        var response = await client.SendAsync(request);
                        response.EnsureSuccessStatusCode();
                        // EnsureSuccessStatusCode has already thrown for non-2xx statuses. A 2xx
                        // status other than 200, such as 204, still returns false here.
                        return response.StatusCode == HttpStatusCode.OK;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Send start statistic to statistic server
        /// </summary>
        /// <returns></returns>
        public static async Task<bool> SendStartStatistics()
        {
            if (!IsStatisticsActive()) return false;

            try
            {
                Uri uri = new Uri(ConfigManager.ConfigInstance.StatsServer + "start");
                using (var request = new HttpRequestMessage(HttpMethod.Post, uri))
                {
                    using (var client = new HttpClient())
                    {
                        request.Content = new StringContent(JsonConvert.SerializeObject(startStatistics), Encoding.UTF8, "application/json");
                        var response = await client.SendAsync(request);
                        response.EnsureSuccessStatusCode();
                        return response.StatusCode == HttpStatusCode.OK;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads each saved workspace's repositories through GitManager, adds them to
        /// startStatistics, then sends once after the loop.
        /// </summary>
        internal static async Task CollectAndSendStartStatistics(ElteraApplication elteraApplication)
        {
            GenericSettings.SettingsManager.WorkspacePreferences.ForEach(single =>
            {
                GitManager gitManager = new GitManager(single.WorkspaceFolder, elteraApplication);
                var repos = gitManager.GetWorkspaceRepos();
                statisticsManagerInstance.AddStartWorkspace(
                new Workspace()
                {
                    Name = single.WorkspaceFolder,
                    Repos = repos
                });
            });

            await SendStartStatistics();
        }
    }

    /// <summary>
    /// Start Statistic
    /// </summary>
    public class StartStatistics
    {
        public Guid Guid
        {
            get
            {
                // Read from settings each time, so the serialized JSON carries the current id;
                // Json.NET serializes this get-only property.
                return GenericSettings.SettingsManager.Guid;
            }
        }

        public List<Workspace> Workspaces { get; set; } = new List<Workspace>();
    }

    public class OtherStatistics
    {
        public Guid Guid
        {
            get
            {
                return GenericSettings.SettingsManager.Guid;
            }
        }
        public StatisticType StatisticType { get; set; }
        public Workspace Workspace { get; set; }
    }

    public class Workspace
    {
        public string Name { get; set; }
        public List<Repo> Repos { get; set; }
    }
}

/*
 * Keeps a GitHub personal access token in the Windows Credential Manager under one fixed target,
 * through the CredentialManagement library, and checks the token against the GitHub API.
 * CheckCredentials reads the stored token, sends it through GitTryAuthentication, and parses the
 * expiration header that GitHub returns into the shared PatExpirationDate. It then logs that date,
 * at Error level when three or fewer whole days remain.
 */
using CredentialManagement;
using Flurl;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GitElteraLibrary.Managers
{
    public class CredentialsProxy
    {
        /// <summary>
        /// Target name shared by the get, delete and set methods, so all three work on the same
        /// Credential Manager entry.
        /// </summary>
        private const string gitHubTarget = "git:https://github.com";
        /// <summary>
        /// Stays DateTime.MinValue until a CheckCredentials call parses an expiration header.
        /// </summary>
        public static DateTime PatExpirationDate = DateTime.MinValue;

        public static string GetGithubPersonalAccessToken()
        {
            using (var credential = new Credential())
            {
                credential.Target = gitHubTarget;
                // The bool returned by Load is not checked; CheckCredentials treats a null or
                // empty password as no token.
                credential.Load();
                return credential.Password;
            };
        }
        public static bool DeleteGithubPersonalAccessToken()
        {
            using (var credential = new Credential())
            {
                credential.Target = gitHubTarget;
                credential.Type = CredentialType.Generic;
                credential.PersistanceType = PersistanceType.LocalComputer;
                return credential.Delete();
            };
        }
        public static bool SetGithubPersonalAccessToken(string personalAccessToken)
        {
            using (var credential = new Credential())
            {
                // Stored as a generic credential persisted for the local computer, the same type
                // and persistence that the delete method sets.
                credential.Password = personalAccessToken;
                credential.Target = gitHubTarget;
                credential.Type = CredentialType.Generic;
                credential.PersistanceType = PersistanceType.LocalComputer;
                return credential.Save();
            };
        }

        public static async Task<bool> CheckCredentials()
        {
            string pat = GetGithubPersonalAccessToken();
            if (string.IsNullOrEmpty(pat))
                return false;

            // An empty result covers a 401 reply, a missing expiration header and any exception
            // during the request.
            string dateString = await GitTryAuthentication(pat);
            if (string.IsNullOrEmpty(dateString))
                return false;

            // 2024-11-01 23:59:20 UTC, taken as local time like DateTime.Now below
            bool parsed = DateTime.TryParseExact(dateString, "yyyy-MM-dd HH:mm:ss UTC", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal, out DateTime validationDate);
            // Only text in exactly the format above is accepted; anything else counts as a failed
            // check.
            if (!parsed)
                return false;

            PatExpirationDate = validationDate;
            // TimeSpan.Days drops partial days, so 3 days and 23 hours gives 3 and logs at Error
            // level; a token that has already expired gives a negative count.
            int remainingDays = (PatExpirationDate - DateTime.Now).Days;
            LogManager.LogMessage("Your Git Personal Access Token will expire on " + PatExpirationDate.ToShortDateString(), "", remainingDays > 3 ? LogMessageType.Information : LogMessageType.Error);
            return true;
        }

        public static async Task<string> GitTryAuthentication(string token)
        {
            if (string.IsNullOrEmpty(token))
                return string.Empty;

            try
            {
                using (var httpClient = new System.Net.Http.HttpClient())
                {

                    // The "token" prefix is the Authorization scheme the GitHub API accepts for
                    // personal access tokens.
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", "token " + token);
                    // The GitHub API rejects requests that carry no User-Agent header.
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", "eltera");

                    // The endpoint only serves as an authenticated call; the result is taken from
                    // the response headers, not the body.
                    System.Net.Http.HttpResponseMessage response = await httpClient.GetAsync(Url.Combine(ConfigManager.ConfigInstance.GitHubApiUrl, "notifications"));
                    // Only 401 is treated as a bad token; any other status goes on to the header
                    // lookup.
                    if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        return string.Empty;

                    // The body is read and discarded.
                    await response.Content.ReadAsStringAsync();
                    try
                    {
                        // GetValues throws when the header is absent, and the inner catch turns
                        // that into an empty string.
                        return response.Headers.GetValues("github-authentication-token-expiration").First();
                    }
                    catch
                    {
                        return string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogMessage("Exception during GitTryAuthentication " + ex.Message, "", LogMessageType.Error);
                return string.Empty;
            }

        }

    }
}

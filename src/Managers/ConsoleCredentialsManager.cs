/*
 * Holds the provisioning login state in one static Credentials property, which raises
 * CredentialsChanged on every assignment, null included. CheckCredentials first tries the user
 * name and password kept in settings through ValidateStoredCredentials, and opens the login dialog
 * through AskForCredentials only when the result is missing or not valid. ValidateUser posts the
 * name, password and application id to the provisioning API's login endpoint, and every outcome
 * replaces the shared Credentials. Only a successful login writes the pair back to settings, and
 * Logout clears both the property and the stored pair.
 */
using MaterialSkin;
using Newtonsoft.Json;
using System;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using GitElteraLibrary.Forms;
using System.Threading.Tasks;
using Flurl;
using System.Net.Http;
using System.Net;

namespace GitElteraLibrary.Managers
{
    public class ConsoleCredentialsManager
    {
        /// <summary>
        /// Backing field for Credentials; assigning through the property instead is what raises
        /// CredentialsChanged.
        /// </summary>
        static Credentials _credentials = null;
        public static event EventHandler CredentialsChanged;
        /// <summary>
        /// The setter raises the event with a null sender on every assignment, even when the new
        /// value equals the old one.
        /// </summary>
        public static Credentials Credentials { get => _credentials; set { _credentials = value; CredentialsChanged?.Invoke(null, EventArgs.Empty); } }
        /// <summary>
        /// A null Credentials counts as invalid, so callers need no separate null check.
        /// </summary>
        public static bool AreCredentialsValid => Credentials != null && Credentials.Valid;

        public static async Task CheckCredentials(IWin32Window parent)
        {
            if (Credentials == null)
            {
                // Gets null when settings hold no user name or password, so the dialog below is
                // opened.
                Credentials = await ValidateStoredCredentials();
            }
            if (!AreCredentialsValid)
            {
                // The returned value is ignored because the dialog's outcome is already stored in
                // Credentials.
                AskForCredentials(parent);
            }
        }

        public static Credentials AskForCredentials(IWin32Window parent)
        {
            if (Credentials != null && Credentials.Valid)
                return Credentials;
            // With no Control to own the dialog (for example a null parent), nothing is shown and
            // the current value is returned as is.
            if (!(parent is Control control))
                return Credentials;

            // Invoke runs the delegate on the control's UI thread and blocks until it finishes, so
            // the modal dialog can be shown even after an await resumed elsewhere, and the return
            // below reads the dialog's result.
            control.Invoke(new MethodInvoker(() =>
            {
                ProvisioningCredentials credForm = new ProvisioningCredentials();
                DialogResult res = credForm.ShowDialog(parent);
                // Cancelling the dialog leaves Credentials unchanged.
                if (res != DialogResult.OK)
                    return;

                Credentials = credForm.Credentials;

            }));

             return Credentials;
        }

        internal static async Task<Credentials> ValidateStoredCredentials()
        {
            string accountName = GenericSettings.SettingsManager.ProvisioningUser;
            string password = GenericSettings.SettingsManager.DecryptedProvisioningPassword;
            // Returns without any network call when either stored value is empty; CheckCredentials
            // then treats the null as invalid.
            if (string.IsNullOrEmpty(accountName) || string.IsNullOrEmpty(password)) 
                return null;

            return await ValidateUser(accountName, password);
        }

        internal static async Task<Credentials> ValidateUser(string accountName, string password)
        {
            // An empty account name stores blank credentials without contacting the server; an
            // empty password is not checked here.
            if (string.IsNullOrEmpty(accountName))
            {
                Credentials = new Credentials { AccountName = string.Empty, JwtToken = string.Empty };
                return Credentials;
            }

            string errorMessage = string.Empty;
            try
            {
                string url = Url.Combine(ConfigManager.ConfigInstance.ProvisioningApiUrl, "login");
                Uri uri = new Uri(url);
                using (HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, uri))
                {
                    // TryAddWithoutValidation lets the JSON-shaped value from GetHeader through
                    // the header format checks that Add would apply.
                    httpRequestMessage.Headers.TryAddWithoutValidation("Authorization", GetHeader());
                    using (HttpClient httpClient = new HttpClient())
                    {
                        // Serialized to JSON with the property names Username, Password and
                        // Application.
                        var body = new
                        {
                            Username = accountName,
                            Password = password,
                            Application = ConfigManager.ConfigInstance.AppId
                        };
                        httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                        HttpResponseMessage response = await httpClient.SendAsync(httpRequestMessage);
                        // Any status other than 200, including other 2xx codes, is treated as
                        // failure; the account name is kept but the token is empty.
                        if (response.StatusCode != HttpStatusCode.OK)
                        {
                            errorMessage = $"error during http post: {uri}, statusCode: {(int)response.StatusCode}";
                            LogManager.LogMessage(errorMessage, "", LogMessageType.Error);
                            Credentials = new Credentials { AccountName = accountName, JwtToken = string.Empty };
                            return Credentials;
                        }
                        // The body must carry Result, Message and JwtToken; a body that cannot be
                        // parsed throws into the catch below.
                        JObject result = JObject.Parse(await response.Content.ReadAsStringAsync());
                        bool validationResult = result["Result"].Value<bool>();
                        errorMessage = result["Message"].Value<string>();
                        string token = result["JwtToken"].Value<string>();
                        // A null Message is logged as an empty string, at Information level on
                        // success and Error level otherwise.
                        LogManager.LogMessage(errorMessage ?? "", "", validationResult ? LogMessageType.Information : LogMessageType.Error);

                        if (!validationResult)
                        {
                            // A rejected login blanks the account name too, unlike the HTTP-status
                            // and exception paths, which keep it.
                            Credentials = new Credentials { AccountName = string.Empty, JwtToken = string.Empty };
                            return Credentials;
                        }

                        // The pair is written to settings only after the server accepted it, so a
                        // failed attempt never replaces stored values.
                        GenericSettings.SettingsManager.ProvisioningUser = accountName;
                        GenericSettings.SettingsManager.DecryptedProvisioningPassword = password;
                        GenericSettings.SettingsManager.Save();

                        Credentials = new Credentials { AccountName = accountName, JwtToken = token };
                        return Credentials;
                    }
                }
            }
            catch (Exception ex)
            {
                // Network, URI and parsing errors end here: the account name is kept and the token
                // is empty.
                LogManager.LogMessage("Error validating provisioning credentials: " + ex.Message, "", LogMessageType.Error);
                Credentials = new Credentials { AccountName = accountName, JwtToken = string.Empty };
                return Credentials;
            }
        }

        /// <summary>
        /// Returns a fixed JSON text that ValidateUser sends as the Authorization header value of
        /// the login request.
        /// </summary>
        static string GetHeader()
        {
            return "{\"type\":\"app\", \"appId\":\"<APP_ID>\", \"securityValue\":\"<SECURITY_VALUE>\"}";
        }

        internal static void Logout()
        {
            // Clearing the property first raises CredentialsChanged before settings are emptied;
            // the next CheckCredentials finds no stored pair and opens the dialog.
            Credentials = null;
            GenericSettings.SettingsManager.ProvisioningUser = string.Empty;
            GenericSettings.SettingsManager.DecryptedProvisioningPassword = string.Empty;
            GenericSettings.SettingsManager.Save();
        }
    }
}

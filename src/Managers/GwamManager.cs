/*
 * Talks to the GWAM HTTP service in JSON. Each public method builds an anonymous request body and
 * passes it to Send, which adds the authorization header and parses the reply. Replies are read
 * through their Result, Message and Content fields. Every public method catches its own
 * exceptions, logs them against the workspace folder and returns null, false or a failed response,
 * so callers never see a throw. InitializeInstance also saves the returned instance key to the
 * workspace.
 */
using Flurl;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace GitElteraLibrary.Managers
{
	/// <summary>
	/// Client for the GWAM service at ConfigManager.ConfigInstance.GWAMUrl: instance registration
	/// and the activation token of each subscription. Every call is authorized with the console JWT.
	/// </summary>
	public static class GwamManager
	{
		static string GetHeader()
		{
			// When no console credentials are loaded, the null token joins as an empty string, so
			// securityValue is sent empty rather than left out.
			return "{\"type\":\"jwt\", \"appId\":\"" + ConfigManager.ConfigInstance.AppId + "\", \"securityValue\":\"" + ConsoleCredentialsManager.Credentials?.JwtToken + "\"}";
		}

		static async Task<JObject> Send(HttpMethod method, string route, object body)
		{
			// Url.Combine joins the base address and route with exactly one slash. A new
			// HttpClient is made per call and disposed with the request.
			using (HttpRequestMessage request = new HttpRequestMessage(method, Url.Combine(ConfigManager.ConfigInstance.GWAMUrl, route)))
			using (HttpClient httpClient = new HttpClient())
			{
				request.Headers.TryAddWithoutValidation("Authorization", GetHeader());
				// GET calls pass null and so send no content.
				if (body != null)
					request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
				HttpResponseMessage response = await httpClient.SendAsync(request);
				// A non-2xx status throws HttpRequestException, which each caller's catch turns
				// into a logged error.
				response.EnsureSuccessStatusCode();
				// The reply must be a JSON object; an array or empty body makes Parse throw, and
				// the callers handle that the same way.
				return JObject.Parse(await response.Content.ReadAsStringAsync());
			}
		}

		/// <summary>
		/// Registers a new instance and writes it to the workspace's instance-config.json; null on
		/// failure.
		/// </summary>
		public static async Task<InstanceInfo> InitializeInstance(string workspaceFolder)
		{
			try
			{
				var content = await Send(HttpMethod.Post, "instances", new
				{
					AppId = ConfigManager.ConfigInstance.AppId,
					AccountName = ConsoleCredentialsManager.Credentials?.AccountName,
					InstanceForDeveloperOnly = ConfigManager.ConfigInstance.InstanceForDeveloperOnly
				});
				if (!content["Result"].Value<bool>())
				{
					LogManager.LogMessage("InitializeInstance failed. Message: " + content["Message"]?.Value<string>(), workspaceFolder, LogMessageType.Error);
					return null;
				}
				var instanceInfo = content["Content"].ToObject<InstanceInfo>();
				// The key file is written before returning. If this write throws, the catch
				// returns null even though the service has already registered the instance.
				InstanceInfoManager.CreateInstanceKeyConfig(workspaceFolder, instanceInfo.InstanceKey, instanceInfo.SecurityValue);
				return instanceInfo;
			}
			catch (Exception exc)
			{
				LogManager.LogMessage("Error registering instance: " + exc.Message, workspaceFolder, LogMessageType.Error);
				return null;
			}
		}

		/// <summary>
		/// Returns the service's Result and logs its Message as Success or Error to match. With a
		/// null instanceInfo, null keys are sent.
		/// </summary>
		public static async Task<bool> SaveSubscriptionToken(string workspaceFolder, InstanceInfo instanceInfo, string token, string subscriptionKey, string companyInfo)
		{
			try
			{
				var content = await Send(HttpMethod.Post, "subscriptions/save", new
				{
					InstanceKey = instanceInfo?.InstanceKey,
					SecurityValue = instanceInfo?.SecurityValue,
					SubscriptionKey = subscriptionKey,
					SubscriptionToken = token,
					CompanyInfo = companyInfo
				});
				bool result = content["Result"].Value<bool>();
				LogManager.LogMessage(content["Message"]?.Value<string>(), workspaceFolder, result ? LogMessageType.Success : LogMessageType.Error);
				return result;
			}
			catch (Exception exc)
			{
				LogManager.LogMessage("Error saving subscription token: " + exc.Message, workspaceFolder, LogMessageType.Error);
				return false;
			}
		}

		/// <summary>
		/// The subscription's SubscriptionToken and CompanyInfo, or null when it has none or on error.
		/// </summary>
		public static async Task<JObject> GetSubscription(string workspaceFolder, string subscriptionKey)
		{
			try
			{
				var content = await Send(HttpMethod.Get, "subscriptions/" + subscriptionKey, null);
				// The "as" cast gives null when Content is not an object, for example a JSON null
				// or an array.
				return content["Result"].Value<bool>() ? content["Content"] as JObject : null;
			}
			catch (Exception exc)
			{
				LogManager.LogMessage("Error retrieving subscription: " + exc.Message, workspaceFolder, LogMessageType.Error);
				return null;
			}
		}

		public static async Task<GenericResponse> DeleteSubscription(string workspaceFolder, InstanceInfo instanceInfo, string subscriptionKey)
		{
			try
			{
				// The subscription key is sent both in the route and in the body.
				var content = await Send(HttpMethod.Post, "subscriptions/delete/" + subscriptionKey, new { InstanceKey = instanceInfo?.InstanceKey, SubscriptionKey = subscriptionKey });
				return new GenericResponse { Result = content["Result"].Value<bool>(), Messages = content["Message"]?.Value<string>() };
			}
			catch (Exception exc)
			{
				var mess = "Error deleting subscription: " + exc.Message;
				LogManager.LogMessage(mess, workspaceFolder, LogMessageType.Error);
				// The same error text is returned in Messages so the caller can show it without
				// reading the log.
				return new GenericResponse { Result = false, Messages = mess };
			}
		}
	}
}

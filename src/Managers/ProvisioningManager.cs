/*
 * Calls the provisioning API at ConfigManager.ConfigInstance.ProvisioningApiUrl to list an
 * instance's subscriptions, fetch or save subscription database settings, and delete a
 * subscription. Every request carries an Authorization header built by GetHeader from the
 * configured AppId and the console user's JWT, and each request uses a fresh HttpClient. The
 * constructor's instance and workspace folder are the only state. The instance key scopes the
 * lookups and the delete, and the folder receives every logged failure.
 */
using Flurl;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace GitElteraLibrary.Managers
{
	public class ProvisioningManager
	{
		private InstanceInfo instanceInfo;
		private string workspaceFolder = string.Empty;

		public ProvisioningManager(InstanceInfo instanceInfo, string workspaceFolder)
		{
			this.instanceInfo = instanceInfo;
			this.workspaceFolder = workspaceFolder;
		}

		/// <summary>
		/// Concatenates a JSON object with type jwt, appId and securityValue. Credentials is
		/// dereferenced without a null check, so this throws when Credentials is null; every caller
		/// in this class invokes it inside a try.
		/// </summary>
		public string GetHeader()
		{
			return "{\"type\":\"jwt\", \"appId\":\"" + ConfigManager.ConfigInstance.AppId + "\", \"securityValue\":\"" + ConsoleCredentialsManager.Credentials.JwtToken + "\"}";
		}

		/// <summary>
		/// Returns subscriptions sorted by Description, case-insensitively under the invariant
		/// culture. An unregistered instance or a false Result gives an empty list after logging,
		/// and a missing Content array gives one silently. An exception gives null, so callers see
		/// both empty and null.
		/// </summary>
		public async Task<List<SubscriptionInfo>> GetSubscriptionsForInstance()
		{
			List<SubscriptionInfo> subscriptions = new List<SubscriptionInfo>();
			if (instanceInfo == null)
			{
				LogManager.LogMessage("Error during GetSubscriptionsForInstance, Instance not registered.", workspaceFolder, LogMessageType.Error);
				return subscriptions;
			}
			var url = Url.Combine(ConfigManager.ConfigInstance.ProvisioningApiUrl, "subscriptionsforinstance/" + instanceInfo?.InstanceKey + "/True");

			using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
			{
				try
				{
					// Adds the JSON text as-is, without the header-format parsing that Add
					// performs.
					request.Headers.TryAddWithoutValidation("Authorization", GetHeader());
					using (HttpClient httpClient = new HttpClient())
					{
						HttpResponseMessage response = await httpClient.SendAsync(request);
						response.EnsureSuccessStatusCode();

						var responseContent = JObject.Parse(await response.Content.ReadAsStringAsync());
						bool result = responseContent["Result"].Value<bool>();
						string message = responseContent["Message"].Value<string>();
						if (!result)
						{
							LogManager.LogMessage($"GetSubscriptionsForInstance failed. Message: {message}", workspaceFolder, LogMessageType.Error);
							return subscriptions;
						}

						var contentArray = responseContent.GetValue("Content") as JArray;
						if (contentArray == null)
							return subscriptions;

						foreach (var record in contentArray)
						{
							subscriptions.Add(new SubscriptionInfo
							{
								SubscriptionKey = record["SubscriptionKey"]?.ToString(),
								Description = record["Description"]?.ToString()
							});
						}
						subscriptions.Sort((x, y) => string.Compare(x.Description, y.Description, StringComparison.InvariantCultureIgnoreCase));

						return subscriptions;
					}
				}
				catch (Exception exc)
				{
					LogManager.LogMessage("Error retrieving subscriptions for instance: " + exc.Message, workspaceFolder, LogMessageType.Error);
				}
				return null;
			}
		}

		/// <summary>
		/// Returns null for an empty key without making a request. It also returns null when the
		/// API reports failure, after logging its Message, or when anything throws. Otherwise
		/// Content is deserialized into SubscriptionDatabase.
		/// </summary>
		public async Task<SubscriptionDatabase> GetSubscriptionDatabase(string subscriptionKey)
		{
			if (string.IsNullOrEmpty(subscriptionKey))
			{
				return null;
			}

			var url = Url.Combine(ConfigManager.ConfigInstance.ProvisioningApiUrl, "databases/" + instanceInfo?.InstanceKey + "/" + subscriptionKey + "/");

			using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
			{
				try
				{
					request.Headers.TryAddWithoutValidation("Authorization", GetHeader());

					using (HttpClient httpClient = new HttpClient())
					{
						HttpResponseMessage response = await httpClient.SendAsync(request);
						response.EnsureSuccessStatusCode();
						var responseContent = JObject.Parse(await response.Content.ReadAsStringAsync());
						bool result = responseContent["Result"].Value<bool>();
						string message = responseContent["Message"].Value<string>();
						if (result)
						{
							return JsonConvert.DeserializeObject<SubscriptionDatabase>(responseContent.GetValue("Content")?.ToString());
						}
						else
						{
							LogManager.LogMessage(message, workspaceFolder, LogMessageType.Error);
							return null;
						}
					}
				}
				catch (Exception exc)
				{
					LogManager.LogMessage("Error retrieving info for subscription database: " + exc.Message, workspaceFolder, LogMessageType.Error);
				}
				return null;
			}
		}
		public async Task<GenericResponse> InsertSubscriptionDataBase(SubscriptionDatabase subscriptionDatabase)
		{
			var url = Url.Combine(ConfigManager.ConfigInstance.ProvisioningApiUrl, "database/save");

			try
			{
				using (HttpClient httpClient = new HttpClient())
				{
					// Putting the header on DefaultRequestHeaders matches a per-request header
					// here, since this client sends one post and is then disposed.
					httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", GetHeader());
					var inputContent = new StringContent(JsonConvert.SerializeObject(subscriptionDatabase), Encoding.UTF8, "application/json");

					HttpResponseMessage response = await httpClient.PostAsync(url, inputContent);
					response.EnsureSuccessStatusCode();
					var content = JObject.Parse(await response.Content.ReadAsStringAsync());
					bool result = content["Result"].Value<bool>();
					string message = content["Message"].Value<string>();
					return new GenericResponse
					{
						Result = result,
						Messages = message
					};
				}
			}
			catch (Exception exc)
			{
				var mess = "Error retrieving info for subscription database: " + exc.Message + " " + exc.StackTrace;
				LogManager.LogMessage(mess, workspaceFolder, LogMessageType.Error);
				return new GenericResponse
				{
					Result = false,
					Messages = mess
				};
			}
		}

		/// <summary>
		/// Sends the instance key, subscription key and name with both database-delete flags false
		/// and the console account name. Exceptions become Result false with the message and stack
		/// trace.
		/// </summary>
		public async Task<GenericResponse> DeleteSubscription(string subscriptionKey, string name)
		{
			var url = Url.Combine(ConfigManager.ConfigInstance.ProvisioningApiUrl, "database/delete/" + subscriptionKey);

			try
			{
				using (HttpClient httpClient = new HttpClient())
				{
					httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", GetHeader());
					var deleteObject = new DeleteSubscription
					{
						Database = new DeleteDatabaseClass
						{
							InstanceKey = instanceInfo?.InstanceKey,
							SubscriptionKey = subscriptionKey,
							Name = name
						},
						DeleteParameters = new DeleteParametersClass
						{
							DeleteDMSDatabase = false,
							DeleteERPDatabase = false
						},
						AccountName = ConsoleCredentialsManager.Credentials?.AccountName
					};
					var inputContent = new StringContent(JsonConvert.SerializeObject(deleteObject), Encoding.UTF8, "application/json");
					HttpResponseMessage response = await httpClient.PostAsync(url, inputContent);
					response.EnsureSuccessStatusCode();
					var content = JObject.Parse(await response.Content.ReadAsStringAsync());
					bool result = content["Result"].Value<bool>();
					string message = content["Message"].Value<string>();
					return new GenericResponse
					{
						Result = result,
						Messages = message
					};
				}
			}
			catch (Exception exc)
			{
				var mess = "Error retrieving info for subscription database: " + exc.Message + " " + exc.StackTrace;
				LogManager.LogMessage(mess, workspaceFolder, LogMessageType.Error);
				return new GenericResponse
				{
					Result = false,
					Messages = mess
				};
			}
		}
	}
}

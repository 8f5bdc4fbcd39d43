/*
 * Wraps a database-management web service reached at preferences.DotnetDBMngUrl. Each method
 * builds a JSON request from a SubscriptionDatabase or a caller-supplied payload, sends it with a
 * fresh HttpClient, and reads the reply's Result and Message fields into a response object. The
 * two constructor fields are the only shared state, and instanceInfo supplies the InstanceKey
 * stamped into every DatabaseClass built here. Structure checks, upgrades and configuration
 * lookups catch errors and log them to the workspace folder. The other calls let HTTP and parsing
 * exceptions reach the caller.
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
	public class MDMWrapper
	{
		private SingleWorkspacePreferences preferences;
		/// <summary>
		/// May be null; requests then carry a null InstanceKey instead of failing.
		/// </summary>
		private InstanceInfo instanceInfo;
		public MDMWrapper(SingleWorkspacePreferences preferences, InstanceInfo instanceInfo)
		{
			this.preferences = preferences;
			this.instanceInfo = instanceInfo;
		}
		/// <summary>
		/// Asks the service to check the subscription database's structure and flattens the reply
		/// into one text: the top-level Message, then each Content entry's Message, each followed
		/// by Environment.NewLine. Any failure, including a non-success status or an unexpected
		/// reply shape, is logged and returned as Result false with the exception message and stack
		/// trace.
		/// </summary>
		internal async Task<CheckStructureResponse> CheckStructure(SubscriptionDatabase subscriptionDatabase, string workspaceFolder)
		{
			try
			{
				var url = Url.Combine(preferences.DotnetDBMngUrl, "api/database/checkstructure");
				var checkstructureClass = new CheckstructureClass
				{
					InstanceKey = instanceInfo?.InstanceKey,
					SubscriptionKey = subscriptionDatabase.SubscriptionKey,
					Dbname = subscriptionDatabase.Dbname,
					Dbowner = subscriptionDatabase.Dbowner,
					Dbpassword = subscriptionDatabase.Dbpassword,
					Dbserver = subscriptionDatabase.Dbserver,
					Name = subscriptionDatabase.Name,
					Provider = subscriptionDatabase.Provider
				};
				using (HttpClient httpClient = new HttpClient())
				{
					var inputContent = new StringContent(JsonConvert.SerializeObject(checkstructureClass), Encoding.UTF8, "application/json");

					HttpResponseMessage response = await httpClient.PostAsync(url, inputContent);
					// Throws HttpRequestException on a non-2xx status, which the catch below turns
					// into a failed response.
					response.EnsureSuccessStatusCode();
					var content = JObject.Parse(await response.Content.ReadAsStringAsync());
					bool result = content["Result"].Value<bool>();

					var contentArray = content["Content"] as JArray;
					// A missing top-level Message concatenates as an empty string, so the text
					// then starts with a bare newline. Example: Message "Differences" with Content
					// entries "A" and "B" gives the lines Differences, A and B, each ending in a
					// newline.
					var messages = content["Message"]?.Value<string>() + Environment.NewLine;
					foreach (var entry in contentArray)
					{
						var contentValue = entry as JObject;
						messages = messages + contentValue["Message"].Value<string>() + Environment.NewLine;
					}

					return new CheckStructureResponse
					{
						Result = result,
						Messages = messages
					};
				}
			}
			catch (Exception exc)
			{
				var mess = "Error during CheckStructure: " + exc.Message + " " + exc.StackTrace;
				LogManager.LogMessage(mess, workspaceFolder, LogMessageType.Error);
				return new CheckStructureResponse
				{
					Result = false,
					Messages = mess
				};
			}
		}

		/// <summary>
		/// Sends the same connection fields as CheckStructure, wrapped in a DatabaseClass, with
		/// ImportConfiguration fixed to "Basic" and no default data. AccountName comes from the
		/// static console credentials and is null when Credentials is null. Errors are logged and
		/// returned as Result false.
		/// </summary>
		internal async Task<UpgradeStructureResponse> UpgradeStructure(SubscriptionDatabase subscriptionDatabase, string workspaceFolder)
		{
			try
			{
				var url = Url.Combine(preferences.DotnetDBMngUrl, "api/database/upgradestructure");
				var databaseClass = new DatabaseClass
				{
					InstanceKey = instanceInfo?.InstanceKey,
					SubscriptionKey = subscriptionDatabase.SubscriptionKey,
					Dbname = subscriptionDatabase.Dbname,
					Dbowner = subscriptionDatabase.Dbowner,
					Dbpassword = subscriptionDatabase.Dbpassword,
					Dbserver = subscriptionDatabase.Dbserver,
					Name = subscriptionDatabase.Name,
					Provider = subscriptionDatabase.Provider
				};
				var upgradeStructureClass = new UpgradeStructureClass
				{
					Database = databaseClass,
					AccountName = ConsoleCredentialsManager.Credentials?.AccountName,
					ImportConfiguration = "Basic",
					ImportDefaultData = false
				};

				using (HttpClient httpClient = new HttpClient())
				{
					// Raises the timeout from HttpClient's 100-second default to ten minutes. A
					// slower reply ends in a TaskCanceledException, which the catch reports as a
					// failure.
					httpClient.Timeout = new TimeSpan(0, 10, 0);
					var inputContent = new StringContent(JsonConvert.SerializeObject(upgradeStructureClass), Encoding.UTF8, "application/json");

					HttpResponseMessage response = await httpClient.PostAsync(url, inputContent);
					response.EnsureSuccessStatusCode();
					var content = JObject.Parse(await response.Content.ReadAsStringAsync());
					bool result = content["Result"].Value<bool>();
					string message = content["Message"].Value<string>();

					return new UpgradeStructureResponse
					{
						Result = result,
						Message = message
					};
				}
			}
			catch (Exception exc)
			{
				var mess = "Error during UpgradeStructure: " + exc.Message + " " + exc.StackTrace;
				LogManager.LogMessage(mess, workspaceFolder, LogMessageType.Error);
				return new UpgradeStructureResponse
				{
					Result = false,
					Message = mess
				};
			}
		}

		/// <summary>
		/// Sends Database as an empty string, so only provider, server and login details go out.
		/// There is no catch: a non-success status, a timeout or a malformed reply reaches the
		/// caller as an exception.
		/// </summary>
		internal async Task<GenericResponse> TestConnection(string workspaceFolder, string provider, string server, string login, string password)
		{
			var url = Url.Combine(preferences.DotnetDBMngUrl, "api/database/testconnection");

			var adminCredentialsClass = new AdminCredentialsClass
			{
				Provider = provider,
				Server = server,
				Database = "",
				Login = login,
				Password = password,
			};
			using (HttpClient httpClient = new HttpClient())
			{
				var inputContent = new StringContent(JsonConvert.SerializeObject(adminCredentialsClass), Encoding.UTF8, "application/json");

				HttpResponseMessage response = await httpClient.PostAsync(url, inputContent);
				response.EnsureSuccessStatusCode();
				var content = JObject.Parse(await response.Content.ReadAsStringAsync());
				bool result = content["Result"].Value<bool>();
				string message = content["Message"].Value<string>();

				return new GenericResponse
				{
					Result = result,
					Messages = message,
				};
			}
		}

		/// <summary>
		/// Returns the SubscriptionDatabase deserialized from Content.Database. When Result is
		/// false it logs the service's Code, Message and HTTP status and returns null. It also
		/// returns null, without logging, when Content or Content.Database is not a JSON object.
		/// HTTP and parsing errors are not caught.
		/// </summary>
		public async Task<SubscriptionDatabase> ConfigureNewSubscription(string instanceKey, ConfigureNewSubscriptionClass configureNewSubscriptionClass, string workspaceFolder, ElteraApplication elteraApplication)
		{
			// DevelopmentRedist selects the /onprem endpoint; every other ElteraApplication value
			// uses the base route.
			var controller = elteraApplication == ElteraApplication.DevelopmentRedist ? "api/database/configurenewsubscription/onprem" : "api/database/configurenewsubscription";
			var url = Url.Combine(preferences.DotnetDBMngUrl, controller);
			using (HttpClient httpClient = new HttpClient())
			{
				httpClient.Timeout = new TimeSpan(0, 10, 0);
				var inputContent = new StringContent(JsonConvert.SerializeObject(configureNewSubscriptionClass), Encoding.UTF8, "application/json");

				HttpResponseMessage response = await httpClient.PostAsync(url, inputContent);
				response.EnsureSuccessStatusCode();
				var content = JObject.Parse(await response.Content.ReadAsStringAsync());

				var message = content["Message"]?.Value<string>();
				// Null-conditional reads keep a reply without Code or Message from throwing before
				// Result is checked; code is then a null int? and prints as empty in the log line.
				var code = content["Code"]?.Value<int>();
				bool result = content["Result"].Value<bool>();
				if (result == false)
				{
					LogManager.LogMessage($"ConfigureNewSubscription error code: {code}, {message}, http status code: {response.StatusCode}", workspaceFolder, LogMessageType.Error);
					return null;
				}
				var contentValue = content.GetValue("Content") as JObject;
				if (contentValue == null)
					return null;

				var databaseValue = contentValue?.GetValue("Database") as JObject;
				if (databaseValue == null)
					return null;

				// Re-serializes the Database object to text and lets JsonConvert map its
				// properties onto SubscriptionDatabase by name.
				return JsonConvert.DeserializeObject<SubscriptionDatabase>(databaseValue.ToString());
			}
		}

		/// <summary>
		/// Posts the caller's DatabaseClass unchanged and relays Result and Message. InstanceKey is
		/// whatever the caller set, and exceptions propagate.
		/// </summary>
		public async Task<GenericResponse> DeleteSubscriptionObjects(DatabaseClass databaseClass)
		{
			var url = Url.Combine(preferences.DotnetDBMngUrl, "api/database/deleteobjects");

			using (HttpClient httpClient = new HttpClient())
			{
				var inputContent = new StringContent(JsonConvert.SerializeObject(databaseClass), Encoding.UTF8, "application/json");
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

		/// <summary>
		/// Follows the DeleteSubscriptionObjects pattern for the deletecontents endpoint, with the
		/// default timeout and no catch.
		/// </summary>
		public async Task<GenericResponse> DeleteSubscriptionContent(DeleteDatabaseContentClass databaseClass, string workspaceFolder)
		{
			var url = Url.Combine(preferences.DotnetDBMngUrl, "api/database/deletecontents");

			using (HttpClient httpClient = new HttpClient())
			{
				var inputContent = new StringContent(JsonConvert.SerializeObject(databaseClass), Encoding.UTF8, "application/json");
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
		/// <summary>
		/// Requests an XML export with SaveInDockerVolume set. Only Result and Message are read
		/// from the reply, so no exported data comes back to the caller.
		/// </summary>
		public async Task<GenericResponse> ExportToZip(SubscriptionDatabase subscriptionDatabase)
		{
			var url = Url.Combine(preferences.DotnetDBMngUrl, "api/database/export");
			var exportDataClass = new ExportDataClass
			{
				Database = new DatabaseClass
				{
					InstanceKey = instanceInfo?.InstanceKey,
					SubscriptionKey = subscriptionDatabase.SubscriptionKey,
					Dbname = subscriptionDatabase.Dbname,
					Dbowner = subscriptionDatabase.Dbowner,
					Dbpassword = subscriptionDatabase.Dbpassword,
					Dbserver = subscriptionDatabase.Dbserver,
					Name = subscriptionDatabase.Name,
					Provider = subscriptionDatabase.Provider
				},
				AccountName = ConsoleCredentialsManager.Credentials?.AccountName,
				FormatType = "xml",
				SaveInDockerVolume = true
			};

			using (HttpClient httpClient = new HttpClient())
			{
				var inputContent = new StringContent(JsonConvert.SerializeObject(exportDataClass), Encoding.UTF8, "application/json");
				// Must stay before the first request, because HttpClient throws
				// InvalidOperationException when Timeout is changed after it has started sending.
				httpClient.Timeout = new TimeSpan(0, 5, 0);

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

		/// <summary>
		/// Names the file to load from the Docker volume through ImportKey, mirroring the volume
		/// flag ExportToZip sets. The two bools go straight into ImportParameters, and NoOptional
		/// is always true.
		/// </summary>
		public async Task<GenericResponse> ImportDataFromZip(SubscriptionDatabase subscriptionDatabase, string fileName, bool overWriteRecord, bool deleteTableContent)
		{
			var url = Url.Combine(preferences.DotnetDBMngUrl, "api/database/import/custom");
			var importDataClass = new ImportDataClass
			{
				Database = new DatabaseClass
				{
					InstanceKey = instanceInfo?.InstanceKey,
					SubscriptionKey = subscriptionDatabase.SubscriptionKey,
					Dbname = subscriptionDatabase.Dbname,
					Dbowner = subscriptionDatabase.Dbowner,
					Dbpassword = subscriptionDatabase.Dbpassword,
					Dbserver = subscriptionDatabase.Dbserver,
					Name = subscriptionDatabase.Name,
					Provider = subscriptionDatabase.Provider,
				},
				ImportParameters = new ImportParametersClass
				{
					OverwriteRecord = overWriteRecord,
					DeleteTableContext = deleteTableContent,
					NoOptional = true
				},
				AccountName = ConsoleCredentialsManager.Credentials?.AccountName,
				ImportKey = fileName,
				LoadFromDockerVolume = true
			};

			using (HttpClient httpClient = new HttpClient())
			{
				var inputContent = new StringContent(JsonConvert.SerializeObject(importDataClass), Encoding.UTF8, "application/json");
				httpClient.Timeout = new TimeSpan(0, 5, 0);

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

		/// <summary>
		/// Selects what to import through the URL path instead of an ImportKey: the enum value
		/// lowercased, then iso, then configuration. Example: a member named Sample with iso "it"
		/// and configuration "Basic" posts to api/database/import/sample/it/Basic.
		/// </summary>
		public async Task<GenericResponse> ImportData(ImportDataEnum importDataEnum, SubscriptionDatabase subscriptionDatabase, string iso, string configuration, bool overWriteRecord, bool deleteTableContent)
		{
			var url = Url.Combine(preferences.DotnetDBMngUrl, "api/database/import/" + importDataEnum.ToString().ToLower() + "/" + iso + "/" + configuration);
			var importDataClass = new ImportDataClass
			{
				Database = new DatabaseClass
				{
					InstanceKey = instanceInfo?.InstanceKey,
					SubscriptionKey = subscriptionDatabase.SubscriptionKey,
					Dbname = subscriptionDatabase.Dbname,
					Dbowner = subscriptionDatabase.Dbowner,
					Dbpassword = subscriptionDatabase.Dbpassword,
					Dbserver = subscriptionDatabase.Dbserver,
					Name = subscriptionDatabase.Name,
					Provider = subscriptionDatabase.Provider,
				},
				ImportParameters = new ImportParametersClass
				{
					OverwriteRecord = overWriteRecord,
					DeleteTableContext = deleteTableContent,
					NoOptional = true
				},
				AccountName = ConsoleCredentialsManager.Credentials?.AccountName
			};
			using (HttpClient httpClient = new HttpClient())
			{
				var inputContent = new StringContent(JsonConvert.SerializeObject(importDataClass), Encoding.UTF8, "application/json");
				httpClient.Timeout = new TimeSpan(0, 5, 0);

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

		/// <summary>
		/// Turns each property of the reply's Content object into a Configuration, with the
		/// property name as Name and its string array as ConfigurationList. Example: Content
		/// {"Basic":["a","b"]} gives one Configuration named Basic with two entries. Returns null
		/// when Content is absent or not an object, and on any logged error. An empty Content
		/// object yields an empty list.
		/// </summary>
		public async Task<List<Configuration>> GetConfigurations(string configType, string iso, string workspaceFolder)
		{
			var configurations = new List<Configuration>();
			var url = Url.Combine(preferences.DotnetDBMngUrl, "api/database/configurations/" + configType + "/" + iso + "/");
			using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
			{
				try
				{
					using (HttpClient httpClient = new HttpClient())
					{
						HttpResponseMessage response = await httpClient.SendAsync(request);
						response.EnsureSuccessStatusCode();
						var content = JObject.Parse(await response.Content.ReadAsStringAsync());
						var contentValue = content.GetValue("Content") as JObject;
						if (contentValue == null)
							return null;

						foreach (var item in contentValue)
						{
							// Throws if a value is not an array of strings; the catch then
							// discards everything gathered so far.
							var value = item.Value.ToObject<List<string>>();
							configurations.Add(new Configuration
							{
								Name = item.Key,
								ConfigurationList = value
							});
						}
						return configurations;
					}
				}
				catch (Exception exc)
				{
					LogManager.LogMessage("Error retrieving subscriptions for instance: " + exc.Message, workspaceFolder, LogMessageType.Error);
				}
				return null;
			}
		}
	}
}

/*
 * Builds, sends and reads HTTP calls to the configured server for device activation, messages,
 * logbook periods, entries and violations, snapshots, inspections, database export and device
 * details, plus one reverse-geocoding lookup. Most operations share one shape: demo mode, where
 * checked, returns Ok without a request, and an offline device gets NoInternetConnection.
 * Otherwise CreateNewRequest builds an authenticated WebRequest, WriteJsonToRequest writes the
 * body, a GetResponse or GetJsonResponse helper reads the reply, and a parse helper fills the
 * result model. A WebException goes through HandleWebException, which maps the HTTP status to a
 * result status; any other exception, including the NullReferenceException thrown for an empty
 * body, goes through HandleException as status Exception. Calls share no state beyond the injected
 * services, and the passphrase is read from the key store for each request.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Globalization;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Http;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.NZ.Managers.Converters;
using MelreNex.Core.Shared.Http.Requests;
using MelreNex.Core.Shared.Http.Responses;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Converters;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Utils.Interfaces;
using Driver.Core;
using Microsoft.AppCenter.Analytics;
using System.Net.Http;
using System.Json;
using Driver.Core.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MelreNex.Core.NZ.Managers
{
	/// <summary>
	/// Every operation reports its outcome in a WebServiceResult model rather than throwing.
	/// Callers must therefore check WebServiceResultStatus, and check Success where an operation
	/// sets it.
	/// </summary>
	public class WebServiceManager : Interfaces.IWebServiceManager
	{
		/// <summary>
		/// Logger tag. Of the log calls here, only UpdateNotificationID passes it; the others pass
		/// null.
		/// </summary>
		private const string TAG = "WebServiceManager";

		private readonly IAppConfigurationManager _appConfigurationManager;
		private readonly ILogger _logger;
		private readonly ICommonFunctions _commonFunctions;
		private readonly IAppSettingsManager _appSettingsManager;
		private readonly ITimeManager _timeManager;
		private readonly IAppCenterUtils _appCenterUtils;
		private readonly IDeviceModel _deviceModel;
		private readonly IKeyStoreManager _keyStoreManager;

		/// <summary>
		/// Read from configuration on each request rather than cached. Relative paths such as
		/// "ping" are joined to it with no separator, so the base value must already end with the
		/// slash those paths need.
		/// </summary>
		private string BaseGARROTOServerUrl
		{
			get { return _appConfigurationManager.BaseServerUrl; }
		}

		public WebServiceManager(IAppConfigurationManager appConfigurationManager, IKeyStoreManager keyStoreManager,
			ILogger logger, ICommonFunctions commonFunctions, IAppSettingsManager appSettingsManager,
			ITimeManager timeManager, IAppCenterUtils appCenterUtils, IDeviceModel deviceModel)
		{
			_appConfigurationManager = appConfigurationManager;
			_logger = logger;
			_commonFunctions = commonFunctions;
			_appSettingsManager = appSettingsManager;
			_timeManager = timeManager;
			_appCenterUtils = appCenterUtils;
			_deviceModel = deviceModel;

			_keyStoreManager = keyStoreManager;
		}

		/// <summary>
		/// Overwrites the identity fields from the local device model, whatever the server
		/// returned, and blanks AuthenticationToken. RefreshActivation calls it on each path,
		/// including offline and failure, so the returned model always names this device.
		/// </summary>
		private void SetCommonDeviceActivationAttributes(DeviceActivationModel activationData)
		{
			activationData.AuthenticationToken = string.Empty;
			activationData.DeviceID = _deviceModel.DeviceID;
			activationData.DeviceMake = _deviceModel.DeviceMake;
			activationData.DeviceModel = _deviceModel.DeviceModelType;
			activationData.RegistrationID = DeviceManager.GetNotificationID();
		}

		/// <summary>
		/// Task.Run moves the blocking HttpWebRequest work off the caller's thread. Unlike most
		/// operations, this one does not check demo mode. On success the parsed model is marked
		/// active and given the stored passphrase. On a failure IsActive is false and Passphrase is
		/// empty. When offline, a fresh model is returned with only the device fields set.
		/// </summary>
		public async Task<WebServiceResultDataModel<DeviceActivationModel>> RefreshActivation()
		{
			return await Task.Run(delegate
			{
				var activationModel = new DeviceActivationModel();
				var refreshActivationResult = new WebServiceResultDataModel<DeviceActivationModel>();

				if (!_deviceModel.IsOnline)
				{
					refreshActivationResult.WebServiceResult.WebServiceResultStatus =
					WebServiceResultStatus.NoInternetConnection;
				}
				else
				{
					var httpWebRequest = CreateNewRequest("refreshactivation", "GET");

					try
					{
						// A single argument binds to the JsonObject overload, which returns null
						// for a 204 No Content. That null reaches the throw below and is reported
						// as status Exception, not Ok.
						var jsonResponse = GetJsonResponse(httpWebRequest);
						if (jsonResponse != null)
						{
							// Whatever the converter puts in Passphrase is replaced by the
							// key-store value, the same one CreateNewRequest sends as the Basic
							// credential.
							var passphrase = _keyStoreManager.GetValue(AuthUtil.KEY_PASSPHRASE, string.Empty);

							var activationModelJsonConverter = new ActivationModelJsonConverter();
							activationModel = activationModelJsonConverter.fromJson(jsonResponse);
							activationModel.Passphrase = passphrase;
							activationModel.IsActive = true;
							refreshActivationResult.WebServiceResult.WebServiceResultStatus = WebServiceResultStatus.Ok;
						}
						else
						{
							throw new NullReferenceException("JSON Response is null");
						}
					}
					catch (WebException exception)
					{
						refreshActivationResult.WebServiceResult =
														HandleWebException(exception, "Error in web request in Refresh Activation");
						activationModel.IsActive = false;
						activationModel.Passphrase = string.Empty;
					}
					catch (Exception ex)
					{
						refreshActivationResult.WebServiceResult = HandleException(ex, "Error while forming Refresh Activation");
						activationModel.IsActive = false;
						activationModel.Passphrase = string.Empty;
					}
				}

				SetCommonDeviceActivationAttributes(activationModel);
				refreshActivationResult.Data = activationModel;

				return refreshActivationResult;
			});
		}

		/// <summary>
		/// The query is appended after "message?" without escaping. The caller must therefore pass
		/// an already encoded query, such as "a=1&amp;b=2". In demo mode the call returns Ok and
		/// leaves DataSet as constructed.
		/// </summary>
		public WebServiceResultDataSetModel<MessageModel> GetMessagesByQueryString(string query)
		{
			var messagesResult = new WebServiceResultDataSetModel<MessageModel>();

			if (_appSettingsManager.IsDemoModeActive)
			{
				messagesResult.WebServiceResult.WebServiceResultStatus = WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				messagesResult.WebServiceResult.WebServiceResultStatus = WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				var httpWebRequest = CreateNewRequest("message?" + query, "GET");

				try
				{
					var jsonResponse = GetJsonResponse(httpWebRequest);

					if (jsonResponse != null)
					{
						// Check for totalResultCount is greater than zero since results field could contain empty array.
						if ((int)jsonResponse["totalResultCount"] > 0 && jsonResponse["results"] != null)
							ParseGetMessagesByQueryStringJSON(jsonResponse, messagesResult);

						// Ok is set only after parsing. If even one message fails to parse,
						// HandleInnerExceptions throws, so the call reports Exception even though
						// DataSet already holds the messages that did parse.
						messagesResult.WebServiceResult.WebServiceResultStatus = WebServiceResultStatus.Ok;
					}
					else
					{
						throw new NullReferenceException("JSON Response is null");
					}
				}
				catch (WebException exception)
				{
					messagesResult.WebServiceResult =
																	HandleWebException(exception, "Error in web request Get Messages By Query String");
				}
				catch (Exception ex)
				{
					messagesResult.WebServiceResult =
																	HandleException(ex, "Error while forming Get Messages By Query String");
				}
			}

			return messagesResult;
		}

		/// <summary>
		/// Posts all messages in one body. The call counts as a failure unless the server's
		/// totalResultCount equals the number sent. For example, 3 sent with 2 reported gives
		/// status Exception, while DataSet still holds the 2 parsed results.
		/// </summary>
		public WebServiceResultDataSetModel<SendMessageResultModel> SendAllMessages(List<MessageModel> messagesToSend)
		{
			var sendMessagesResult = new WebServiceResultDataSetModel<SendMessageResultModel>();

			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Faking post new message success", LogLevel.Info, null);
				sendMessagesResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				sendMessagesResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					// "message?".Trim('?') gives "message", the same resource the GET uses, here
					// without a query.
					var httpWebRequest = CreateNewRequest("message?".Trim('?'), "POST");
					// FormJSONAsString logs and leaves out messages it cannot serialise, so the
					// body can hold fewer items than messagesToSend. The count check below still
					// compares against the full list.
					WriteJsonToRequest(httpWebRequest, FormJSONAsString(messagesToSend));

					var jsonResponse = GetJsonResponse(httpWebRequest);

					if (jsonResponse != null)
					{
						// ParseSendAllMessagesJSON returns the server's totalResultCount, not the
						// number of results it parsed.
						if (ParseSendAllMessagesJSON(jsonResponse, sendMessagesResult) != messagesToSend.Count)
							throw new Exception("Result count not equal to send count.");

						sendMessagesResult.WebServiceResult.WebServiceResultStatus =
																										WebServiceResultStatus.Ok;
					}
					else
					{
						throw new NullReferenceException("JSON Response is null");
					}
				}
				catch (WebException exception)
				{
					sendMessagesResult.WebServiceResult =
																	HandleWebException(exception, "Error in web request in Send All Messages");
				}
				catch (Exception ex)
				{
					sendMessagesResult.WebServiceResult =
																	HandleException(ex, "Error while forming Send All Messages");
				}
			}

			return sendMessagesResult;
		}

		/// <summary>
		/// A PUT whose reply body is never read. Only the HTTP status decides the outcome, because
		/// GetResponse rethrows a non-success status as a WebException.
		/// </summary>
		public WebServiceResultDataSetModel<MessageModel> UpdateMessagesRemoteStatus(List<MessageModel> messagesForUpdate)
		{
			var sentMessageStatusResult = new WebServiceResultDataSetModel<MessageModel>();

			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Faking update message remote status", LogLevel.Info, null);
				sentMessageStatusResult.WebServiceResult.WebServiceResultStatus =
											WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				sentMessageStatusResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					var httpWebRequest = CreateNewRequest("message?".Trim('?'), "PUT");
					// Captured before FormJsonAsStringUpdateStatus runs, because that method
					// removes entries it cannot serialise from this same list.
					var messagesForUpdateCount = messagesForUpdate.Count;

					WriteJsonToRequest(httpWebRequest, FormJsonAsStringUpdateStatus(messagesForUpdate));

					GetResponse(httpWebRequest);

					// DataSet becomes the caller's own list object. If the body builder removed
					// any entry, its count differs from the count taken above, and the throw below
					// reports status Exception.
					sentMessageStatusResult.DataSet = messagesForUpdate;
					if (sentMessageStatusResult.DataSet.Count != messagesForUpdateCount)
						throw new Exception("Result count not equal to update count");

					sentMessageStatusResult.WebServiceResult.WebServiceResultStatus =
																										WebServiceResultStatus.Ok;
				}
				catch (WebException exception)
				{
					sentMessageStatusResult.WebServiceResult =
																HandleWebException(exception, "Error in web request in Update Messages Remote Status");
				}
				catch (Exception ex)
				{
					sentMessageStatusResult.WebServiceResult =
																HandleException(ex, "Error while forming Update Messages Remote Status");
				}
			}

			return sentMessageStatusResult;
		}

		/// <summary>
		/// Not gated by demo mode. notificationId is placed between quotes as plain text, with no
		/// JSON escaping, so it must not contain a quote or a backslash.
		/// </summary>
		public WebServiceResultModel UpdateNotificationID(string notificationId)
		{
			var updateNotificationIdWebServiceResult = new WebServiceResultModel();

			if (!_deviceModel.IsOnline)
			{
				updateNotificationIdWebServiceResult.WebServiceResultStatus =
																			WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					var jsonString = "{\"notificationId\":\"" + notificationId + "\"}";

					var httpWebRequest = CreateNewRequest("mobiledevice".Trim('?'), "PUT");
					// Device make and model are sent as extra headers on this call only. They are
					// added before WriteJsonToRequest because headers cannot change once the
					// request stream is open.
					httpWebRequest.Headers.Add("deviceMake", _deviceModel.DeviceMake);
					httpWebRequest.Headers.Add("deviceModel", _deviceModel.DeviceModelType);

					WriteJsonToRequest(httpWebRequest, jsonString);

					GetResponse(httpWebRequest);

					_logger.LogMessage("Updated Notification Id: " + notificationId, LogLevel.Debug, TAG);
					// Success is set to true only on this path. The failure paths replace the
					// whole model with one built by the handlers.
					updateNotificationIdWebServiceResult.Success = true;
					updateNotificationIdWebServiceResult.WebServiceResultStatus =
																					WebServiceResultStatus.Ok;
				}
				catch (WebException exception)
				{
					updateNotificationIdWebServiceResult =
																HandleWebException(exception, "Error in web request in Update Notification ID");
				}
				catch (Exception ex)
				{
					updateNotificationIdWebServiceResult =
																HandleException(ex, "Error while forming Update Notification ID");
				}
			}

			return updateNotificationIdWebServiceResult;
		}

		/// <summary>
		/// Gives the same result as GetRemoteLogbookPeriodByDriverAndDate without a date, copied
		/// into a new result object, so the query carries only driverId.
		/// </summary>
		public WebServiceResultDataModel<LogbookPeriod> GetActiveRemoteLogbookPeriodByDriverAndDate(long driverId)
		{
			var periodByDriverAndDateResult = GetRemoteLogbookPeriodByDriverAndDate(driverId);

			return new WebServiceResultDataModel<LogbookPeriod>
			{
				WebServiceResult = periodByDriverAndDateResult.WebServiceResult,
				Json = periodByDriverAndDateResult.Json,
				Data = periodByDriverAndDateResult.Data
			};
		}

		/// <summary>
		/// NotFound is passed as an allowed status, so a 404 is not treated as an error. Its body
		/// is returned instead: an empty body, like a 204, gives Data null with status Ok, while a
		/// non-empty 404 body is handed to the converter.
		/// </summary>
		public WebServiceResultDataModel<LogbookPeriod> GetRemoteLogbookPeriodByDriverAndDate(long driverId, DateTime? periodStartDate = null)
		{
			var periodByDriverAndDateResult = new WebServiceResultDataModel<LogbookPeriod>();

			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Faking get period", LogLevel.Info, null);

				periodByDriverAndDateResult.WebServiceResult.WebServiceResultStatus =
																WebServiceResultStatus.Ok;

			}
			else if (!_deviceModel.IsOnline)
			{
				periodByDriverAndDateResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				StringBuilder uri = new StringBuilder();
				uri.Append("logbookperiod").Append("");
				uri.Append("?driverId=").Append(driverId);
				if (periodStartDate.HasValue)
				{
					// The ISO-8601 text holds characters such as ':' that need escaping in a
					// query, so it is percent-escaped before being appended.
					uri.Append("&periodStartDate=").Append(Uri.EscapeDataString(DateUtil.ToIso8601Format(periodStartDate.Value)));
				}

				var httpWebRequest = CreateNewRequest(uri.ToString(), "GET");

				try
				{
					var jsonResponse = GetJsonResponse(httpWebRequest, HttpStatusCode.NotFound);
					if (!string.IsNullOrEmpty(jsonResponse))
					{
						periodByDriverAndDateResult.Data = LogbookJsonConverter<LogbookPeriod>.FromJson(jsonResponse);
					}
					else
					{
						periodByDriverAndDateResult.Data = null;
					}

					periodByDriverAndDateResult.WebServiceResult.WebServiceResultStatus = WebServiceResultStatus.Ok;
				}
				catch (WebException exception)
				{
					periodByDriverAndDateResult.WebServiceResult =
																	   HandleWebException(exception, "Error in web request in 'Get Active Period'");
				}
				catch (Exception ex)
				{
					periodByDriverAndDateResult.WebServiceResult =
																	   HandleException(ex, "Error while forming 'Get Active Period'");
				}
			}

			return periodByDriverAndDateResult;
		}

		/// <summary>
		/// Reads the "entries" array from the reply. A 204 makes GetResponseAsJson return null, and
		/// JObject.Parse then throws, so a 204 is reported as status Exception. A reply with no
		/// "entries" key hits the null branch, with the same result.
		/// </summary>
		public WebServiceResultDataSetModel<LogbookEntry> GetLogbookEntriesForPeriod(LogbookPeriod period)
		{
			WebServiceResultDataSetModel<LogbookEntry> logbookEntriesResult = new WebServiceResultDataSetModel<LogbookEntry>();

			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Faking get logbook entries success", LogLevel.Info, null);
				logbookEntriesResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				logbookEntriesResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					// Driver is nullable. GetValueOrDefault sends driverId=0 when it is unset,
					// instead of an empty value.
					var uri = $"logbookentry?driverId={period.Driver.GetValueOrDefault()}&periodId={period.Id}";
					var httpWebRequest = CreateNewRequest(uri, "GET");

					var jsonText = GetResponseAsJson(httpWebRequest);
					var jsonResponse = GetJArrayResponse(jsonText, "entries");

					if (jsonResponse != null)
					{
						ParseLogbookEntriesJson(jsonResponse, logbookEntriesResult);
						logbookEntriesResult.WebServiceResult.WebServiceResultStatus =
																										WebServiceResultStatus.Ok;
					}
					else
					{
						throw new NullReferenceException("JSON Response is null");
					}
				}
				catch (WebException exception)
				{
					logbookEntriesResult.WebServiceResult =
																	HandleWebException(exception, "Error in web request in 'Get Logbook Entries'");
				}
				catch (Exception ex)
				{
					logbookEntriesResult.WebServiceResult =
																	HandleException(ex, "Error while forming 'Get Logbook Entries'");
				}
			}

			return logbookEntriesResult;
		}

		/// <summary>
		/// Same flow as GetLogbookEntriesForPeriod, but reads the "violations" array. Each
		/// violation is converted into a LogbookEntry, so callers get the same element type from
		/// both methods.
		/// </summary>
		public WebServiceResultDataSetModel<LogbookEntry> GetLogbookViolationsForPeriod(LogbookPeriod period)
		{
			var logbookViolationEntriesResult = new WebServiceResultDataSetModel<LogbookEntry>();

			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Faking get logbook violation entries success", LogLevel.Info, null);
				logbookViolationEntriesResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				logbookViolationEntriesResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					var uri = $"logbookviolation?driverId={period.Driver.GetValueOrDefault()}&periodId={period.Id}";
					var httpWebRequest = CreateNewRequest(uri, "GET");

					var jsonText = GetResponseAsJson(httpWebRequest);
					var jsonResponse = GetJArrayResponse(jsonText, "violations");

					if (jsonResponse != null)
					{
						ParseLogbookViolationsJson(jsonResponse, logbookViolationEntriesResult);
						logbookViolationEntriesResult.WebServiceResult.WebServiceResultStatus =
																										WebServiceResultStatus.Ok;
					}
					else
					{
						throw new NullReferenceException("JSON Response is null");
					}
				}
				catch (WebException exception)
				{
					logbookViolationEntriesResult.WebServiceResult =
																	HandleWebException(exception, "Error in web request in 'Get Logbook Violations'");
				}
				catch (Exception ex)
				{
					logbookViolationEntriesResult.WebServiceResult =
																	HandleException(ex, "Error while forming 'Get Logbook Violations'");
				}
			}

			return logbookViolationEntriesResult;
		}

		/// <summary>
		/// Demo mode reports the driver as logged in. Online, the reply's keys are matched by name
		/// and unknown keys are ignored. Status is set to Ok before the loop, so a cast failure
		/// inside it is caught and replaces the result with status Exception.
		/// </summary>
		public WebServiceResultDataModel<LogbookSessionInfo> CheckLogbookDriverLogin(long driverId)
		{
			var logbookDriverLoginResult = new WebServiceResultDataModel<LogbookSessionInfo>();

			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Faking check of logbook login", LogLevel.Info, null);
				logbookDriverLoginResult.Data = new LogbookSessionInfo { IsLogggedIn = true, DriverId = driverId };
				logbookDriverLoginResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				logbookDriverLoginResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					// Interpolating the bool false gives "forcedLogin=False", since bool.ToString
					// is capitalised.
					var uri = $"loginsession?driverId={driverId}&forcedLogin={false}";
					var httpWebRequest = CreateNewRequest(uri, "GET");

					var jsonResponse = GetJsonResponse(httpWebRequest);

					if (jsonResponse != null)
					{
						var sessionInfo = new LogbookSessionInfo();
						logbookDriverLoginResult.Data = sessionInfo;
						logbookDriverLoginResult.WebServiceResult.WebServiceResultStatus = WebServiceResultStatus.Ok;

						foreach (string key in jsonResponse.Keys)
						{
							switch (key)
							{
								// The key must match the server's spelling exactly, including the
								// triple 'g'. Otherwise IsLogggedIn keeps its default.
								case "logggedIn":
									sessionInfo.IsLogggedIn = (bool)jsonResponse[key];
									break;
								case "driverId":
									sessionInfo.DriverId = (long)jsonResponse[key];
									break;
								case "deviceIdentifier":
									sessionInfo.DeviceIdentifier = (string)jsonResponse[key];
									break;
								case "wasValidUntil":
									var jsonValue = jsonResponse[key];
									// A JSON null comes back from the JsonObject indexer as a C#
									// null, so a null wasValidUntil leaves the property unset
									// instead of failing to parse.
									if (jsonValue != null)
									{
										sessionInfo.WasValidUntil = DateUtil.FromUtcIso8601Format((string)jsonValue);
									}
									break;
							}
						}
					}
					else
					{
						// A 204 or a non-HTTP response makes GetJsonResponse return null. This
						// call reports that as status Error, where most others report Exception.
						logbookDriverLoginResult.Data = null;
						logbookDriverLoginResult.WebServiceResult.WebServiceResultStatus =
														WebServiceResultStatus.Error;
					}
				}
				catch (WebException exception)
				{
					logbookDriverLoginResult.WebServiceResult =
																	HandleWebException(exception, "Error in web request in 'Logbook Driver Check Login'");
				}
				catch (Exception ex)
				{
					logbookDriverLoginResult.WebServiceResult =
																	HandleException(ex, "Error while forming 'Logbook Driver Check Login'");
				}
			}

			return logbookDriverLoginResult;
		}

		/// <summary>
		/// Reads the "value" field of the "ping" reply as a DateTime. In demo mode it returns the
		/// time manager's CurrentDateTime instead.
		/// </summary>
		public WebServiceResultDataModel<DateTime> GetServerTime()
		{
			var serverTimeResult = new WebServiceResultDataModel<DateTime>();

			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Faking check of logbook login", LogLevel.Info, null);
				serverTimeResult.Data = _timeManager.CurrentDateTime;
				serverTimeResult.WebServiceResult.WebServiceResultStatus =
																	WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				serverTimeResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					var httpWebRequest = CreateNewRequest("ping", "GET");

					var jsonText = GetResponseAsJson(httpWebRequest);

					JObject jsonResponse = null;
					if (jsonText != null)
					{
						jsonResponse = JObject.Parse(jsonText);
					}

					JToken value;
					// A null body (204) and a reply without "value" both give status Error, with
					// Data left at its default.
					if (jsonResponse != null && jsonResponse.TryGetValue("value", out value))
					{
						serverTimeResult.WebServiceResult.WebServiceResultStatus = WebServiceResultStatus.Ok;
						// ToUniversalTime treats a value whose Kind is Local or Unspecified as
						// device-local time before converting it to UTC.
						serverTimeResult.Data = value.Value<DateTime>().ToUniversalTime();
					}
					else
					{
						serverTimeResult.WebServiceResult.WebServiceResultStatus =
																						WebServiceResultStatus.Error;
					}
				}
				catch (WebException exception)
				{
					serverTimeResult.WebServiceResult =
																   HandleWebException(exception, "Error in web request in 'Logbook Check Server Time'");
				}
				catch (Exception ex)
				{
					serverTimeResult.WebServiceResult =
																   HandleException(ex, "Error while forming 'Logbook Check Server Time'");
				}
			}

			return serverTimeResult;
		}

		/// <summary>
		/// Posts a snapshot request built from the arguments. Any non-empty JSON object in reply
		/// counts as success; a 204 reply is reported as status Exception.
		/// </summary>
		public WebServiceResultModel SendLogbookSnapshotRequest(string orgCommonId, long driverId,
			string requestedBy, string email, string snapshotId, DateTime snapshotTime)
		{
			var result = new WebServiceResultModel();

			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Faking post logbook snapshot request success", LogLevel.Info, null);
				result.WebServiceResultStatus =
													WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				result.WebServiceResultStatus =
													WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				var request = CreateNewRequest("logbooksnapshot".Trim('?'), "POST");

				try
				{
					JsonObject json = new JsonObject();
					json["orgCommonId"] = orgCommonId;
					json["driverId"] = driverId;
					json["requestedBy"] = requestedBy;
					json["recipientEmail"] = email;
					// The snapshot time is sent in ISO-8601 text under the key requestedTime, not
					// as a raw DateTime.
					json["requestedTime"] = DateUtil.ToIso8601Format(snapshotTime);
					json["id"] = snapshotId;

					WriteJsonToRequest(request, json.ToString());
					var jsonResponse = GetJsonResponse(request);
					if (jsonResponse != null)
					{
						result.WebServiceResultStatus = WebServiceResultStatus.Ok;
					}
					else
					{
						throw new NullReferenceException("JSON Response is null");
					}
				}
				catch (WebException exception)
				{
					result =
														HandleWebException(exception, "Error in web request in 'Send Snapshot Request'");
				}
				catch (Exception ex)
				{
					result = HandleException(ex, "Error while forming 'Send Snapshot Request'");
				}
			}

			return result;
		}

		/// <summary>
		/// Sends one POST per distinct Driver. For example, periods for drivers 7, 7 and 9 give one
		/// request to drivers/7/syncs holding two periods and one to drivers/9/syncs. Json and
		/// FailedIds are overwritten on each pass, so the result keeps only the last driver's
		/// values. A failure stops any drivers not yet sent.
		/// </summary>
		public WebServiceResultDataSetModel<LogbookPeriod> SyncLogbookPeriods(List<LogbookPeriod> periodsToSend)
		{
			var logbookPeriodUpdateResult = new WebServiceResultDataSetModel<LogbookPeriod>();

			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Put logbook period success", LogLevel.Info, null);
				logbookPeriodUpdateResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				logbookPeriodUpdateResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					// ToDictionary rejects a null key. A period with a null Driver therefore
					// throws here, before any request is sent, and the call reports status
					// Exception.
					var periodsByDriver = periodsToSend.GroupBy(period => period.Driver).ToDictionary(periods => periods.Key, periods => periods);
					foreach (var periodByDriver in periodsByDriver)
					{
						var driverId = periodByDriver.Key;
						var uri = $"drivers/{driverId}/syncs";

						var httpWebRequest = CreateNewRequest(uri, "POST");
						var requestJson = LogbookJsonConverter<SyncRequest>.ToJson(new SyncRequest { Periods = periodByDriver.Value.ToList() });
						// The request body is kept on the result so callers can log or inspect
						// exactly what was sent.
						logbookPeriodUpdateResult.Json = requestJson;

						WriteJsonToRequest(httpWebRequest, requestJson);
						var jsonResponse = GetResponseAsJson(httpWebRequest);


						if (jsonResponse != null)
						{
							// The reply lists IDs that failed to sync. Only FailedPeriods is
							// copied here; the entry and violation syncs copy their own lists from
							// the same response type.
							var failureSyncResult = LogbookJsonConverter<FailureSyncResponse>.FromJson(jsonResponse);
							logbookPeriodUpdateResult.FailedIds = failureSyncResult.FailedPeriods;
							logbookPeriodUpdateResult.WebServiceResult.WebServiceResultStatus =
																											WebServiceResultStatus.Ok;
						}
						else
						{
							throw new NullReferenceException("JSON Response is null");
						}
					}
				}
				catch (WebException exception)
				{
					logbookPeriodUpdateResult.WebServiceResult =
																	HandleWebException(exception, "Error in web request in 'Send Updated Logbook Period'");
				}
				catch (Exception ex)
				{
					logbookPeriodUpdateResult.WebServiceResult =
																	HandleException(ex, "Error while forming 'Send Updated Logbook Period'");
				}
			}

			return logbookPeriodUpdateResult;
		}

		/// <summary>
		/// Posts all entries for the period's driver in one request to the same syncs endpoint used
		/// for periods, with only Entries set on the SyncRequest. Failed IDs come back in
		/// FailedEntries.
		/// </summary>
		public WebServiceResultDataSetModel<LogbookEntry> SyncLogbookEntries(LogbookPeriod period, List<LogbookEntry> entriesToSend)
		{
			var logbookEntryUpdateResult = new WebServiceResultDataSetModel<LogbookEntry>();

			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Faking post logbook entries success", LogLevel.Info, null);
				logbookEntryUpdateResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				logbookEntryUpdateResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					var uri = $"drivers/{period.Driver}/syncs";
					var httpWebRequest = CreateNewRequest(uri, "POST");
					var requestJson = LogbookJsonConverter<SyncRequest>.ToJson(new SyncRequest { Entries = entriesToSend });
					logbookEntryUpdateResult.Json = requestJson;

					WriteJsonToRequest(httpWebRequest, requestJson);
					var jsonResponse = GetResponseAsJson(httpWebRequest);

					if (jsonResponse != null )
					{
						var failureSyncResult = LogbookJsonConverter<FailureSyncResponse>.FromJson(jsonResponse);
						logbookEntryUpdateResult.FailedIds = failureSyncResult.FailedEntries;
						logbookEntryUpdateResult.WebServiceResult.WebServiceResultStatus =
																										WebServiceResultStatus.Ok;
					}
					else
					{
						throw new NullReferenceException("JSON Response is null");
					}
				}
				catch (WebException exception)
				{
					logbookEntryUpdateResult.WebServiceResult =
																	HandleWebException(exception, "Error in web request in 'Send Logbook Entries'");
				}
				catch (Exception ex)
				{
					logbookEntryUpdateResult.WebServiceResult =
																	HandleException(ex, "Error while forming 'Send Logbook Entries'");
				}
			}

			return logbookEntryUpdateResult;
		}

		/// <summary>
		/// Parses the whole text, then re-serialises and re-parses the named element. It returns
		/// null only when the key is absent. A key holding JSON null is a JValue, not null, so it
		/// reaches JArray.Parse and throws; so do non-object text and a non-array element.
		/// </summary>
		public JArray GetJArrayResponse(string jText, string elementName)
		{
			var result = JObject.Parse(jText);
			if (result != null && result[elementName] != null)
			{
				return JArray.Parse(result[elementName].ToString());
			}

			return null;
		}

		/// <summary>
		/// Virtual, so a subclass can replace violation syncing alone. It sends only Violations on
		/// the SyncRequest and copies FailedViolations from the reply.
		/// </summary>
		public virtual WebServiceResultDataSetModel<LogbookViolation> SyncLogbookViolations(LogbookPeriod period, List<LogbookViolation> entriesToSend)
		{
			var logbookEntryUpdateResult = new WebServiceResultDataSetModel<LogbookViolation>();

			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Faking post logbook violation entries success", LogLevel.Info, null);
				logbookEntryUpdateResult.WebServiceResult.WebServiceResultStatus =
													WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				logbookEntryUpdateResult.WebServiceResult.WebServiceResultStatus = WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					var uri = $"drivers/{period.Driver}/syncs";
					var httpWebRequest = CreateNewRequest(uri, "POST");
					var requestJson = LogbookJsonConverter<SyncRequest>.ToJson(new SyncRequest { Violations = entriesToSend });
					logbookEntryUpdateResult.Json = requestJson;

					WriteJsonToRequest(httpWebRequest, requestJson);
					var jsonResponse = GetResponseAsJson(httpWebRequest);

					if (jsonResponse != null )
					{
						var failureSyncResult = LogbookJsonConverter<FailureSyncResponse>.FromJson(jsonResponse);
						logbookEntryUpdateResult.FailedIds = failureSyncResult.FailedViolations;
						logbookEntryUpdateResult.WebServiceResult.WebServiceResultStatus = WebServiceResultStatus.Ok;
					}
					else
					{
						throw new NullReferenceException("JSON Response is null");
					}
				}
				catch (WebException exception)
				{
					logbookEntryUpdateResult.WebServiceResult =
						HandleWebException(exception, "Error in web request in 'Send Logbook Violations'");
				}
				catch (Exception ex)
				{
					logbookEntryUpdateResult.WebServiceResult =
						HandleException(ex, "Error while forming 'Send Logbook Violations'");
				}
			}

			return logbookEntryUpdateResult;
		}

		/// <summary>
		/// SyncType.Initial creates the snapshot with POST; any other value updates it with PUT at
		/// the same path. The reply body is ignored.
		/// </summary>
		public WebServiceResultModel SyncLogbookSnapshot(LogbookSnapshotModel snapshot, List<LogbookSnapshotActivityModel> entriesToSend, SyncType syncType)
		{
			var snapshotResult = new WebServiceResultModel();

			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Faking post logbook snapshot success", LogLevel.Info, null);
				snapshotResult.WebServiceResultStatus =
													WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				snapshotResult.WebServiceResultStatus =
													WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					string requestMethod = syncType == SyncType.Initial ? "POST" : "PUT";
					var uri = $"logbooksnapshot";
					var httpWebRequest = CreateNewRequest(uri, requestMethod);

					WriteJsonToRequest(httpWebRequest, FormJsonAsStringFromSnapshot(snapshot, entriesToSend, requestMethod));

					var response = GetResponse(httpWebRequest);

					if (response != null)
					{
						// Reached only for a non-null response. GetResponse has already rethrown
						// any WebException, so this check applies to whatever status came back
						// without one.
						if (WebServiceUtil.IsResponseSuccess(response.StatusCode))
						{
							snapshotResult.WebServiceResultStatus =WebServiceResultStatus.Ok;
						}
						else
						{
							snapshotResult.WebServiceResultStatus = WebServiceResultStatus.Error;
						}
					}
					else
					{
						// GetResponse returns null only when the response is not an
						// HttpWebResponse; that case is reported as status Exception.
						throw new NullReferenceException("JSON Response is null");
					}
				}
				catch (WebException exception)
				{
					snapshotResult =
														HandleWebException(exception, "Error in web request in 'Send Snapshot'");
				}
				catch (Exception ex)
				{
					snapshotResult = HandleException(ex, "Error while forming 'Send Snapshot'");
				}
			}

			return snapshotResult;
		}

		/// <summary>
		/// Posts the inspection and its items as one JSON body. A reply that parses as a JSON
		/// object counts as success; a 204 is reported as status Exception.
		/// </summary>
		public WebServiceResultModel SyncInspectionData(InspectionDetails inspection, List<InspectionItem> inspectionItems)
		{
			var inspectionResult = new WebServiceResultModel();
			if (_appSettingsManager.IsDemoModeActive)
			{
				_logger.LogMessage("FAKE MODE ON - Faking post inspection data success", LogLevel.Info, null);
				inspectionResult.WebServiceResultStatus =
													WebServiceResultStatus.Ok;
			}
			else if (!_deviceModel.IsOnline)
			{
				inspectionResult.WebServiceResultStatus =
													WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				var httpWebRequest = CreateNewRequest("vehicleInspection".Trim('?'), "POST");

				try
				{
					WriteJsonToRequest(httpWebRequest, ToJSONAsStringFromInspection(inspection, inspectionItems));

					var jsonResponse = GetJsonResponse(httpWebRequest);

					if (jsonResponse != null)
					{
						inspectionResult.WebServiceResultStatus = WebServiceResultStatus.Ok;
					}
					else
					{
						throw new NullReferenceException("JSON Response is null");
					}
				}
				catch (WebException exception)
				{
					inspectionResult =
														   HandleWebException(exception, "Error in web request in 'Send Inspection Data'");
				}
				catch (Exception ex)
				{
					inspectionResult =
														   HandleException(ex, "Error while forming 'Send Inspection Data'");
				}
			}
			return inspectionResult;
		}

		/// <summary>
		/// Not gated by demo mode. Success starts true and is set false when offline.
		/// </summary>
		public WebServiceResultModel ExportDatabase(string recipientEmail, byte[] exportedDatabase, string dbIdentifier = null)
		{
			var webServiceResult = new WebServiceResultModel
			{
				Success = true
			};

			if (!_deviceModel.IsOnline) {
				webServiceResult.WebServiceResultStatus = WebServiceResultStatus.NoInternetConnection;
				webServiceResult.Success = false;
				return webServiceResult;
			}

			try
			{
				var jsonString = new JsonObject();
				jsonString.SetJsonString("emailTo", recipientEmail);
                // A null dbIdentifier falls back to the device ID. An empty string is sent as it
                // is.
                jsonString.SetJsonString("deviceId", dbIdentifier ?? _deviceModel.DeviceID);
				// The whole database is Base64-encoded in memory, which grows it by about a third.
				// For example, a 3 MB file becomes a 4 MB string, written as a single request
				// body.
				jsonString.SetJsonString("content", Convert.ToBase64String(exportedDatabase));

				var httpWebRequest = CreateNewRequest("exportdb", "POST");
                WriteJsonToRequest(httpWebRequest, jsonString.ToString());

				// GetResponse rethrows a non-success status as a WebException, which the catch
				// below hands to HandleWebException.
				var response = GetResponse(httpWebRequest);

				// A 200 or 204, like any other 2xx status, sets the status to Ok.
				if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.NoContent)
				{
				   webServiceResult.Success = true;
				   webServiceResult.WebServiceResultStatus = WebServiceResultStatus.Ok;
				}
				else
				{
					webServiceResult.WebServiceResultStatus = WebServiceResultStatus.Ok;
				}

				_logger.LogMessage("Database exported.", LogLevel.Debug, null);
			}
			catch (WebException exception)
			{
				webServiceResult.Success = false;
				webServiceResult =
													  HandleWebException(exception, "Error in web request in Export Database");
			}
			catch (Exception ex)
			{
				webServiceResult.Success = false;
				webServiceResult = HandleException(ex, "Error while forming Export Database");
			}

			return webServiceResult;
		}

		/// <summary>
		/// Not gated by demo mode. The registration is placed between quotes in the JSON text
		/// without escaping, so it must not contain a quote or a backslash.
		/// </summary>
		public WebServiceResultModel UpdateVehicleRego(string vehicleRego)
		{
			var updateVehicleRegoWebServiceResult = new WebServiceResultModel();

			if (!_deviceModel.IsOnline)
			{
				updateVehicleRegoWebServiceResult.WebServiceResultStatus =
																		 WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					var jsonString = "{\"vehicleRego\":\"" + vehicleRego + "\"}";

					var httpWebRequest = CreateNewRequest("mobiledevice".Trim('?'), "PUT");
					WriteJsonToRequest(httpWebRequest, jsonString);

					GetResponse(httpWebRequest);

					_logger.LogMessage("Updated Vehicle Registration", LogLevel.Debug, null);
					updateVehicleRegoWebServiceResult.WebServiceResultStatus =
																					WebServiceResultStatus.Ok;
				}
				catch (WebException exception)
				{
					updateVehicleRegoWebServiceResult =
																HandleWebException(exception, "Error in web request in Update Vehicle Rego");
				}
				catch (Exception ex)
				{
					updateVehicleRegoWebServiceResult =
																HandleException(ex, "Error while forming Update Vehicle Rego");
				}
			}

			return updateVehicleRegoWebServiceResult;
		}

		/// <summary>
		/// The body built here carries a single licenseNo field, with the same escaping rule as
		/// UpdateVehicleRego.
		/// </summary>
		public WebServiceResultModel UpdateLicenseNoAndDriverName(string licenseNo, string lastName, string firstName)
		{
			var updateVehicleRegoWebServiceResult = new WebServiceResultModel();

			if (!_deviceModel.IsOnline)
			{
				updateVehicleRegoWebServiceResult.WebServiceResultStatus =
																		 WebServiceResultStatus.NoInternetConnection;
			}
			else
			{
				try
				{
					var jsonString = "{\"licenseNo\":\"" + licenseNo + "\"}";

					var httpWebRequest = CreateNewRequest("mobiledevice".Trim('?'), "PUT");
					WriteJsonToRequest(httpWebRequest, jsonString);

					GetResponse(httpWebRequest);

					_logger.LogMessage("Updated License No and Driver Name", LogLevel.Debug, null);
					updateVehicleRegoWebServiceResult.WebServiceResultStatus =
																					WebServiceResultStatus.Ok;
				}
				catch (WebException exception)
				{
					updateVehicleRegoWebServiceResult =
																HandleWebException(exception, "Error in web request in Update License No and Driver Name");
				}
				catch (Exception ex)
				{
					updateVehicleRegoWebServiceResult =
																HandleException(ex, "Error while forming Update License No and Driver Name");
				}
			}

			return updateVehicleRegoWebServiceResult;
		}

		/// <summary>
		/// Returns the raw JSON text from a public geocoding service without parsing it. An offline
		/// device, a non-success status or any exception gives an empty string. A new HttpClient is
		/// created and disposed on each call.
		/// </summary>
		public async Task<string> GetReadableAddress(double latitude, double longitude)
		{
			if (!_deviceModel.IsOnline)
			{
				return "";
			}

			try
			{
				using (var client = new HttpClient())
				{
					string request = "http://maps.googleapis.com/maps/api/geocode/json"
							+ string.Format("?latlng={0},{1}&sensor=false", latitude, longitude);

					var response = await client.GetAsync(new Uri(request)).ConfigureAwait(false);
					if (response.IsSuccessStatusCode)
					{
						return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					}

					throw new NullReferenceException("JSON Response has error");
				}
			}
			catch (Exception ex)
			{
				// HandleException is called only for its logging; the result model it returns is
				// discarded.
				HandleException(ex, "Error while retrieving address from google");
			}

			return "";
		}

		/// <summary>
		/// WebRequest.Timeout is in milliseconds. Authentication uses Basic with DeviceID and
		/// passphrase joined by ':'. For example, device "abc" with passphrase "xyz" gives
		/// "abc:xyz" and the header "Basic YWJjOnh5eg==". The bytes come from Encoding.Default, so
		/// any non-ASCII characters depend on the platform's default encoding.
		/// </summary>
		public WebRequest CreateNewRequest(string url, string method, int timeout)
		{
			var request = WebRequest.Create(new Uri(BaseGARROTOServerUrl + url));

			request.ContentType = "application/json";
			request.Method = method;
			// Only ANDROID platform is supported currently in the GARROTO API. This header
			// will need to be made dependent upon the platform that the code is run on.
			request.Headers.Add("platformName", "ANDROID");
			request.Headers.Add("versionNumber", _deviceModel.ApplicationVersion);
			request.Timeout = timeout;

			// Authenticated request - set the http request to request authenticated content from the webservice
			var passphrase = _keyStoreManager.GetValue(AuthUtil.KEY_PASSPHRASE, string.Empty);
			if (!string.IsNullOrWhiteSpace(passphrase))
			{
				var login = _deviceModel.DeviceID + ":" + passphrase;
				login = Convert.ToBase64String(Encoding.Default.GetBytes(login));

				request.Headers["Authorization"] = "Basic " + login;
				_logger.LogMessage(string.Format("Creating Authenticated Web Service {0} request to {1}", method, request.RequestUri), LogLevel.Debug, null);
			}
			else
			{
				// An empty or whitespace passphrase sends no Authorization header. The request
				// falls back to the platform's default credentials.
				request.UseDefaultCredentials = true;
				_logger.LogMessage(string.Format("Creating Default Auth Web Service {0} request to {1}", method, request.RequestUri), LogLevel.Debug, null);
			}

			return request;
		}

		/// <summary>
		/// Each request in this class is created through this overload, with a 60000 ms (60 second)
		/// timeout. Overriding it therefore changes how all of them are built.
		/// </summary>
		public virtual WebRequest CreateNewRequest(string url, string method)
		{
			return CreateNewRequest(url, method, 60000);
		}

		/// <summary>
		/// request.GetResponse throws a WebException for a non-success status. A 204 or a non-HTTP
		/// response returns null. The parsed value is cast to JsonObject, so a body whose top level
		/// is an array throws InvalidCastException.
		/// </summary>
		[Obsolete("This method should not be used because it uses System.Json use GetResponseAsJObject instead" )]
		public JsonObject GetJsonResponse(WebRequest request)
		{
			JsonObject responseJson = null;

			using (var webResponse = request.GetResponse() as HttpWebResponse)
			{
				if (webResponse != null)
				{
					if (webResponse.StatusCode == HttpStatusCode.NoContent)
						return null;

					using (Stream responseStream = webResponse.GetResponseStream())
					{
						var reader = new StreamReader(responseStream);
						var responseString = reader.ReadToEnd();
						responseJson = (JsonObject)JsonValue.Parse(responseString);
						reader.Close();

						_logger.LogMessage("JSON Response: " + responseString, LogLevel.Verbose, null);
					}
					webResponse.Close();
				}
			}

			return responseJson;
		}

		/// <summary>
		/// Returns the body as raw text for Json.NET callers. It gives null for a 204 or a non-HTTP
		/// response and an empty string for a 200 with an empty body; a non-success status throws a
		/// WebException.
		/// </summary>
		public virtual string GetResponseAsJson(WebRequest request)
		{
			string responseString = null;

			using (var webResponse = request.GetResponse() as HttpWebResponse)
			{
				if (webResponse != null)
				{
					if (webResponse.StatusCode == HttpStatusCode.NoContent)
						return null;

					using (Stream responseStream = webResponse.GetResponseStream())
					{
						var reader = new StreamReader(responseStream);
						responseString = reader.ReadToEnd();
						reader.Close();

						_logger.LogMessage("JSON Response: " + responseString, LogLevel.Verbose, null);
					}
					webResponse.Close();
				}
			}

			return responseString;
		}

		/// <summary>
		/// A null root or a missing key gives null. A present value that is not an array throws
		/// InvalidCastException at the cast.
		/// </summary>
		public JsonArray GetJsonArrayResponse(JsonObject rootJsonObject, string elementName)
		{
			if (rootJsonObject != null && rootJsonObject.ContainsKey(elementName))
			{
				return (JsonArray)rootJsonObject[elementName];
			}

			return null;
		}

		/// <summary>
		/// With a null elementName, the whole body must be a JSON array. Otherwise the array is
		/// taken from that key of a top-level object, and null is returned when the key is missing.
		/// The parsed array is logged at Debug rather than Verbose.
		/// </summary>
		public JsonArray GetJsonArrayResponse(WebRequest request, string elementName)
		{
			JsonArray responseJsonArray = null;

			using (var webResponse = request.GetResponse() as HttpWebResponse)
			{
				if (webResponse != null)
				{
					_logger.LogMessage(String.Format(CultureInfo.InvariantCulture,"Response Status is {0}.", webResponse.StatusCode.ToString()), LogLevel.Debug, null);

					if (webResponse.StatusCode == HttpStatusCode.NoContent)
						return null;

					using (Stream responseStream = webResponse.GetResponseStream())
					{
						if (elementName != null)
						{
							var result = (JsonObject)JsonObject.Load(responseStream);
							if (result.ContainsKey(elementName))
							{
								responseJsonArray = (JsonArray)result[elementName];
							}
						}
						else
						{
							responseJsonArray = (JsonArray)JsonArray.Load(responseStream);
						}

						responseStream.Close();
					}
					webResponse.Close();
				}
			}

			if (responseJsonArray != null)
			{
				_logger.LogMessage("JSON Response: " + responseJsonArray, LogLevel.Debug, null);
			}
			return responseJsonArray;
		}

		/// <summary>
		/// No caller in this class passes false. With false, the error's response is logged,
		/// closed, and then returned, so only its already-read state remains usable.
		/// </summary>
		public HttpWebResponse GetResponse(WebRequest request, bool isThrowExceptionsOnNonSuccessCodes = true)
		{
			HttpWebResponse webResponse = null;
			try
			{
				// By default a non-success status rethrows; the returned response is left open, as
				// callers read its status code (a closed one throws on it here).
				webResponse = request.GetResponse() as HttpWebResponse;
				_logger.LogMessage(String.Format(CultureInfo.InvariantCulture,"Response Status is {0}.", webResponse.StatusCode.ToString()), LogLevel.Debug, null);
			}
			catch (WebException exception)
			{
				if (isThrowExceptionsOnNonSuccessCodes)
					throw;

				webResponse = exception.Response as HttpWebResponse;
				_logger.LogMessage(String.Format(CultureInfo.InvariantCulture, "Response Status is {0}.", webResponse.StatusCode.ToString()), LogLevel.Debug, null);
				webResponse.Close();
			}
			return webResponse;
		}

		/// <summary>
		/// A call with only a request binds to the JsonObject overload, because C# prefers a
		/// candidate that needs no params expansion. Passing at least one status code selects this
		/// string overload. A WebException without a response, such as a timeout, is rethrown
		/// untouched.
		/// </summary>
		public string GetJsonResponse(WebRequest request, params HttpStatusCode[] allowedStatusCodesBesideSuccess)
		{
			HttpWebResponse webResponse = null;
			string responseString = null;
			try
			{
				using (webResponse = request.GetResponse() as HttpWebResponse)
				{
					_logger.LogMessage(String.Format(CultureInfo.InvariantCulture,"Response Status is {0}.", webResponse.StatusCode.ToString()), LogLevel.Debug, null);
					responseString = GetJsonResponse(webResponse);
				}
			}
			catch (WebException exception)
			{
				using (webResponse = exception.Response as HttpWebResponse)
				{
					if (webResponse == null)
						throw;

					var statusCode = webResponse.StatusCode;
					_logger.LogMessage(String.Format(CultureInfo.InvariantCulture, "Response Status is {0}.", statusCode.ToString()), LogLevel.Debug, null);
					responseString = GetJsonResponse(webResponse);
					// A non-success status whose body was read is still rethrown unless it is
					// listed in allowedStatusCodesBesideSuccess; for a listed code the body read
					// from the error response is returned as if the call had succeeded. The status
					// is read before the body, as reading the body closes the response.
					if (!allowedStatusCodesBesideSuccess.Contains(statusCode))
						throw;
				}
			}
			return responseString;
		}

		/// <summary>
		/// Closes the response on every path, so it can be used only once per response. A 204 gives
		/// null without opening the stream.
		/// </summary>
		public string GetJsonResponse(HttpWebResponse response)
		{
			string responseString = null;

			if (response.StatusCode != HttpStatusCode.NoContent)
			{
				using (Stream responseStream = response.GetResponseStream())
				{
					var reader = new StreamReader(responseStream);
					responseString = reader.ReadToEnd();
					reader.Close();

					_logger.LogMessage("JSON Response: " + responseString, LogLevel.Verbose, null);
				}
			}
			response.Close();

			return responseString;
		}

		/// <summary>
		/// Must run after Method and all headers are set, because opening the request stream fixes
		/// them. StreamWriter writes UTF-8 without a byte-order mark. The full body is logged at
		/// Verbose, including message text and exported database content.
		/// </summary>
		public virtual void WriteJsonToRequest(WebRequest request, string jsonObj)
		{
			_logger.LogMessage(string.Format(CultureInfo.InvariantCulture,"JSON {0} Data for request: {1}",request.Method, jsonObj), LogLevel.Verbose, null);
			using (var writer = new StreamWriter(request.GetRequestStream()))
			{
				writer.Write(jsonObj);
				writer.Flush();
				writer.Close();
			}
		}

		/// <summary>
		/// With an HTTP response, the status is mapped and an error message is extracted, and the
		/// response is disposed afterwards. Without a response, such as a timeout or a failed name
		/// lookup, the result is ServerUnavailable carrying the exception's own message. The error
		/// is logged on both paths.
		/// </summary>
		public WebServiceResultModel HandleWebException(WebException ex, string logMessage)
		{
			var webServiceResultModel = new WebServiceResultModel();
			if (ex.Response != null)
			{
				using (var exceptionResponse = (HttpWebResponse)ex.Response)
				{
					_logger.LogMessage(String.Format(CultureInfo.InvariantCulture, "Response is {0}. Parsing Web Service response.", exceptionResponse.StatusCode), LogLevel.Debug, null);

					SetWebServiceResultStatus(exceptionResponse.StatusCode, logMessage, webServiceResultModel);
					ProcessWebResponseErrorMessage(ex, exceptionResponse, webServiceResultModel);

					exceptionResponse.Close();
				}
			}
			else
			{
				_logger.LogMessage("Response is null.", LogLevel.Debug, null);

				webServiceResultModel.WebServiceErrorMessage = ex.Message;
				webServiceResultModel.WebServiceResultStatus = WebServiceResultStatus.ServerUnavailable;
			}

			_logger.LogMessage(logMessage + ": " + webServiceResultModel.WebServiceErrorMessage, LogLevel.Error, null);

			return webServiceResultModel;
		}

		/// <summary>
		/// The order of the checks matters. The four statuses that carry an error body skip the
		/// downtime test, so 412 always gives Outdated and 401 gives NotAuthorized, which also
		/// sends an analytics event. Another status that WebServiceUtil counts as downtime gives
		/// ServerUnavailable, and the rest, including 400 and 403, give Error.
		/// </summary>
		public virtual void SetWebServiceResultStatus(HttpStatusCode statusCode, string logMessage, WebServiceResultModel result)
		{
			if (!IsWebErrorWithData(statusCode) && WebServiceUtil.IsResponseServerDowntime(statusCode))
			{
				result.WebServiceResultStatus = WebServiceResultStatus.ServerUnavailable;
			}
			else if (statusCode == HttpStatusCode.PreconditionFailed)
			{
				result.WebServiceResultStatus = WebServiceResultStatus.Outdated;
			}
			else if (statusCode == HttpStatusCode.Unauthorized)
			{
				result.WebServiceResultStatus = WebServiceResultStatus.NotAuthorized;
				Analytics.TrackEvent("HttpStatusCode Unauthorized Received");
			}
			else
			{
				result.WebServiceResultStatus = WebServiceResultStatus.Error;
			}
		}

		/// <summary>
		/// Forwards a report to the AppCenter helper, with Exception as the reported type.
		/// </summary>
		public virtual void ReportToInsights(string message, Dictionary<string, string> data, ReportSeverity level)
		{
			_appCenterUtils.Report<Exception>(message, data, level);
		}

		/// <summary>
		/// For these four statuses, ProcessWebResponseErrorMessage uses the response body as the
		/// error message instead of the status description.
		/// </summary>
		private bool IsWebErrorWithData(HttpStatusCode statusCode)
		{
			return statusCode == HttpStatusCode.BadRequest
				|| statusCode == HttpStatusCode.Unauthorized
				|| statusCode == HttpStatusCode.PreconditionFailed
				|| statusCode == HttpStatusCode.Forbidden;
		}

		/// <summary>
		/// ex.Response and exceptionResponse are the same object. The content-type test is
		/// case-sensitive, so "application/json; charset=utf-8" matches and "Application/Json" does
		/// not. A JSON body supplies its "errorMessage" field; any other body is used as the
		/// message text as it stands.
		/// </summary>
		private void ProcessWebResponseErrorMessage(WebException ex, HttpWebResponse exceptionResponse, WebServiceResultModel result)
		{
			if (IsWebErrorWithData(exceptionResponse.StatusCode))
			{
				string message = string.Empty;
				if (ex.Response.ContentType.Contains("json") || ex.Response.ContentType.Contains("JSON"))
				{
					message = (string)JsonObject.Load(exceptionResponse.GetResponseStream())["errorMessage"];
				}
				else
				{
					message = new StreamReader(ex.Response.GetResponseStream(), true).ReadToEnd();
				}

				result.WebServiceErrorMessage = message;
			}
			else
			{
				// Statuses without an error body get "<StatusDescription> Error: <exception
				// message>".
				result.WebServiceErrorMessage = exceptionResponse.StatusDescription + " Error: " + ex.Message;
			}
		}

		/// <summary>
		/// Any non-web exception becomes status Exception, with the exception's message and no
		/// error code. The log line combines the caller's context text with that message.
		/// </summary>
		public WebServiceResultModel HandleException(Exception ex, string logMessage)
		{
			var ServiceResultModel = new WebServiceResultModel
			{
				WebServiceErrorCode = null,
				WebServiceErrorMessage = ex.Message,
				WebServiceResultStatus = WebServiceResultStatus.Exception
			};

			_logger.LogMessage(logMessage + ": " + ex.Message, LogLevel.Error, null);

			return ServiceResultModel;
		}

		/// <summary>
		/// Logs each collected exception, then throws one summary exception if there were any. With
		/// an empty list it returns 0, so callers use it as a check after a parse loop has
		/// finished.
		/// </summary>
		public int HandleInnerExceptions(List<Exception> exceptions, string logMessage)
		{
			if (exceptions.Count > 0)
			{
				foreach (var ex in exceptions)
				{
					_logger.LogMessage(string.Format(CultureInfo.InvariantCulture,"Exception occurred in {0}: {1}", logMessage, ex.Message), LogLevel.Error, null);
				}
				throw new Exception("Inner exception occurred in " + logMessage);
			}

			return exceptions.Count;
		}

		/// <summary>
		/// Builds the body by string formatting. Text is Base64 over UTF-8, and timestamps are UTC
		/// in the "s" pattern, e.g. "2024-01-02T03:04:05", with no zone suffix. receiveTimestamp is
		/// always null and serverOriginated is sent as the quoted text "true" or "false". An empty
		/// attachment or userCommonId becomes an unquoted null.
		/// </summary>
		private string FormJSONAsString(List<MessageModel> unsentMessages)
		{
			var unsentMessagesJson = string.Empty;

			for (var i = 0; i < unsentMessages.Count; i++)
			{
				MessageModel unsentMessage = null;
				try
				{
					unsentMessage = unsentMessages[i];
					var messageJson = string.Format(CultureInfo.InvariantCulture,"\"attachment\": {0}, \"body\": \"{1}\", \"createdDate\": \"{2}\", \"externalReference\": \"{3}\", \"fromAlias\": \"{4}\", \"id\": \"{5}\", \"modifiedDate\": \"{6}\", \"organisationCommonId\": \"{7}\", \"originalMessageId\": \"{8}\", \"receiveTimestamp\": {9}, \"sendTimestamp\": \"{10}\", \"serverOriginated\": \"{11}\", \"toAlias\": \"{12}\", \"userCommonId\": {13}",
										(string.IsNullOrEmpty(unsentMessage.Attachment) ? "null" : "\"" + unsentMessage.Attachment + "\""),
										_commonFunctions.EncodeToBase64Utf8(unsentMessage.Text), unsentMessage.CreatedTimeStamp.ToUniversalTime().ToString("s", CultureInfo.InvariantCulture),
										unsentMessage.ExternalReference, unsentMessage.FromAlias, unsentMessage.ID, unsentMessage.ModifiedTimeStamp.ToUniversalTime().ToString("s", CultureInfo.InvariantCulture),
										unsentMessage.OrganisationCommonID, unsentMessage.OriginalMessageID, "null",
										unsentMessage.SentTimeStamp.ToUniversalTime().ToString("s", CultureInfo.InvariantCulture), unsentMessage.ServerOriginated.ToString().ToLower(),
										unsentMessage.ToAlias, (string.IsNullOrEmpty(unsentMessage.UserCommonID) ? "null" : "\"" + unsentMessage.UserCommonID + "\""));
					messageJson = "{" + messageJson + "}";

					// A comma is added only once something has already been written. A message
					// that fails therefore leaves a valid list: with three messages and the second
					// failing, the array holds the first and the third.
					if (!string.IsNullOrWhiteSpace(unsentMessagesJson) && i < unsentMessages.Count)
						unsentMessagesJson += ",";
					unsentMessagesJson += messageJson;
				}
				catch (Exception ex)
				{
					// The failing message is logged by ID and left out of the body. The loop goes
					// on with the next index.
					_logger.LogMessage(String.Concat("Error forming JSON string for Unsent Message ID: ", unsentMessage.ID), LogLevel.Error, null);
					_logger.LogMessage("Exception: " + ex.Message, LogLevel.Error, null);
				}
			}

			// The messages are wrapped as {"messages":[...]}. An empty input list gives an empty
			// array.
			return "{\"messages\":[" + unsentMessagesJson + "]}";
		}

		/// <summary>
		/// mobileMsgId is written unquoted and depotMsgId quoted. The status text comes from
		/// _commonFunctions.ConvertToString, and the list is wrapped as {"input":[...]}.
		/// </summary>
		private string FormJsonAsStringUpdateStatus(List<MessageModel> messagesForUpdate)
		{
			var messagesForUpdateJson = string.Empty;

			for (var i = 0; i < messagesForUpdate.Count; i++)
			{
				try
				{
					var messageForUpdate = messagesForUpdate[i];
					var messageJson = string.Format(CultureInfo.InvariantCulture,"\"mobileMsgId\": {0}, \"depotMsgId\": \"{1}\", \"status\": \"{2}\"",
										messageForUpdate.ID, messageForUpdate.DepotMessageID, _commonFunctions.ConvertToString(messageForUpdate.Status));
					messageJson = "{" + messageJson + "}";

					if (!string.IsNullOrWhiteSpace(messagesForUpdateJson) && i < messagesForUpdate.Count)
						messagesForUpdateJson += ",";
					messagesForUpdateJson += messageJson;
				}
				catch (Exception ex)
				{
					// The failing message is removed from the caller's list itself, which
					// UpdateMessagesRemoteStatus detects through its count check.
					messagesForUpdate.RemoveAt(i);

					_logger.LogMessage("Error forming JSON string for Update Message.", LogLevel.Error, null);
					_logger.LogMessage("Exception: " + ex.Message, LogLevel.Error, null);
				}
			}
			return "{\"input\":[" + messagesForUpdateJson + "]}";
		}

		/// <summary>
		/// The snapshot is serialised by its converter, then given an "activities" array. Each
		/// activity carries a "notes" array of note text with an ISO-8601 created time. An activity
		/// that fails, including one whose Notes is null, is logged and left out while the others
		/// are still sent.
		/// </summary>
		private string FormJsonAsStringFromSnapshot(LogbookSnapshotModel snapshot, List<LogbookSnapshotActivityModel> unsentEntries, string requestMethod)
		{
			var snapshotJsonConverter = new LogbookSnapshotJsonConverter();
			var snapshotActivityJsonConverter = new LogbookSnapshotActivityJsonConverter();
			var snapshotJson = snapshotJsonConverter.toJson(snapshot);
			var activitiesJson = new JsonArray();
			for (int i = 0; i < unsentEntries.Count; i++)
			{
				var activity = unsentEntries[i];
				try
				{
					var activityJson = snapshotActivityJsonConverter.toJson(activity);
					var notesJson = new JsonArray();
					foreach (var activityNote in activity.Notes)
					{
						var noteJson = new JsonObject
						{
							["note"] = activityNote.Note,
							["created"] = DateUtil.ToIso8601Format(activityNote.CreatedTimeStamp)
						};

						notesJson.Add(noteJson);
					}

					activityJson["notes"] = notesJson;
					activitiesJson.Add(activityJson);
				}
				catch (Exception ex)
				{
					_logger.LogMessage(String.Concat("Error forming JSON string for Unsent Snapshot Activity: ",
						activity.ID), LogLevel.Error, null);
					_logger.LogMessage("Exception: " + ex.Message, LogLevel.Error, null);
				}
			}

			snapshotJson["activities"] = activitiesJson;

			_logger.LogMessage("JSON=" + snapshotJson, LogLevel.Verbose, null);
			return snapshotJson.ToString();
		}

		/// <summary>
		/// Builds the inspection body with its items. A missing CreatedTimeStamp is sent as the
		/// formatted DateTime.MinValue, not left out. The signature is present only when
		/// SignatureJson is non-empty, and is sent as the Base64 of its bitmap bytes.
		/// </summary>
		private string ToJSONAsStringFromInspection(InspectionDetails inspection, List<InspectionItem> inspectionItems)
		{
			var json = new JsonObject();

			// A failure part-way is logged and rethrown, so no partial inspection is sent.
			try
			{
				json["gid"] = inspection.Id;
				// The cast to JsonValue gives both branches of the conditional a common type, so a
				// driver with no value is written as JSON null.
				json["driverId"] = inspection.DriverId.HasValue ? (JsonValue)inspection.DriverId.GetValueOrDefault() : null;
				json["registrationPlate"] = inspection.RegistrationPlate;
				json["trailer"] = inspection.Trailer;
				json["odometer"] = inspection.Odo;
				json["location"] = inspection.Location;
				json["category"] = inspection.Category;
				json["overallResult"] = inspection.OverallResult;
				json["inspectionDate"] = DateUtil.ToIso8601Format(inspection.CreatedTimeStamp.GetValueOrDefault());
				if (!string.IsNullOrEmpty(inspection.SignatureJson))
				{
					var signature = JsonConvert.DeserializeObject<Signature>(inspection.SignatureJson);
					json["signature"] = Convert.ToBase64String(signature.BitmapStream);
				}
				// The safety status is sent as the code from
				// _commonFunctions.GetVehicleSafetyStatusCode, not as the enum value.
				json["safetyStatus"] = _commonFunctions.GetVehicleSafetyStatusCode(inspection.SafetyStatus);

				var jsonInspectionItemList = new JsonArray();
				foreach (var inspectionItem in inspectionItems)
				{
					var jsonInspectionItem = new JsonObject();
					jsonInspectionItem["gid"] = inspectionItem.Id;
					jsonInspectionItem["inspectionDetailsId"] = inspectionItem.InspectionDetailsId;
					jsonInspectionItem["identifier"] = inspectionItem.Identifier;
					jsonInspectionItem["groupLabel"] = inspectionItem.GroupLabel;
					jsonInspectionItem["inspectionResult"] = inspectionItem.InspectionResult;
					jsonInspectionItem["title"] = inspectionItem.Title;
					jsonInspectionItem["description"] = inspectionItem.Description;
					jsonInspectionItem["note"] = inspectionItem.Notes;
					jsonInspectionItemList.Add(jsonInspectionItem);
				}
				json["items"] = jsonInspectionItemList;
			}
			catch (Exception ex)
			{
				_logger.LogMessage("Error forming JSON string for inspection data with ID: " + inspection.Id, LogLevel.Error, null);
				_logger.LogMessage("Exception: " + ex.Message, LogLevel.Error, null);
				throw;
			}
			_logger.LogMessage("JSON=" + json, LogLevel.Verbose, null);
			return json.ToString();
		}

		/// <summary>
		/// Each element of "results" becomes a MessageModel. An element that is not an object
		/// becomes null and fails like any other bad message. Failures are collected so the
		/// remaining messages are still added, and HandleInnerExceptions then throws at the end if
		/// there were any.
		/// </summary>
		private void ParseGetMessagesByQueryStringJSON(JsonObject jsonResponse, WebServiceResultDataSetModel<MessageModel> results)
		{
			var exceptions = new List<Exception>();

			var messages = ((JsonArray)jsonResponse["results"]).Select(data => data as JsonObject);
			foreach (var message in messages)
			{
				try
				{
					var messageModel = new MessageModel
					{
						ServerOriginated = (bool)message["serverOriginated"],
						Text = _commonFunctions.DecodeFromBase64Utf8((string)message["body"]),
						FromAlias = (string)message["fromAlias"],
						ToAlias = (string)message["toAlias"],
						OrganisationCommonID = (string)message["organisationCommonId"],
						UserCommonID = (string)message["userCommonId"],
						Attachment = (string)message["attachment"],
						OriginalMessageID = (int)(message["originalMessageId"] ?? -1),
						DepotMessageID = (int)(message["id"] ?? -1),
						ExternalReference = (string)message["externalReference"],
						Broadcast = (bool)message["broadcast"]
					};

					// A coordinate is read only when an address is also present. A coordinate
					// without an address is ignored.
					if (message.ContainsKey("address") && message["address"] != null)
					{
						messageModel.Address = (string)message["address"];

						if (message.ContainsKey("coordinate") && message["coordinate"] != null)
						{
							messageModel.Latitude = (double)message["coordinate"]["latitude"];
							messageModel.Longitude = (double)message["coordinate"]["longitude"];
						}
					}

					// Server dates are parsed with DateTime.Parse and converted with the device's
					// current time zone before being stored.
					messageModel.ModifiedTimeStamp = TimeZone.CurrentTimeZone.ToLocalTime(DateTime.Parse((string)message["modifiedDate"]));
					messageModel.CreatedTimeStamp = TimeZone.CurrentTimeZone.ToLocalTime(DateTime.Parse((string)message["createdDate"]));

					// UpdateServerStatus marks messages whose server status lags behind the
					// device. CREATED and SENT always set it. RECEIVED and READ set it only when
					// the server has no receive time, and the device's current time is used
					// instead. An unknown status sets no timestamps or flag, and the message is
					// still added.
					switch ((string)message["status"])
					{
						case "CREATED":
							messageModel.SentTimeStamp = _timeManager.CurrentDateTimeLocal;
							messageModel.ReceivedTimeStamp = _timeManager.CurrentDateTimeLocal;
							messageModel.Status = MessageStatus.Unread;
							messageModel.UpdateServerStatus = true;
							break;
						case "SENT":
							messageModel.SentTimeStamp = TimeZone.CurrentTimeZone.ToLocalTime(DateTime.Parse((string)message["sendTimestamp"]));
							messageModel.ReceivedTimeStamp = _timeManager.CurrentDateTimeLocal;
							messageModel.Status = MessageStatus.Unread;
							messageModel.UpdateServerStatus = true;
							break;
						case "RECEIVED":
							messageModel.SentTimeStamp = TimeZone.CurrentTimeZone.ToLocalTime(DateTime.Parse((string)message["sendTimestamp"]));
							// A server-originated message is Unread on arrival, while one the
							// device sent counts as Read.
							messageModel.Status = messageModel.ServerOriginated ? MessageStatus.Unread : MessageStatus.Read;
							if (message.ContainsKey("receiveTimestamp") && message["receiveTimestamp"] != null)
							{
								messageModel.ReceivedTimeStamp = TimeZone.CurrentTimeZone.ToLocalTime(DateTime.Parse((string)message["receiveTimestamp"]));
							}
							else
							{
								messageModel.ReceivedTimeStamp = _timeManager.CurrentDateTimeLocal;
								messageModel.UpdateServerStatus = true;
							}
							break;
						case "READ":
							messageModel.SentTimeStamp = TimeZone.CurrentTimeZone.ToLocalTime(DateTime.Parse((string)message["sendTimestamp"]));
							if (message.ContainsKey("receiveTimestamp") && message["receiveTimestamp"] != null)
							{
								messageModel.ReceivedTimeStamp = TimeZone.CurrentTimeZone.ToLocalTime(DateTime.Parse((string)message["receiveTimestamp"]));
								// A server-originated message that has been read and has a receive
								// time becomes Acknowledged. One the device sent stays Read.
								messageModel.Status = messageModel.ServerOriginated ? MessageStatus.Acknowledged : MessageStatus.Read;
							}
							else
							{
								messageModel.Status = messageModel.ServerOriginated ? MessageStatus.Unread : MessageStatus.Read;
								messageModel.ReceivedTimeStamp = _timeManager.CurrentDateTimeLocal;
								messageModel.UpdateServerStatus = true;
							}
							break;
					}

					results.DataSet.Add(messageModel);
				}
				catch (Exception ex)
				{
					exceptions.Add(ex);
				}
			}

			HandleInnerExceptions(exceptions, "Get Messages By Query String - Parsing JSON");
		}

		/// <summary>
		/// Each result pairs a mobile message ID with a depot message ID and a status. Parse
		/// failures are logged and collected, then rethrown once through HandleInnerExceptions. The
		/// return value is the server's totalResultCount, which SendAllMessages compares with the
		/// number it sent.
		/// </summary>
		private int ParseSendAllMessagesJSON(JsonObject responseJson, WebServiceResultDataSetModel<SendMessageResultModel> results)
		{
			var exceptions = new List<Exception>();

			var messages = ((JsonArray)responseJson["results"]).Select(data => data as JsonObject);
			foreach (var message in messages)
			{
				try
				{
					var sentMessage = new SendMessageResultModel((int)message["mobileMsgId"],
											(int)message["depotMsgId"], (string)message["status"]);
					results.DataSet.Add(sentMessage);
				}
				catch (Exception ex)
				{
					exceptions.Add(ex);
					_logger.LogMessage("Error parsing JSON string for Send Message Result.", LogLevel.Error, null);
					_logger.LogMessage("Exception: " + ex.Message, LogLevel.Error, null);
				}
			}

			HandleInnerExceptions(exceptions, "Parsing JSON Response from Send All Messages");

			return (int)responseJson["totalResultCount"];
		}

		/// <summary>
		/// Each key of the object becomes one DriverLoginItemModel, built from the key and its
		/// integer value. A value that is not an integer is logged and skipped, with no rethrow.
		/// The returned count includes any items already in results.Data.
		/// </summary>
		public int ParseDriverNamesJSON(JsonObject responseJson, WebServiceResultDataModel<List<DriverLoginItemModel>> results)
		{
			var exceptions = new List<Exception>();

			foreach (var key in responseJson.Keys)
			{
				try
				{
					var value = (int)responseJson[key];
					results.Data.Add(new DriverLoginItemModel(value, key));
				}
				catch (Exception ex)
				{
					exceptions.Add(ex);
					_logger.LogMessage("Error parsing JSON string for 'Get Drivers Name'.", LogLevel.Error, null);
					_logger.LogMessage("Exception: " + ex.Message, LogLevel.Error, null);
				}
			}

			return results.Data.Count;
		}

		/// <summary>
		/// Each array element is serialised back to text and passed to LogbookJsonConverter. A
		/// failing element throws straight out of the loop, and the caller reports it as status
		/// Exception. The return value is the array length.
		/// </summary>
		private int ParseLogbookEntriesJson(JArray responseJsonArray, WebServiceResultDataSetModel<LogbookEntry> results)
		{
			var exceptions = new List<Exception>();

			foreach (var message in responseJsonArray)
			{
				var logbookEntry = LogbookJsonConverter<LogbookEntry>.FromJson(message.ToString());
				results.DataSet.Add(logbookEntry);
			}

			HandleInnerExceptions(exceptions, "Parsing JSON Response from 'Send Logbook Entries'");

			return responseJsonArray.Count;
		}

		/// <summary>
		/// Each violation is parsed, then converted into a LogbookEntry by LogbookViolationManager
		/// using the configured country code. A failing element throws straight out of the loop, as
		/// in ParseLogbookEntriesJson.
		/// </summary>
		private int ParseLogbookViolationsJson(JArray responseJsonArray, WebServiceResultDataSetModel<LogbookEntry> results)
		{
			var exceptions = new List<Exception>();

			foreach (var message in responseJsonArray)
			{
				LogbookEntry logbookEntry = LogbookViolationManager.FromLogbookViolation(LogbookJsonConverter<LogbookViolation>.FromJson(message.ToString()), _appConfigurationManager.CountryCode);
				results.DataSet.Add(logbookEntry);
			}

			HandleInnerExceptions(exceptions, "Parsing JSON Response from 'Send Logbook Violations'");

			return responseJsonArray.Count;
		}
	}
}

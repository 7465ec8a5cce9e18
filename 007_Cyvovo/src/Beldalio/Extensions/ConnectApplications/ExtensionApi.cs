/*
 * Serves as the extension part of the workspace API for an embedded web page and turns the page's
 * broadcast messages into avatar updates. Broadcast validates each message and puts avatar add,
 * move and remove events on a blocking queue. A background loop started by the constructor takes
 * those events one at a time, parses them and runs the avatar manager calls on the UI thread
 * through the settings' UI control. A publish request goes straight to the viewer API. All of this
 * happens only when the shared settings mark the live sharing demo; the other members return fixed
 * results.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using log4net;
using Brimeto.Connect.WorkspaceApi;
using Brimeto.Connect.WorkspaceApi.APIs;
using Cyvovo.Novapoint.Extensions.ConnectApplications;
using Avatars = Cyvovo.Novapoint.Extensions.ConnectApplications.Avatars;

namespace Cyvovo.Beldalio.Extensions.ConnectApplications
{
	internal class ExtensionApi : IExtensionApi
	{
		private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private readonly WorkspaceApiSettings _workspaceApiSettings;

		/// <summary>
		/// Created only in live sharing demo mode; otherwise it stays null and no event reaches it,
		/// because Broadcast then queues nothing.
		/// </summary>
		private Avatars.AvatarManager _avatarManager;

		/// <summary>
		/// Producer-consumer queue between Broadcast, which can run on any thread, and the single
		/// consumer loop; Take blocks that loop until an event arrives.
		/// </summary>
		private BlockingCollection<Avatars.AvatarEvent> _avatarEvents = new BlockingCollection<Avatars.AvatarEvent>();

		public ExtensionApi(WorkspaceApiSettings workspaceApiSettings)
		{
			_workspaceApiSettings = workspaceApiSettings;
			// The flag is read once here, so the manager and the consumer loop exist only if the
			// flag is set when the object is built.
			if (_workspaceApiSettings.IsLiveSharingDemo)
			{
				_avatarManager = new Avatars.AvatarManager();
				try
				{
					HandleAvatarEvents();
				}
				catch (Exception ex)
				{
					m_Log.Error(ex);
				}
			}
		}

		/// <summary>
		/// Returns false only when the message is not a JSON object or lacks a function or params
		/// key. Every other case returns true, including an unknown function or demo mode being
		/// off. For example, {"function":"moveAvatar","params":{...}} queues an avatarMoved event
		/// carrying the params text. The background loop applies queued events later, so true does
		/// not mean the avatar has already changed.
		/// </summary>
		public async Task<bool> Broadcast(object message)
		{
			if (_workspaceApiSettings.IsLiveSharingDemo)
			{
				var JmessageObject = message as JObject;
				if (JmessageObject == null
					|| JmessageObject.ContainsKey("function") == false
					|| JmessageObject.ContainsKey("params") == false)
					return (false);

				m_Log.Info(string.Format("Broadcast: {0}\n", JmessageObject));
				var function = JmessageObject["function"].ToString();
				switch (function)
				{
					case "addAvatar":
						var event1 = new Avatars.AvatarEvent(Avatars.AvatarEventType.avatarAdded, JmessageObject["params"].ToString());
						_avatarEvents.Add(event1);
						break;
					case "moveAvatar":
						var event2 = new Avatars.AvatarEvent(Avatars.AvatarEventType.avatarMoved, JmessageObject["params"].ToString());
						_avatarEvents.Add(event2);
						break;
					case "removeAvatar":
						// Only an object-valued params is inspected. A single id takes precedence
						// over an ids array, and with neither key nothing is queued.
						var jsonParamsObject = JmessageObject["params"] as JObject;
						if (jsonParamsObject != null)
						{
							if (jsonParamsObject.ContainsKey("id"))
							{
								var event3 = new Avatars.AvatarEvent(Avatars.AvatarEventType.avatarRemoved, JmessageObject["params"]["id"].ToString());
								_avatarEvents.Add(event3);
								break;
							}
							if (jsonParamsObject.ContainsKey("ids"))
							{
								// The ids token is passed on as JSON text, which the consumer
								// reads back as a string array.
								var event3 = new Avatars.AvatarEvent(Avatars.AvatarEventType.avatarsRemoved, JmessageObject["params"]["ids"].ToString());
								_avatarEvents.Add(event3);
								break;
							}
						}
						break;
					case "publishModel":
						m_Log.Info(string.Format("publishModel!: {0}\n", JmessageObject));
						if (_workspaceApiSettings.ViewerApi != null)
							await _workspaceApiSettings.ViewerApi.PublishWindowToProject();
						break;
				}
			}
			return (true);
		}

		/// <summary>
		/// Starts the consumer loop on the thread pool and returns at once; events are handled one
		/// at a time in queue order.
		/// </summary>
		private void HandleAvatarEvents()
		{
			Task.Run(() =>
			{
				try
				{
					while (true)
					{
						var avatarEvent = _avatarEvents.Take();
						switch (avatarEvent.EventType)
						{
							case Avatars.AvatarEventType.avatarAdded:
								{
									var avatar = CreateAvatar(avatarEvent.Parameters);
									// Avatar JSON that is missing or deserialises to null skips
									// this event, and the loop moves on to the next one.
									if (avatar == null)
										continue;
									// Manager calls are marshalled to the UI thread because this
									// loop runs on a pool thread.
									_workspaceApiSettings.UiControl.InvokeOnUiThreadIfRequired(() =>
									{
										_avatarManager.AddAvatar(avatar);
									});
								}
								break;

							case Avatars.AvatarEventType.avatarMoved:
								{
									var avatar = CreateAvatar(avatarEvent.Parameters);
									if (avatar == null)
										continue;
									_workspaceApiSettings.UiControl.InvokeOnUiThreadIfRequired(() =>
									{
										_avatarManager.MoveAvatar(avatar);
									});
								}
								break;

							case Avatars.AvatarEventType.avatarRemoved:
								{
									_workspaceApiSettings.UiControl.InvokeOnUiThreadIfRequired(() =>
									{
										_avatarManager.RemoveAvatar(avatarEvent.Parameters);
									});
								}
								break;

							case Avatars.AvatarEventType.avatarsRemoved:
								{
									// For example, the text ["a","b"] yields two ids, which are
									// removed in one manager call.
									var ids = JsonConvert.DeserializeObject<string[]>(avatarEvent.Parameters);
									_workspaceApiSettings.UiControl.InvokeOnUiThreadIfRequired(() =>
									{
										_avatarManager.RemoveAvatars(ids);
									});
								}
								break;
						}
					}
				}
				catch (InvalidOperationException) // Thrown when the collection is finished
				{
					m_Log.DebugFormat("That's All!");
				}
				catch (Exception ex)
				{
					m_Log.Error(ex);
				}
			});
		}

		/// <summary>
		/// Returns null for a null or empty string, or for JSON that deserialises to null. Each
		/// position axis is divided by 1000; for example, X 287507124.4 becomes 287507.1244.
		/// </summary>
		private Avatars.Avatar CreateAvatar(string json)
		{
			if (string.IsNullOrEmpty(json))
				return (null);
			var avatar = JsonConvert.DeserializeObject<Avatars.Avatar>(json);
			if (avatar == null)
				return (null);
			avatar.Position.X /= 1000;
			avatar.Position.Y /= 1000;
			avatar.Position.Z /= 1000;
			return (avatar);
		}

		public Task<bool> Configure(ExtensionSource config)
		{
			return Task.FromResult(true);
		}

		public Task<string> RequestPermission(string permission)
		{
			// The permission name is ignored. Every request gets the current access token from the
			// shared settings, which the view container updates when the project or token changes.
			return Task.FromResult(_workspaceApiSettings.AccessToken);
		}

		public Task<bool> SetStatusMessage(string message)
		{
			return Task.FromResult(true);
		}

		public Task<string> GetStatusMessage()
		{
			return Task.FromResult(string.Empty);
		}

		public Task<string> GetPermission(string permission)
		{
			return Task.FromResult(string.Empty);
		}

		public Task<bool> GoToSettings()
		{
			return Task.FromResult(true);
		}

		public Task<bool> GoTo(string routeKey)
		{
			return Task.FromResult(true);
		}

		public Task<bool> GoTo(IRouteKey routeKey, Viewer3DEmbedProperties parameters)
		{
			return Task.FromResult(true);
		}

		public Task<bool> RequestFocus()
		{
			return Task.FromResult(true);
		}

        /// <summary>
        /// A new metadata object with a fixed host name is built on every read.
        /// </summary>
        public HostMetadata Host => new HostMetadata { Name = "QUADRI" };
	}
}

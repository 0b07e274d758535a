/*
 * Moves collected analytics events from MicroAnalytics to a platform-specific native uploader.
 * Awake picks the iOS or Android proxy and reads the enable switch and URL from RV. Start
 * initialises the native side outside the editor and starts a loop that hands over the current
 * pack every MicroAnalyticsSendTimeSpan seconds. Pausing or quitting hands over the pack marked as
 * background, and after each hand-over MicroAnalytics starts a fresh pack. EventsPack holds the
 * JSON root with user, game, version, session and experiment data plus the events list;
 * EventsPackRequest adds the send time before serialising.
 */
using SimpleJSON;
using System;
using System.Collections;
using UnityEngine;
using RV;

namespace SelbeDor.MicroAnalytics
{
	class EventUploader : MonoBehaviour
	{
		string analyticsUrl = "https://events-collector.example/events";

		bool isEnabled = true;

		MicroAnalytics microAnalytics;

		IMicroNative microNative;

		bool initialized;

		void Awake()
		{
			if (PlatformRecognition.IsIOSMobile)
			{
				microNative = new MicroProxyIOS();
			}
			else
			{
				microNative = new MicroProxyAndroid();
			}

			isEnabled = RV.RV.IsMicroAnalyticsEnabled;
			analyticsUrl = RV.RV.MicroAnalyticsURL;

			// MicroAnalytics must sit on the same GameObject, because TrySendPacket reads packs
			// from it.
			microAnalytics = this.transform.GetComponent<MicroAnalytics>();
		}

		void Start()
		{
			if (isEnabled)
			{
				if (!PlatformRecognition.IsEditor)
				{
					microNative.ClearAlarmAndInit(analyticsUrl);
					// initialized stays false in the editor, so pause and quit handling do nothing
					// there, while the periodic loop still runs and logs packs.
					initialized = true;
				}

				StartCoroutine(UploadMicroAnalyticsPack());
			}
		}

		public void BeforeQuit()
		{
			if (isEnabled && initialized)
			{
				TrySendPacket(true);
				if (!PlatformRecognition.IsEditor)
				{
					microNative.OnApplicationGoBackgroundFocus();
				}
			}
		}

		private void OnApplicationPause(bool pause)
		{
			if (isEnabled && initialized)
			{
				if (pause)
				{
					TrySendPacket(true);
					microNative.OnApplicationGoBackgroundFocus();
				}
				else
				{
					// Resuming re-runs the native initialisation with the same URL.
					microNative.ClearAlarmAndInit(analyticsUrl);
				}
			}
		}

		private void TrySendPacket(bool willSendInBG = false)
		{
			// try to Upload MicroAnalyticsPack onPause and quit 		
			EventsPack pack = microAnalytics.GetPackToUpload(willSendInBG);
			if (pack != null)
			{
				if (!PlatformRecognition.IsEditor)
				{
					EventsPackRequest packRequest = new EventsPackRequest(pack);
					// The native side is asked to send right away only for foreground hand-overs;
					// background ones pass false.
					microNative.CachePackForUpload(packRequest.GetJSON(), !willSendInBG);
				}
				else
				{
					Debug.Log(pack.GetJSON());
				}

				// A new pack replaces the one just handed over, so the same events are not handed
				// over twice.
				microAnalytics.CreateNewEventsPack();
			}
		}

		private IEnumerator UploadMicroAnalyticsPack()
		{
			while (true)
			{
				// Unscaled waiting keeps the interval independent of Time.timeScale.
				yield return CommonMethods.WaitForUnscaledSeconds(RV.RV.MicroAnalyticsSendTimeSpan);
				TrySendPacket();
			}
		}
	}

	class EventsPack
	{
		static string USER_ID_KEYWORD = "userId";
		static string OS_KEYWORD = "operatingSystem";
		static string GAME_ID_KEYWORD = "gameId";
		static string APP_VERSION_KEYWORD = "appVersion";
		static string SESSION_ID = "sessionId";
		static string GUID_KEYWORD = "eventPackId";
		static string EVENTS_PACK_KEYWORD = "eventPack";
		static string EVENTS_KEYWORD = "events";
		static string VARIANTS_KEYWORD = "variants";
		JSONNode rootNode = new JSONClass();

		public EventsPack(string jsonData) 
		{
			JSONNode node = JSONNode.Parse(jsonData);
			// If parsing yields null, the pack keeps its empty root object.
			if(node != null)
			{
				rootNode = node;
			}
		}

		public EventsPack(string userId, string gameId, string appVersion, string sessionId)
		{
			rootNode[USER_ID_KEYWORD] = userId;
			rootNode[GAME_ID_KEYWORD] = gameId;
			rootNode[APP_VERSION_KEYWORD] = appVersion;
			rootNode[SESSION_ID] = sessionId;
			// Each pack gets its own random GUID, while sessionId stays the same for the whole
			// run.
			rootNode[GUID_KEYWORD] = Guid.NewGuid().ToString();
			AddExperimentsInfo();
			rootNode[EVENTS_PACK_KEYWORD][OS_KEYWORD] = PlatformRecognition.IsAppleDevice ? "iOS" : "Android";
		}

		public string UserID
		{
			get { return rootNode[USER_ID_KEYWORD]; }
		}

		public string GameId
		{
			get { return rootNode[GAME_ID_KEYWORD]; }
		}

		public string AppVersion
		{
			get { return rootNode[APP_VERSION_KEYWORD]; }
		}

		public string SessionId
		{
			get { return rootNode[SESSION_ID]; }
		}

		public void SetInBGWillSend(bool inBg)
		{
			for (int i = 0; i < rootNode[EVENTS_PACK_KEYWORD][EVENTS_KEYWORD].AsArray.Count; i++)
			{
				// Every event in the list gets BG set to the string "1" or "0".
				rootNode[EVENTS_PACK_KEYWORD][EVENTS_KEYWORD].AsArray[i]["BG"] = inBg ? 1.ToString() : 0.ToString();
			}
		}

		public void AddExperimentsInfo()
		{
			Variant experimentVariants = new Variant();
            // The economy variant is sent as "v" plus its integer value; for example 2 becomes
            // "v2".
            experimentVariants.Add("economyVariantId", "v" + Convert.ToInt32(EconomyExperiments.Variant).ToString());
            experimentVariants.Add("speedUpFrequency", OnboardingSpeedUpFrequencyExperiment.Variant.ToString());
            experimentVariants.Add("speedUpFrequency_v2", OnboardingSpeedUpFrequencyExperiment_V2.Variant.ToString());
            experimentVariants.Add("storyNotesDisplaying", StoryNotesDisplayingExperiment.Variant.ToString());

            experimentVariants.Add("notificationVariant", NotificationExperiment.Variant.ToString());
            experimentVariants.Add("notificationVisualisationVariant", NotificationVisualisationExperiment.Variant.ToString());

            rootNode[EVENTS_PACK_KEYWORD][VARIANTS_KEYWORD].AsArray.Add(experimentVariants);
		}

		public string GetJSON()
		{
			return rootNode.ToString();
		}

		public JSONNode GetRoot()
		{
			return rootNode;
		}

		public int Length
		{
			get { return rootNode[EVENTS_PACK_KEYWORD][EVENTS_KEYWORD].AsArray.Count; }
		}

		public Event CreateEvent()
		{
			Event ev = new Event();
			rootNode[EVENTS_PACK_KEYWORD][EVENTS_KEYWORD].AsArray.Add(ev);
			return ev;
		}
	}

	class EventsPackRequest
	{
		static string SENT_TIME_KEYWORD = "sentTime";
		static string EVENTS_PACK_KEYWORD = "eventPack";
		JSONNode rootNode = new JSONClass();
		public EventsPackRequest(EventsPack eventsPack)
		{
			// The request shares the pack's root node, so sentTime is written into the pack itself
			// as well.
			rootNode = eventsPack.GetRoot();
			rootNode[SENT_TIME_KEYWORD] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ");
		}

		public string GetJSON()
		{
			return rootNode.ToString();
		}
	}
}

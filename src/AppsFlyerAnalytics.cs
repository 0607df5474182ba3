/*
 * Sends game analytics to AppsFlyer: a static table maps each EventId to a reporting name and a
 * once-only flag, and ReportEvent uses it to send each once-only event at most one time.
 * Deduplication rests on a list of name hash codes, which Save writes into a SerializationInfo and
 * Load restores from a matching SerializationEntry. ReportRevenue separately sends a purchase
 * event built from a Unity IAP Product. The static constructor fills both collections before any
 * static member is used, and Awake sets up the SDK when the component is loaded.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

//************************************************************************************//

public class AppsFlyerAnalytics : MonoBehaviour
{
	/// <summary>
	/// Pairs the name sent to AppsFlyer with whether the event may be reported only once.
	/// </summary>
	private struct Event
	{
		public string	name;
		public bool		isOnce;
	}
	
	public enum EventId
	{
		APP_FIRST_START,
		TUTOR_START,
		TUTOR_END,
		FIRST_GAME_END,
		RECORD10,
		RECORD20,
		RECORD50,
		RECORD100,
		CHALLENGE_FIRST_START,
		CHALLENGE_FIRST_WIN,
		CHALLENGE10,
		CHALLENGE20,
		CHALLENGE40,
		CHALLENGE_ALL,
		OUTFIT_STARS_BUY,
		OUTFIT_MEDAL_BUY,
		FIRST_UPGRADE_HEALTH,
		FIRST_UPGRADE_ARMOR,
		FIRST_UPGRADE_ACCURACY,
		FIRST_UPGRADE_RAINBOW,
		MAX_UPGRADE_HEALTH,
		MAX_UPGRADE_ARMOR,
		MAX_UPGRADE_ACCURACY,
		MAX_UPGRADE_RAINBOW
	}

	//********************************************************************************//

	static Dictionary<EventId, Event> 	events;
	/// <summary>
	/// Holds hash codes of the names of events already sent, not EventId values; this is the state
	/// Save and Load persist.
	/// </summary>
	static List<int>					sentEvents;

	//********************************************************************************//

	void Awake()
	{
		AppsFlyer.setAppsFlyerKey( "YOUR_APPSFLYER_DEV_KEY" );
		AppsFlyer.setAppID( "YOUR_APP_ID" );
		// Initialisation runs last, after the key and app ID have been set.
		AppsFlyer.init( "YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks" );
	}

	//********************************************************************************//

	static AppsFlyerAnalytics()
	{
		// Every EventId has a row here, so the lookup in ReportEvent succeeds; a new enum member
		// without a row makes that lookup throw KeyNotFoundException.
		events = new Dictionary<EventId, Event>
		{
			{ EventId.APP_FIRST_START,			new Event{ name = "AppFirstStart",			isOnce = true } },
			{ EventId.TUTOR_START,				new Event{ name = "TutorStart",				isOnce = true } },
			{ EventId.TUTOR_END,				new Event{ name = "TutorEnd",				isOnce = true } },
			{ EventId.FIRST_GAME_END,			new Event{ name = "FirstGameEnd",			isOnce = true } },
			{ EventId.RECORD10,					new Event{ name = "Record10",				isOnce = true } },
			{ EventId.RECORD20,					new Event{ name = "Record20",				isOnce = true } },
			{ EventId.RECORD50,					new Event{ name = "Record50",				isOnce = true } },
			{ EventId.RECORD100,				new Event{ name = "Record100",				isOnce = true } },
			{ EventId.CHALLENGE_FIRST_START,	new Event{ name = "ChallengeFirstStart",	isOnce = true } },
			{ EventId.CHALLENGE_FIRST_WIN,		new Event{ name = "ChallengeFirstWin",		isOnce = true } },
			{ EventId.CHALLENGE10,				new Event{ name = "Challenge10",			isOnce = true } },
			{ EventId.CHALLENGE20,				new Event{ name = "Challenge20",			isOnce = true } },
			{ EventId.CHALLENGE40,				new Event{ name = "Challenge40",			isOnce = true } },
			{ EventId.CHALLENGE_ALL,			new Event{ name = "ChallengeAll",			isOnce = true } },
			{ EventId.OUTFIT_STARS_BUY,			new Event{ name = "OutfitStarsBuy",			isOnce = true } },
			{ EventId.OUTFIT_MEDAL_BUY,			new Event{ name = "OutfitMedalBuy",			isOnce = true } },
			{ EventId.FIRST_UPGRADE_HEALTH,		new Event{ name = "FirstUpgradeHealth",		isOnce = true } },
			{ EventId.FIRST_UPGRADE_ARMOR,		new Event{ name = "FirstUpgradeArmor",		isOnce = true } },
			{ EventId.FIRST_UPGRADE_ACCURACY,	new Event{ name = "FirstUpgradeAccuracy",	isOnce = true } },
			{ EventId.FIRST_UPGRADE_RAINBOW,	new Event{ name = "FirstUpgradeRainbow",	isOnce = true } },
			{ EventId.MAX_UPGRADE_HEALTH,		new Event{ name = "MaxUpgradeHealth",		isOnce = true } },
			{ EventId.MAX_UPGRADE_ARMOR,		new Event{ name = "MaxUpgradeArmor",		isOnce = true } },
			{ EventId.MAX_UPGRADE_ACCURACY,		new Event{ name = "MaxUpgradeAccuracy",		isOnce = true } },
			{ EventId.MAX_UPGRADE_RAINBOW,		new Event{ name = "MaxUpgradeRainbow",		isOnce = true } }
		};

		sentEvents	= new List<int>();
	}

	//********************************************************************************//

	public static void ReportEvent( EventId eventId )
	{
		Event eventTemplate = events[eventId];
		// The name's hash is the dedup key, so two ids sharing one name would count as a single
		// event.
		int eventHashCode = eventTemplate.name.GetHashCode();

		// Only once-only events are checked; others are sent on every call.
		if (eventTemplate.isOnce && sentEvents.Contains( eventHashCode ))
			return;

		AppsFlyer.trackRichEvent( eventTemplate.name, new Dictionary<string, string>() );

		// The hash is added even for repeatable events, so each send of one grows the list.
		sentEvents.Add( eventHashCode );
	}
	
	//********************************************************************************//

	public static void ReportRevenue( Product product )
	{
		string eventName = "af_purchase";

		// The values are built as strings.
		Dictionary<string, string> eventValues = new Dictionary<string, string>();
		eventValues.Add( "af_content_id", product.definition.id );
		// InvariantCulture keeps a dot as the decimal separator, e.g. 1.99 rather than 1,99 under
		// some locales.
		eventValues.Add( "af_revenue", product.metadata.localizedPrice.ToString( CultureInfo.InvariantCulture ) );
		eventValues.Add( "af_currency", product.metadata.isoCurrencyCode );

		AppsFlyer.trackRichEvent( eventName, eventValues );
	}

	//********************************************************************************//

	public static void Save( SerializationInfo info )
	{
		// Stores the live list under the same key that Load matches.
		info.AddValue( "AppsFlyerAnalytics_SentEvents", sentEvents );
	}
	
	//********************************************************************************//

	public static bool Load( SerializationEntry entry )
	{
		switch (entry.Name)
		{
			case "AppsFlyerAnalytics_SentEvents":
				// Replaces the whole list, so hashes added before Load are dropped; the cast
				// requires the saved value to be a List<int>.
				sentEvents = (List<int>) entry.Value;
				return true;
		}

		// False signals that this entry was not handled here.
		return false;
	}
}

//************************************************************************************//

/*
 * Sends one of five upgrade events to Unity Analytics as custom events under fixed names, passing
 * the caller's values on unchanged.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

//************************************************************************************//

public class UnityAnalytics
{
	public enum EventId
	{
		UPGRADE_FREE,
		UPGRADE_ARMOR,
		UPGRADE_HEALTH,
		UPGRADE_ACCURACY,
		UPGRADE_STARS
	}

	//********************************************************************************//

	static Dictionary<EventId, string> eventNames = new Dictionary<EventId, string>
	{
		{ EventId.UPGRADE_FREE,			"UpgradeFree" },
		{ EventId.UPGRADE_ARMOR,		"UpgradeArmor" },
		{ EventId.UPGRADE_HEALTH,		"UpgradeHealth" },
		{ EventId.UPGRADE_ACCURACY,		"UpgradeAccuracy" },
		{ EventId.UPGRADE_STARS,		"UpgradeStars" }
	};

	//********************************************************************************//

	public static void ReportEvent( EventId eventId, Dictionary<string, object> eventValues )
	{
		// An id missing from eventNames would throw KeyNotFoundException here; each of the five
		// EventId values has an entry.
		Analytics.CustomEvent( eventNames[eventId], eventValues );
	}
}

//************************************************************************************//

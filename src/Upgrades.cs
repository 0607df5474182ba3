/*
 * Tracks a level for each upgrade type, charges Coins or Medals from GameData when a level is
 * bought, and picks one upgrade at a time that can be taken without paying. Awake builds one
 * UpgradeValue per Type from the inspector level lists and publishes the static Instance, which
 * UpgradeValue reads to recognise the free upgrade, so Awake must run before any upgrade query.
 * IncreaseLevel checks affordability, advances the level, restarts the free-upgrade timers when
 * needed, reports analytics and saves GameData. GenerateUpgradeForAds picks the free upgrade under
 * a daily reset, a time cooldown and a games countdown fed by OnGamePlayed, and Save and Load
 * persist all of this.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

public class Upgrades : MonoBehaviour
{
	/// <summary>
	/// Keys of the upgrades dictionary. QUIVERS is stored and saved but is left out of
	/// TotalUpgradesLevel, HasUpgradeToUnlock and the free-upgrade candidates.
	/// </summary>
	public enum Type
	{
		ARMOR,
		HEALTH,
		AIM,
		STARS,
		QUIVERS
	}

	/// <summary>
	/// One upgrade track: an ordered level list plus the current index into it. The entry at index
	/// i+1 carries the price of moving from level i to level i+1.
	/// </summary>
	public class UpgradeValue
	{
		public Type type;
		List<UpgradeLevel> levels;

		/// <summary>
		/// Load and ClearSaveData set this directly. It must stay within 0..MaxLevel for
		/// CurrentLevel and IsMaxLevel to hold.
		/// </summary>
		public int LevelIndex { get; set; }
		public UpgradeLevel CurrentLevel { get { return levels[LevelIndex]; } }
		/// <summary>
		/// Clamped to the last entry, so at max level this returns the current level. For example,
		/// with 3 levels at index 2 it returns levels[2].
		/// </summary>
		public UpgradeLevel NextLevel { get { return levels[Mathf.Min(LevelIndex + 1, levels.Count - 1)]; } }
		public int MaxLevel { get { return levels.Count - 1; } }
		public bool IsMaxLevel { get { return LevelIndex == MaxLevel; } }

		public UpgradeValue(Type type, List<UpgradeLevel> levels)
		{
			this.type = type;
			this.levels = levels;
		}

		/// <summary>
		/// Below max level, this is true for the current free upgrade, or when the next level's
		/// price fits the matching balance (STARS against Coins, MEDALS against Medals). Any other
		/// currency is never affordable.
		/// </summary>
		public bool CanUpgrade()
		{
			if(!IsMaxLevel)
			{
				if(Upgrades.Instance.UpgradeForAds == this)
				{
					return true;
				}
				if(NextLevel.currency == Currency.STARS && NextLevel.price <= GameData.GetInstance().Coins)
				{
					return true;
				}
				if(NextLevel.currency == Currency.MEDALS && NextLevel.price <= GameData.GetInstance().Medals)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Pays the next level's price before incrementing, because NextLevel shifts afterward. The
		/// free upgrade skips payment. Affordability is not checked here; the outer IncreaseLevel
		/// checks it first.
		/// </summary>
		public void IncreaseLevel()
		{
			if(Upgrades.Instance.UpgradeForAds != this)
			{
				if(NextLevel.currency == Currency.STARS)
				{
					GameData.GetInstance().Coins -= NextLevel.price;
				}
				else if(NextLevel.currency == Currency.MEDALS)
				{
					GameData.GetInstance().Medals -= NextLevel.price;
				}
			}
			LevelIndex++;
		}
	}

	/// <summary>
	/// Serializable so the level lists can be edited in the inspector. price and currency are the
	/// cost of reaching this level.
	/// </summary>
	[Serializable]
	public struct UpgradeLevel
	{
		public float value;
		public int shownValue;
		public int price;
		public Currency currency;
	}

	public List<UpgradeLevel> armorLevels = new List<UpgradeLevel>();
	public List<UpgradeLevel> healthLevels = new List<UpgradeLevel>();
	public List<UpgradeLevel> aimLevels = new List<UpgradeLevel>();
	public List<UpgradeLevel> starsLevels = new List<UpgradeLevel>();
	public List<UpgradeLevel> quiversLevels = new List<UpgradeLevel>();

	/// <summary>
	/// Length of the cooldown that starts after the free upgrade is taken.
	/// </summary>
	public float upgradeForAdsPeriodHours;
	public int gamesCountToUpgradeForAds;

	/// <summary>
	/// The upgrade currently offered for free, or null. It is cleared when taken, on the daily
	/// reset, or when no candidates remain.
	/// </summary>
	public UpgradeValue UpgradeForAds { get; private set; }

	/// <summary>
	/// Sums four level indexes and leaves out QUIVERS. IncreaseLevel passes the result to the hat
	/// challenge report.
	/// </summary>
	public int TotalUpgradesLevel
	{
		get
		{
			return upgrades[Type.ARMOR].LevelIndex + upgrades[Type.HEALTH].LevelIndex + upgrades[Type.AIM].LevelIndex + upgrades[Type.STARS].LevelIndex;
		}
	}

	Dictionary<Type, UpgradeValue> upgrades;

	/// <summary>
	/// Earliest time a new free upgrade may be generated by time alone. It starts at now, so the
	/// first offer is not delayed.
	/// </summary>
	DateTime nextUpgradeForAdsTime = DateTime.Now;
	/// <summary>
	/// Next local midnight. Once it has passed, GenerateUpgradeForAds resets the free-upgrade state
	/// for the new day.
	/// </summary>
	DateTime purgeUpgradeForAdsTime = DateTime.Today.AddDays(1);
	/// <summary>
	/// Games countdown. A positive value counts down in OnGamePlayed, 0 lets generation skip the
	/// cooldown, and -1 disables that path until the next daily reset.
	/// </summary>
	int gamesToUpgradeForAds;
	bool firstUpgradeForAds = true;

	/// <summary>
	/// Last ARMOR, HEALTH or AIM track bought, used to bias later free-upgrade picks.
	/// </summary>
	UpgradeValue lastUpgraded;

	public static Upgrades Instance { get; private set; }

	/// <summary>
	/// Each UpgradeValue holds a reference to the inspector list, not a copy. The countdown set
	/// here may be overwritten by Load.
	/// </summary>
	void Awake()
	{
		Instance = this;

		upgrades = new Dictionary<Type, UpgradeValue>
			{
				{Type.ARMOR, new UpgradeValue(Type.ARMOR, armorLevels)},
				{Type.HEALTH, new UpgradeValue(Type.HEALTH, healthLevels)},
				{Type.AIM, new UpgradeValue(Type.AIM, aimLevels)},
				{Type.STARS, new UpgradeValue(Type.STARS, starsLevels)},
				{Type.QUIVERS, new UpgradeValue(Type.QUIVERS, quiversLevels)},
			};

		gamesToUpgradeForAds = gamesCountToUpgradeForAds;
	}

	public UpgradeValue GetUpgradeValue(Type type)
	{
		return upgrades[type];
	}

	/// <summary>
	/// Returns false without changing anything when the track cannot be upgraded. CanUpgrade must
	/// run before UpgradeForAds is cleared below, because its free check reads that property.
	/// </summary>
	public bool IncreaseLevel(Type type)
	{
		UpgradeValue value = GetUpgradeValue(type);
		if(!value.CanUpgrade())
		{
			return false;
		}

		value.IncreaseLevel();

		// After the increment, CurrentLevel is the level just bought, so these are the prices just
		// paid. The report adds them back to show the balances before purchase: Coins 100 with
		// price 30 leaves 70, and Stars reports 100.
		int starsPrice = value.CurrentLevel.currency == Currency.STARS ? value.CurrentLevel.price : 0;
		int medalsPrice = value.CurrentLevel.currency == Currency.MEDALS ? value.CurrentLevel.price : 0;

		// Captured before UpgradeForAds is nulled below, because the analytics branch still needs
		// it.
		bool isUpgradeForAds = value == UpgradeForAds;
		if(isUpgradeForAds)
		{
			nextUpgradeForAdsTime = DateTime.Now.AddHours(upgradeForAdsPeriodHours);
			// A countdown of 0 means this offer skipped the cooldown through games. Setting it to
			// -1 blocks that path until the daily reset, while a positive count restarts.
			if(gamesToUpgradeForAds == 0)
			{
				gamesToUpgradeForAds = -1;
			}
			else if(gamesToUpgradeForAds > 0)
			{
				gamesToUpgradeForAds = gamesCountToUpgradeForAds;
			}
			UpgradeForAds = null;
		}

		// Only these three types are recorded as lastUpgraded here.
		if(type == Type.ARMOR || type == Type.HEALTH || type == Type.AIM)
		{
			lastUpgraded = value;
		}

		if(isUpgradeForAds)
		{
			// A free upgrade paid nothing, so the current balances are reported as they are.
			var analyticsValues = new Dictionary<string, object>
			{
				{"UpgradeId", type},
				{"Level", value.LevelIndex},
				{"BestScore", GameData.GetInstance().GetBestScore()},
				{"Stars", GameData.GetInstance().Coins},
				{"Medals", GameData.GetInstance().Medals}
			};
			UnityAnalytics.ReportEvent(UnityAnalytics.EventId.UPGRADE_FREE, analyticsValues);
			FacebookAnalytics.ReportEvent(FacebookAnalytics.EventId.UPGRADE_FREE, analyticsValues);
			AmplitudeAnalytics.ReportEvent(AmplitudeAnalytics.EventId.UPGRADE_FREE, analyticsValues);
		}
		else
		{
			string s_eventId = null;
			var analyticsValues = new Dictionary<string, object>
			{
				{"Level", value.LevelIndex},
				{"BestScore", GameData.GetInstance().GetBestScore()},
				{"Stars", GameData.GetInstance().Coins + starsPrice},
				{"Medals", GameData.GetInstance().Medals + medalsPrice}
			};
			// QUIVERS has no case, so buying it sends no analytics event and no StatisticsManager
			// report.
			switch(type)
			{
				case Type.ARMOR:
					s_eventId = "event_buy_armor_upgrade";
					UnityAnalytics.ReportEvent(UnityAnalytics.EventId.UPGRADE_ARMOR, analyticsValues);
					FacebookAnalytics.ReportEvent(FacebookAnalytics.EventId.UPGRADE_ARMOR, analyticsValues);
					AmplitudeAnalytics.ReportEvent(AmplitudeAnalytics.EventId.UPGRADE_ARMOR, analyticsValues);
					break;
				case Type.HEALTH:
					s_eventId = "event_buy_health_upgrade";
					UnityAnalytics.ReportEvent(UnityAnalytics.EventId.UPGRADE_HEALTH, analyticsValues);
					FacebookAnalytics.ReportEvent(FacebookAnalytics.EventId.UPGRADE_HEALTH, analyticsValues);
					AmplitudeAnalytics.ReportEvent(AmplitudeAnalytics.EventId.UPGRADE_HEALTH, analyticsValues);
					break;
				case Type.AIM:
					s_eventId = "event_buy_aim_upgrade";
					UnityAnalytics.ReportEvent(UnityAnalytics.EventId.UPGRADE_ACCURACY, analyticsValues);
					FacebookAnalytics.ReportEvent(FacebookAnalytics.EventId.UPGRADE_ACCURACY, analyticsValues);
					AmplitudeAnalytics.ReportEvent(AmplitudeAnalytics.EventId.UPGRADE_ACCURACY, analyticsValues);
					break;
				case Type.STARS:
					s_eventId = "event_buy_star_upgrade";
					UnityAnalytics.ReportEvent(UnityAnalytics.EventId.UPGRADE_STARS, analyticsValues);
					FacebookAnalytics.ReportEvent(FacebookAnalytics.EventId.UPGRADE_STARS, analyticsValues);
					AmplitudeAnalytics.ReportEvent(AmplitudeAnalytics.EventId.UPGRADE_STARS, analyticsValues);
					break;
			}

			if(s_eventId != null)
			{
				StatisticsManager.GetInstance().Report(s_eventId, value.LevelIndex);
			}
		}

		// Every successful upgrade, free or paid, reaches this report and the save.
		GameData.GetInstance().ReportHatChallengeAction(HatChallengeAction.buyUpgrade, TotalUpgradesLevel);
		GameData.GetInstance().Save();

		return true;
	}

	public bool HasUpgradeToUnlock()
	{
		// Goes through CanUpgrade, so the current free upgrade counts as unlockable even without
		// funds.
		return upgrades[Type.ARMOR].CanUpgrade() ||
			upgrades[Type.HEALTH].CanUpgrade() ||
			upgrades[Type.AIM].CanUpgrade() ||
			upgrades[Type.STARS].CanUpgrade();
	}

	public void GenerateUpgradeForAds()
	{
		// Below two gameplays nothing is generated and the state is left untouched.
		if(GameData.GetInstance().GetGameplays() < 2)
		{
			return;
		}
		// Daily reset: the next midnight is scheduled, the games countdown refills and any pending
		// offer is dropped.
		if(DateTime.Now >= purgeUpgradeForAdsTime)
		{
			purgeUpgradeForAdsTime = DateTime.Today.AddDays(1);
			gamesToUpgradeForAds = gamesCountToUpgradeForAds;
			UpgradeForAds = null;
		}
		// Before the cooldown ends, only a countdown of exactly 0 lets generation go on.
		if(DateTime.Now < nextUpgradeForAdsTime && gamesToUpgradeForAds != 0)
		{
			return;
		}
		// After the cooldown, an existing offer is kept rather than replaced.
		if(DateTime.Now >= nextUpgradeForAdsTime && UpgradeForAds != null)
		{
			return;
		}

		List<UpgradeValue> upgradeVariants = new List<UpgradeValue>();
		// These caps (20, 20, 5) are fixed here and do not depend on each list's MaxLevel.
		if(upgrades[Type.ARMOR].LevelIndex < 20)
		{
			upgradeVariants.Add(upgrades[Type.ARMOR]);
		}
		if(upgrades[Type.HEALTH].LevelIndex < 20)
		{
			upgradeVariants.Add(upgrades[Type.HEALTH]);
		}
		if(upgrades[Type.AIM].LevelIndex < 5)
		{
			upgradeVariants.Add(upgrades[Type.AIM]);
		}
		// STARS is a candidate only for the first offer ever made.
		if(firstUpgradeForAds && !upgrades[Type.STARS].IsMaxLevel)
		{
			upgradeVariants.Add(upgrades[Type.STARS]);
		}

		if(upgradeVariants.Count == 0)
		{
			UpgradeForAds = null;
			return;
		}
		// The first offer is always a uniform random pick and clears the flag, even if it is never
		// taken.
		if(firstUpgradeForAds)
		{
			firstUpgradeForAds = false;
			UpgradeForAds = SelectRandomUpgrade(upgradeVariants);
			return;
		}

		float rnd = UnityEngine.Random.value;
		// When the last bought track is a candidate, the split is about 34% cheapest, 33% that
		// track and 33% random. Otherwise it is 50% cheapest and 50% random.
		if(upgradeVariants.Contains(lastUpgraded))
		{
			if(rnd < 0.34f)
			{
				UpgradeForAds = SelectCheapestUpgrade(upgradeVariants);
			}
			else if(rnd < 0.67)
			{
				UpgradeForAds = SelectLastUpgraded(upgradeVariants);
			}
			else
			{
				UpgradeForAds = SelectRandomUpgrade(upgradeVariants);
			}
		}
		else
		{
			if(rnd < 0.5f)
			{
				UpgradeForAds = SelectCheapestUpgrade(upgradeVariants);
			}
			else
			{
				UpgradeForAds = SelectRandomUpgrade(upgradeVariants);
			}
		}
	}

	/// <summary>
	/// Compares NextLevel.price across currencies as plain numbers and breaks ties at random. For
	/// example, prices 50, 30 and 30 give either 30-priced track with equal odds. values must not
	/// be empty.
	/// </summary>
	UpgradeValue SelectCheapestUpgrade(List<UpgradeValue> values)
	{
		UpgradeValue cheapest = values[0];
		foreach(UpgradeValue value in values)
		{
			if(value.NextLevel.price < cheapest.NextLevel.price)
			{
				cheapest = value;
			}
		}
		List<UpgradeValue> cheapests = new List<UpgradeValue> {cheapest};
		foreach(UpgradeValue value in values)
		{
			if(value != cheapest && value.NextLevel.price == cheapest.NextLevel.price)
			{
				cheapests.Add(value);
			}
		}
		return cheapests[UnityEngine.Random.Range(0, cheapests.Count)];
	}

	UpgradeValue SelectLastUpgraded(List<UpgradeValue> values)
	{
		// The Range upper bound is exclusive for ints, so any index from 0 to Count-1 can be
		// picked.
		return lastUpgraded != null ? lastUpgraded : values[UnityEngine.Random.Range(0, values.Count)];
	}

	UpgradeValue SelectRandomUpgrade(List<UpgradeValue> values)
	{
		return values[UnityEngine.Random.Range(0, values.Count)];
	}

	public void OnGamePlayed()
	{
		// Stops at 0 and never touches -1, so a disabled countdown stays disabled until the daily
		// reset.
		if(gamesToUpgradeForAds > 0)
		{
			gamesToUpgradeForAds--;
		}
	}

	public void Save(SerializationInfo info)
	{
		info.AddValue("Upgrades_ArmorLevel", upgrades[Type.ARMOR].LevelIndex);
		info.AddValue("Upgrades_HealthLevel", upgrades[Type.HEALTH].LevelIndex);
		info.AddValue("Upgrades_AimLevel", upgrades[Type.AIM].LevelIndex);
		info.AddValue("Upgrades_StarsLevel", upgrades[Type.STARS].LevelIndex);
		info.AddValue("Upgrades_QuiversLevel", upgrades[Type.QUIVERS].LevelIndex);
		info.AddValue("Upgrades_NextUpgradeForAdsTime", nextUpgradeForAdsTime);
		info.AddValue("Upgrades_PurgeUpgradeForAdsTime", purgeUpgradeForAdsTime);
		info.AddValue("Upgrades_GamesToUpgradeForAds", gamesToUpgradeForAds);
		info.AddValue("Upgrades_FirstUpgradeForAds", firstUpgradeForAds);
		// The two optional keys are written only when set. When they are absent, Load leaves the
		// fields at their current values.
		if(UpgradeForAds != null)
		{
			info.AddValue("Upgrades_UpgradeForAds", UpgradeForAds.type);
		}
		if(lastUpgraded != null)
		{
			info.AddValue("Upgrades_LastUpgraded", lastUpgraded.type);
		}
	}

	/// <summary>
	/// Handles one entry per call and returns false for names it does not recognise. The keys
	/// upgradeArmor, upgradeHealth, upgradeAim and upgradeRainbow hold levels on another scale and
	/// are rescaled by the Convert methods.
	/// </summary>
	public bool Load(SerializationEntry entry)
	{
		switch(entry.Name)
		{
			case "Upgrades_ArmorLevel":
				upgrades[Type.ARMOR].LevelIndex = (int)entry.Value;
				break;
			case "upgradeArmor":
				ConvertArmor((int)entry.Value);
				break;
			case "Upgrades_HealthLevel":
				upgrades[Type.HEALTH].LevelIndex = (int)entry.Value;
				break;
			case "upgradeHealth":
				ConvertHealth((int)entry.Value);
				break;
			case "Upgrades_AimLevel":
				upgrades[Type.AIM].LevelIndex = (int)entry.Value;
				break;
			case "upgradeAim":
				ConvertAim((int)entry.Value);
				break;
			case "Upgrades_StarsLevel":
				upgrades[Type.STARS].LevelIndex = (int)entry.Value;
				break;
			case "upgradeRainbow":
				ConvertStars((int)entry.Value);
				break;
			case "Upgrades_QuiversLevel":
				upgrades[Type.QUIVERS].LevelIndex = (int)entry.Value;
				break;
			case "Upgrades_NextUpgradeForAdsTime":
				nextUpgradeForAdsTime = (DateTime)entry.Value;
				break;
			case "Upgrades_PurgeUpgradeForAdsTime":
				purgeUpgradeForAdsTime = (DateTime)entry.Value;
				break;
			case "Upgrades_GamesToUpgradeForAds":
				gamesToUpgradeForAds = (int)entry.Value;
				break;
			case "Upgrades_FirstUpgradeForAds":
				firstUpgradeForAds = (bool)entry.Value;
				break;
			case "Upgrades_UpgradeForAds":
				UpgradeForAds = upgrades[(Type)entry.Value];
				break;
			case "Upgrades_LastUpgraded":
				lastUpgraded = upgrades[(Type)entry.Value];
				break;
			default:
				return false;
		}
		return true;
	}

	/// <summary>
	/// Maps n &gt; 0 to n*6-1, so 2 becomes 11. Zero or a negative value becomes 0.
	/// </summary>
	void ConvertArmor(int value)
	{
		upgrades[Type.ARMOR].LevelIndex = (value > 0) ? value * 6 - 1 : 0;
	}

	void ConvertHealth(int value)
	{
		upgrades[Type.HEALTH].LevelIndex = (value > 0) ? value * 6 - 1 : 0;
	}

	/// <summary>
	/// Maps n &gt; 0 to n+1, so 3 becomes 4.
	/// </summary>
	void ConvertAim(int value)
	{
		upgrades[Type.AIM].LevelIndex = (value > 0) ? value + 1 : 0;
	}

	/// <summary>
	/// Maps n &gt; 0 to n*4-1, so 2 becomes 7.
	/// </summary>
	void ConvertStars(int value)
	{
		upgrades[Type.STARS].LevelIndex = (value > 0) ? value * 4 - 1 : 0;
	}

	public void ClearSaveData()
	{
		upgrades[Type.ARMOR].LevelIndex = 0;
		upgrades[Type.HEALTH].LevelIndex = 0;
		upgrades[Type.AIM].LevelIndex = 0;
		upgrades[Type.STARS].LevelIndex = 0;
		upgrades[Type.QUIVERS].LevelIndex = 0;
		nextUpgradeForAdsTime = DateTime.Now;
		// Setting the reset time to now makes the next GenerateUpgradeForAds (after two gameplays)
		// run the daily reset, which also clears UpgradeForAds.
		purgeUpgradeForAdsTime = DateTime.Now;
		gamesToUpgradeForAds = gamesCountToUpgradeForAds;
		firstUpgradeForAds = true;
		lastUpgraded = null;
	}
}

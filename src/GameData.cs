/*
 * Holds the save game as a singleton that loads on first use, and stores it in gamedata.dat under
 * the persistent data path using BinaryFormatter. Serialization is custom. GetObjectData writes
 * its own values under names starting with "GameData_" and lets Upgrades and AppsFlyerAnalytics
 * add their own entries to the same record. The deserializing constructor reads each entry back; a
 * name it doesn't recognize goes first to Upgrades, then to AppsFlyerAnalytics. BuyUpgrade spends
 * the coins and saves at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

//************************************************************************************//

/// <summary>
/// The save game. Best score and games played are raised by the play screen.
/// </summary>
[Serializable]
public class GameData : ISerializable
{
	static GameData instance;

	public int Coins { get; set; }
	public int Medals { get; set; }

	public int bestScore;
	public int gameplays;
	public int upgradesCount;

	Dictionary<HatChallengeAction, int> hatChallengeProgress = new Dictionary<HatChallengeAction, int>();

	//********************************************************************************//

	public static GameData GetInstance()
	{
		// The first call loads. Load replaces instance, so a later direct call to Load swaps out
		// an object that callers may still hold.
		if (instance == null)
			Load();
		return instance;
	}

	static string FilePath()
	{
		return Path.Combine( Application.persistentDataPath, "gamedata.dat" );
	}

	//********************************************************************************//

	public static void Load()
	{
		// Without a save file, a fresh record starts with every value at zero and an empty
		// challenge table.
		if (!File.Exists( FilePath() ))
		{
			instance = new GameData();
			return;
		}
		using (FileStream stream = File.OpenRead( FilePath() ))
			instance = (GameData) new BinaryFormatter().Deserialize( stream );
	}

	public void Save()
	{
		using (FileStream stream = File.Create( FilePath() ))
			new BinaryFormatter().Serialize( stream, this );
	}

	//********************************************************************************//

	public int GetBestScore()	{ return bestScore; }
	public int GetGameplays()	{ return gameplays; }
	public int GetUpgradesCount()	{ return upgradesCount; }

	public bool CanUpgrade()
	{
		// Both limits must hold: fewer than 15 upgrades and at least 100 coins. For example, 200
		// coins allow two purchases, which leave 0 coins and block a third.
		return upgradesCount < Constants.META_UPGRADES_COUNT && Coins >= Constants.META_UPGRADE_COST;
	}

	public void BuyUpgrade()
	{
		// Expects CanUpgrade to be true; this method does no check of its own.
		Coins -= Constants.META_UPGRADE_COST;
		upgradesCount++;
		Save();
	}

	public void ReportHatChallengeAction( HatChallengeAction action, int value )
	{
		// Keeps only the latest value for each action, overwriting any earlier one.
		hatChallengeProgress[action] = value;
	}

	//********************************************************************************//

	public GameData()
	{
	}

	/// <summary>
	/// Reads entries by name, so a save that lacks an entry leaves that value at its default.
	/// </summary>
	protected GameData( SerializationInfo info, StreamingContext context )
	{
		foreach (SerializationEntry entry in info)
		{
			switch (entry.Name)
			{
				case "GameData_Coins":			Coins = (int) entry.Value;			break;
				case "GameData_Medals":			Medals = (int) entry.Value;			break;
				case "GameData_BestScore":		bestScore = (int) entry.Value;		break;
				case "GameData_Gameplays":		gameplays = (int) entry.Value;		break;
				case "GameData_UpgradesCount":	upgradesCount = (int) entry.Value;	break;
				case "GameData_HatChallenge":
					hatChallengeProgress = (Dictionary<HatChallengeAction, int>) entry.Value;
					break;
				default:
					// Upgrades.Load reports whether it took the entry; only when it did not does
					// AppsFlyerAnalytics get the entry. Upgrades.Instance is read here, so it must
					// exist before a save is first loaded.
					if (!Upgrades.Instance.Load( entry ))
						AppsFlyerAnalytics.Load( entry );
					break;
			}
		}
	}

	public void GetObjectData( SerializationInfo info, StreamingContext context )
	{
		info.AddValue( "GameData_Coins", Coins );
		info.AddValue( "GameData_Medals", Medals );
		info.AddValue( "GameData_BestScore", bestScore );
		info.AddValue( "GameData_Gameplays", gameplays );
		info.AddValue( "GameData_UpgradesCount", upgradesCount );
		info.AddValue( "GameData_HatChallenge", hatChallengeProgress );
		// Upgrades.Instance must also exist when saving, since it adds its entries to the same
		// record.
		Upgrades.Instance.Save( info );
		AppsFlyerAnalytics.Save( info );
	}
}

//************************************************************************************//

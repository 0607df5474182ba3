/*
 * Posts a score to the platform leaderboard with the given id, ignoring whether the post
 * succeeded.
 */
using UnityEngine;

public class StatisticsManager
{
	static StatisticsManager instance = new StatisticsManager();

	public static StatisticsManager GetInstance()
	{
		return instance;
	}

	public void Report( string id, int value )
	{
		Social.ReportScore( value, id, delegate( bool success ) {} );
	}
}

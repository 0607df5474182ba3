/// <summary>
/// The price of one farm upgrade and the cap on how many upgrades GameData allows.
/// </summary>
public class Constants {

	public const int META_UPGRADE_COST = 100;
	public const int META_UPGRADES_COUNT = 15;

}

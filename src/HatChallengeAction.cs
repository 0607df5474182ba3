/// <summary>
/// Actions whose latest progress value GameData keeps, keyed by this enum.
/// </summary>
public enum HatChallengeAction { buyUpgrade }

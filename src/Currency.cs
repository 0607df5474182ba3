/// <summary>
/// The two currencies an upgrade level can be priced in.
/// </summary>
public enum Currency { STARS, MEDALS }

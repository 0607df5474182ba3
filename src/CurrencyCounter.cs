/// <summary>
/// Enumerates four values numbered from 0, so Stars is the default.
/// </summary>
public enum Сurrency {Stars, Advertising, Challenges, IAP}

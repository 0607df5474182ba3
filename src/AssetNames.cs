/// <summary>
/// Keeps the string names of assets as constants so every caller uses one spelling of each key; the
/// entries from LINE_GIFT onward share a "messages/" prefix.
/// </summary>
class AssetNames {

    public const string EMPTY_OBJECT = "empty_object";
    public const string WHITE = "white";

    public const string GLOW = "glow";
    public const string SPIKE = "spike";
    public const string ENEMY = "enemy";
    public const string COIN = "coin";
    public const string CLOCK_BONUS = "clock_bonus";
    public const string STAR = "star";
    /// <summary>
    /// The constant name and its value differ: HAND holds "hand_tutorial".
    /// </summary>
    public const string HAND = "hand_tutorial";
    public const string GIFT_BOX = "gift_box";
    public const string SHINING = "shining";
    public const string COIN_MENU = "coin_menu";
    public const string PLUS_LABEL = "plus_label";
    public const string CIRCLE = "circle";
    public const string RAY = "ray";
    /// <summary>
    /// The words in the value run in the opposite order to the name, "blink_coin".
    /// </summary>
    public const string COIN_BLINK = "blink_coin";

    //Messages

    public const string LINE_GIFT = "messages/line_gift";
    public const string LINE_GIFT_TIMER = "messages/line_gift_timer";
    public const string LINE_TOGO = "messages/line_togo";
    public const string LINE_UNLOCK_HERO = "messages/line_unlock_hero";
    public const string LINE_REWARDED_VIDEO = "messages/line_rewarded_video";
    /// <summary>
    /// These values keep mixed case after the prefix, unlike the lowercase ones above.
    /// </summary>
    public const string LINE_ENDLESS_TASK = "messages/line_EndlessTask";
    public const string LINE_CUPBOARD = "messages/line_Cupboard";
    public const string LINE_HALLOWEEN = "messages/line_Halloween";

}

/*
 * String keys for music and sound effects, grouped by blank lines into interface, bow and rope,
 * animals and props, hits, cries, and game events. They are compile-time constants, so each use is
 * replaced by its string value where it is compiled.
 */
using UnityEngine;

/// <summary>
/// With no access modifier the class is internal to its assembly, and its members are read through
/// the type name.
/// </summary>
class Sounds {

	/// <summary>
	/// Changing a value changes the key string that code using the constant passes on; renaming a
	/// constant only changes the code.
	/// </summary>
	public const string MUSIC  = "music";
	public const string CLICK  = "click";
	public const string COIN  = "coin";
	public const string NEW_HIGHSCORE  = "new_highscore";
	public const string NEW_SKIN  = "new_skin";

	public const string BOW_SHOOT  = "bow_shoot";
	public const string BOW_STRETCH  = "bow_stretch";
	/// <summary>
	/// Numbered keys such as _1 to _3 are separate strings, so each variant needs its own key.
	/// </summary>
	public const string CUT_ROPE_1  = "cut_rope_1";
	public const string CUT_ROPE_2  = "cut_rope_2";
	public const string CUT_ROPE_3  = "cut_rope_3";

	public const string FROG  = "frog";
	public const string STICK_IN_WOOD  = "stick_in_wood";
	public const string DUCK  = "duck";
	public const string CAT  = "cat";
	public const string PHOTO = "photo";
	public const string BUY  = "buy";
	public const string BUBBLE  = "bubble";

	public const string STICK_IN_BODY_1  = "stick_in_body_1";
	public const string STICK_IN_BODY_2  = "stick_in_body_2";
	public const string STICK_IN_BODY_3  = "stick_in_body_3";
	public const string ARROW_HEAD_CONTACT  = "arrow_head_contact";

	/// <summary>
	/// Seven cry keys exist, from CRY_1 to CRY_7.
	/// </summary>
	public const string CRY_1  = "cry_1";
	public const string CRY_2  = "cry_2";
	public const string CRY_3  = "cry_3";
	public const string CRY_4  = "cry_4";
	public const string CRY_5  = "cry_5";
	public const string CRY_6  = "cry_6";
	public const string CRY_7  = "cry_7";

	public const string WATER_SPLASH  = "water_splash";
	public const string DIE = "die";
	public const string REBOUND = "rebound";
	public const string RAVEN_FLY  = "raven_fly";
	public const string SPARROW_FLY  = "sparrow_fly";
	public const string BREAK_GLASS  = "break_glass";
	public const string CHALLENGE_COMPLETED  = "challenge_completed";
	public const string CHALLENGE_FAILED  = "challenge_failed";
	public const string GRIFFIN = "griffin";
}

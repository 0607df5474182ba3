/// <summary>
/// Triggers one iOS haptic feedback of the given type.
/// </summary>
class Utils {

	public static void Haptic(iOSHapticFeedback.iOSFeedbackType type) {
		iOSHapticFeedback.Instance.Trigger(type);
	}

}

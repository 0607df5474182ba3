// Stand-in for the iOS haptic feedback plug-in: there is no device here, so a tap is logged.
public class iOSHapticFeedback
{
    public enum iOSFeedbackType { SelectionChange }

    public static readonly iOSHapticFeedback Instance = new iOSHapticFeedback();

    public void Trigger(iOSFeedbackType feedbackType) { UnityEngine.Debug.Log("[haptic] " + feedbackType); }
}

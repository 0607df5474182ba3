/*
 * Shrinks a Text uniformly so its preferred width fits maxWidth, else resets the scale to one.
 */
using UnityEngine;

using UnityEngine.UI;

public class DNTextFitter : MonoBehaviour
{
    public float maxWidth = 1000.0f;

    public void Fit()
    {
        Text txt = GetComponent<Text>();
        if (txt.preferredWidth > maxWidth)
        {
            // For example, 1500 preferred at max 1000 gives 0.667.
            float scale = maxWidth / txt.preferredWidth;
            txt.transform.localScale = new Vector3(scale, scale);
        }
        else
        {
            txt.transform.localScale = Vector3.one;
        }
    }
}

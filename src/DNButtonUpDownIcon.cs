/*
 * Shows a press by shrinking the object to 90 percent, keeping its scale at press time to restore
 * on release.
 */
using UnityEngine;

public class DNButtonUpDownIcon : DNButtonBase
{
    private Vector3 normalScale;

    protected override void ShowPressed(bool isPressed)
    {
        if (isPressed)
        {
            normalScale = transform.localScale;
            transform.localScale = normalScale * 0.9f;
        }
        else
        {
            transform.localScale = normalScale;
        }
    }
}

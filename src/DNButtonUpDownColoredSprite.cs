/*
 * Shows a press by tinting the sprite gray, then restoring white.
 */
using UnityEngine;

public class DNButtonUpDownColoredSprite : DNButtonBase
{
    protected override void ShowPressed(bool isPressed)
    {
        sprite.color = isPressed ? Color.gray : Color.white;
    }
}

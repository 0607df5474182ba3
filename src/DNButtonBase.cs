/*
 * A tap button. OnMouseDown arms it when the press lands inside its sprite's scaled box. OnMouseUp
 * disarms it and runs the handler only if the release also lands inside, so sliding off before
 * release cancels the tap. Subclasses change only the pressed look, through ShowPressed. Init must
 * run before any input, because the hit test reads the sprite that Init fetches.
 */
using UnityEngine;
using System;

public class DNButtonBase : DNGuiObject
{
    protected Action callback;
    protected SpriteRenderer sprite;
    protected bool pressed;
    public float hitZoneScaleX = 1.0f;
    public float hitZoneScaleY = 1.0f;

    public override void Init()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    public override void SetHandler(Action handler)
    {
        callback = handler;
    }

    public override bool OnMouseDown(Vector2 pos)
    {
        if (HitTestSmart(pos))
        {
            pressed = true;
            ShowPressed(true);
            return true;
        }
        return false;
    }

    public override bool OnMouseUp(Vector2 pos)
    {
        // A button that was never armed lets the release pass on to the other buttons.
        if (!pressed)
        {
            return false;
        }
        pressed = false;
        ShowPressed(false);
        if (HitTestSmart(pos))
        {
            DNSoundManager.GetInstance().PlaySound(Sounds.CLICK, 1f);
            if (callback != null)
            {
                callback();
            }
        }
        // Returns true once armed, even when the release misses, so DNGameState stops offering
        // that release to other buttons.
        return true;
    }

    protected virtual void ShowPressed(bool isPressed)
    {

    }

    /// <summary>
    /// The hit-zone scales stretch the half-size of the box. At 1 the box matches the sprite
    /// bounds; at 1.5 it reaches half again as far from the centre.
    /// </summary>
    protected virtual bool HitTestSmart(Vector2 pos)
    {
        Bounds bounds = sprite.bounds;
        return Mathf.Abs(pos.x - bounds.center.x) < bounds.extents.x * hitZoneScaleX &&
            Mathf.Abs(pos.y - bounds.center.y) < bounds.extents.y * hitZoneScaleY;
    }
}

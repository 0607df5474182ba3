/*
 * Base for input-aware GUI objects: mouse handlers return false (unhandled) by default, and the
 * handler and alpha show/hide hooks do nothing until a subclass overrides them.
 */
using UnityEngine;
using System;

public class DNGuiObject : DNGameObject
{
    public bool inputEnabled = true;

    public virtual bool OnMouseDown(Vector2 pos)
    {
        return false;
    }

    public virtual bool OnMouseUp(Vector2 pos)
    {
        return false;
    }

    public virtual bool OnMouseMove(Vector2 pos)
    {
        return false;
    }

    public virtual void SetHandler(Action handler)
    {
       
    }

    public virtual void RunShowWithAlphaAnim(float delay = 0)
    {
       
    }

    public virtual void RunHideWithAlphaAnim(float delay = 0)
    {
        
    }
}

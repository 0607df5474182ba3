/*
 * No-op IUpdatable base: it only counts elapsed time in liveTime and flags itself dead on
 * KillObject, and subclasses override the hooks.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class EmptyUpdatable : IUpdatable
{
    private bool killed = false;
    protected float liveTime = 0;

    public virtual void UpdateLogic(float dt)
    {
        // Overrides must call base for liveTime to advance.
        liveTime += dt;
    }

    public virtual void ForceUpdate(float dt)
    {

    }

    public virtual void LateUpdateLogic(float dt)
    {

    }

    public void KillObject()
    {
        killed = true;
    }

    public bool IsDead()
    {
        return killed;
    }

    public virtual void OnDead()
    {
    }

    public virtual void Init()
    {

    }
}

/*
 * Calls the callback every delay seconds, up to repeats times, then kills itself.
 */
using System;

public class DNTimer : EmptyUpdatable
{
    private Action callback;
    private float delay;
    private int repeats;

    public DNTimer(Action callback, float delay, int repeats)
    {
        this.callback = callback;
        this.delay = delay;
        this.repeats = repeats;
    }

    public override void UpdateLogic(float dt)
    {
        base.UpdateLogic(dt);
        // Catches up within one update. With liveTime at 0.7 and delay at 0.3, two calls run if
        // repeats allow, and 0.1 carries over.
        while (repeats > 0 && liveTime >= delay)
        {
            liveTime -= delay;
            repeats--;
            callback();
        }
        // A timer made with repeats of 0 or less is killed on its first update without calling
        // back.
        if (repeats <= 0)
        {
            KillObject();
        }
    }
}

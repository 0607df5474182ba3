/*
 * A screen state that updates its own list of IUpdatable objects and routes touches to its GUI
 * children. UpdateLogic first updates every living object, then removes the dead ones and calls
 * their OnDead, so an object killed during the update pass is gone by the end of that same frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class DNGameState : DNGameObject
{
    private List<IUpdatable> objects = new List<IUpdatable>();

    public void AddGameObject(IUpdatable obj)
    {
        // Init runs as soon as the object is added, before its first update.
        obj.Init();
        objects.Add(obj);
    }

    public void UpdateLogic(float dt)
    {
        // A callback may add objects: they are updated from the next frame on.
        foreach (IUpdatable obj in objects.ToArray())
        {
            if (!obj.IsDead())
            {
                obj.UpdateLogic(dt);
            }
        }
        // The second pass also works on a copy, so removing from objects during the loop is
        // allowed.
        foreach (IUpdatable obj in objects.ToArray())
        {
            if (obj.IsDead())
            {
                objects.Remove(obj);
                obj.OnDead();
            }
        }
    }

    public void OnMouseDown(Vector2 pos)
    {
        // Offers the press to enabled GUI children in the order GetComponentsInChildren returns
        // them, skipping inactive ones, and stops at the first child that claims it.
        foreach (DNGuiObject gui in GetComponentsInChildren<DNGuiObject>())
        {
            if (gui.inputEnabled && gui.OnMouseDown(pos))
            {
                return;
            }
        }
    }

    public void OnMouseUp(Vector2 pos)
    {
        foreach (DNGuiObject gui in GetComponentsInChildren<DNGuiObject>())
        {
            if (gui.inputEnabled && gui.OnMouseUp(pos))
            {
                return;
            }
        }
    }

    public void RunHideGuiTweens()
    {
        foreach (DNGuiObject gui in GetComponentsInChildren<DNGuiObject>())
        {
            gui.RunHideWithAlphaAnim();
        }
    }
}

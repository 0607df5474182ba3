/*
 * Keeps a stack of game states picked from the states array, and gives touches and logic only to
 * the top state each frame. PushState shows the first state of the requested type and calls Init
 * on all its DNGameObjects, inactive ones included. PopState hides the top state.
 */
using System.Collections.Generic;
using UnityEngine;

public class DNStateManager : MonoBehaviour
{
    private static DNStateManager instance;

    public DNGameState[] states;
    public readonly List<DNGameState> stack = new List<DNGameState>();

    public static DNStateManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// If no state has type T, nothing is pushed. A state already on the stack can be pushed again.
    /// </summary>
    public void PushState<T>() where T : DNGameState
    {
        foreach (DNGameState state in states)
        {
            if (state is T)
            {
                stack.Add(state);
                state.gameObject.SetActive(true);
                foreach (DNGameObject obj in state.GetComponentsInChildren<DNGameObject>(true))
                {
                    obj.Init();
                }
                return;
            }
        }
    }

    public void PopState()
    {
        // An empty stack throws here.
        DNGameState state = stack[stack.Count - 1];
        stack.RemoveAt(stack.Count - 1);
        state.gameObject.SetActive(false);
    }

    void Update()
    {
        // Needs at least one pushed state; with an empty stack this line throws.
        DNGameState top = stack[stack.Count - 1];
        // The screen position becomes a world point before the buttons test it.
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            top.OnMouseDown(pos);
        }
        if (Input.GetMouseButtonUp(0))
        {
            top.OnMouseUp(pos);
        }
        top.UpdateLogic(Time.deltaTime);
    }
}

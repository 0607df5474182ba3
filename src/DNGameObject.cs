/*
 * Base script whose Init the state manager calls each time its state is pushed.
 */
using UnityEngine;

public class DNGameObject : MonoBehaviour
{
    public virtual void Init()
    {

    }
}

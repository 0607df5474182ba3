/*
 * Plays a named clip from the sounds resource folder. GetInstance returns null until Awake has
 * run, so callers depend on Awake having come first.
 */
using UnityEngine;

public class DNSoundManager : MonoBehaviour
{
    private static DNSoundManager instance;

    public static DNSoundManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void PlaySound(string name, float volume)
    {
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("sounds/" + name), transform.position, volume);
    }
}

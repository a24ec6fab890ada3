/*
 * Removes its game object once the length of its AudioSource clip has passed, counted from Awake.
 */
using UnityEngine;

public class AudioElement : MonoBehaviour 
{
	void Awake () 
    {
        Destroy(gameObject, GetComponent<AudioSource>().clip.length);
	}
}

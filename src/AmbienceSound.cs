/*
 * Each physics step copies the saved "sound" preference into this object's audio volume.
 */
using UnityEngine;

public class AmbienceSound : MonoBehaviour
{
    void FixedUpdate()
    {
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("sound");
    }
}

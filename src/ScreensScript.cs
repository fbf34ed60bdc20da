/*
 * Marks this object to survive later scene loads once Start runs.
 */
using UnityEngine;

public class ScreensScript : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

}

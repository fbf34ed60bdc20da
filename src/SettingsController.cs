using UnityEngine;

/// <summary>
/// The main menu's settings panel: the settings button opens it, the sound slider saves the volume.
/// </summary>
public class SettingsController : MonoBehaviour
{
    public void OpenSettings()
    {
        // Shown by scale, as KeyboardController hides it, so that GameObject.Find still sees it.
        transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("KeyboardController").GetComponent<KeyboardController>().InSettings = true;
    }

    public void SaveSound(float value)
    {
        // Every audio source reads "sound" at each physics step.
        PlayerPrefs.SetFloat("sound", value);
    }
}

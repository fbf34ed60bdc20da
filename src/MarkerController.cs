using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarkerController : MonoBehaviour
{
    public GameObject childText;
    private void OnEnable()
    {
        StartCoroutine(ShowMarker());
    }
    /// <summary>
    /// After a 0.5 s delay, the image and its child text fade in together from alpha 0 to 1 over
    /// 0.5 s.
    /// </summary>
    private IEnumerator ShowMarker()
    {
        yield return new WaitForSeconds(0.5f);
        LeanTween.value(gameObject, (float value) =>
        {
            GetComponent<Image>().color = new Color(1f, 1f, 1f, value);
            childText.GetComponent<Text>().color = new Color(1f, 1f, 1f, value);
        }, 0f, 1f, 0.5f);
    }
    private void OnDisable()
    {
        // A running fade is cancelled and alpha reset to 0, so the next enable starts invisible
        // before the fade.
        LeanTween.cancel(gameObject);
        GetComponent<Image>().color = new Color(255, 255, 255, 0);
        childText.GetComponent<Text>().color = new Color(255, 255, 255, 0);
    }
}

/*
 * Hides this object at start unless the saved "loadAdTime" value has reached at least 7.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ActivateBtn : MonoBehaviour
{
    float yieldTime;
	// Use this for initialization
	void Start ()
    {
        yieldTime = PlayerPrefs.GetFloat("loadAdTime");
        if (yieldTime < 7)
        {
            gameObject.SetActive(false);
        }
	}
}

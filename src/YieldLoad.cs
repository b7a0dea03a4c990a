/*
 * Builds up the saved loadAdTime value by fixed-step time while it is below 72. Once it passes 7,
 * it marks an ad as playable and shows the more-coins button, doing so once per set of the mark.
 * Start clears that mark while the value is still under 7.
 */
using UnityEngine;

public class YieldLoad : MonoBehaviour
{
    public GameObject moreCoinsButton;
    public bool mainMenuCanvas;
    public float yieldTime;
	// Use this for initialization
	void Start () 
    {
        yieldTime = PlayerPrefs.GetFloat("loadAdTime");
        if (yieldTime < 7)
        {
            PlayerPrefs.SetInt("canPlayAd", 0);
        }
	}

    void FixedUpdate()
    {
        yieldTime = PlayerPrefs.GetFloat("loadAdTime");
        // 7 * 10 + 2 is 72, so growth stops just past 72; at a 0.02 second step that takes about
        // 3600 fixed updates.
        if (yieldTime < 7 * 10 + 2)
        {
            yieldTime += Time.deltaTime;
            PlayerPrefs.SetFloat("loadAdTime", yieldTime);
        }

        if (yieldTime > 7)
        {
            // canPlayAd keeps the button from being reactivated on every step; it fires again only
            // after Start has cleared the mark.
            if (PlayerPrefs.GetInt("canPlayAd") != 1)
            {
                PlayerPrefs.SetInt("canPlayAd", 1);
                moreCoinsButton.SetActive(true);
            }
        }
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("loadAdTime", 0);
    }
}

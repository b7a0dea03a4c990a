/*
 * Shows a Unity Ads video when an ad is ready and rewards a fully watched one with 50 coins.
 * adType 1 and adType 0 use different placement IDs; any other value, or no ready ad, does
 * nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PlayAd : MonoBehaviour
{
    public GameObject videoCompleted;
    public GameObject continueMessage;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    public void ShowAd(int adType)
    {
        if (Advertisement.IsReady())
        {
            if (adType == 1)
            {
                string myPlacementId = string.Empty;
                ShowOptions options = new ShowOptions();
                // HandleAdResult receives the outcome when the ad closes.
                options.resultCallback = HandleAdResult;

                Advertisement.Show(myPlacementId, options);
            }
            else if (adType == 0)
            {
                string myPlacementId = "skippable";
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleAdResult;

                Advertisement.Show(myPlacementId, options);
            }
        }
    }


    void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished view pays out: 120 saved coins become 170, the continue prompt hides
            // and the completion message shows.
            case ShowResult.Finished:
                continueMessage.SetActive(false);
                int gettingCoins = PlayerPrefs.GetInt("coins");
                gettingCoins += 50;
                PlayerPrefs.SetInt("coins", gettingCoins);
                videoCompleted.SetActive(true);
                break;
            // Skipped or failed views give nothing and only write to the log.
            case ShowResult.Skipped:
                Debug.Log("Player didn't fully watch the ad");
                break;
            case ShowResult.Failed:
                Debug.Log("Player failed to launch the ad");
                break;
        }
    }
}

using UnityEngine;

public class DailyReward : MonoBehaviour {
    ulong lastChestOpen;
    // Use this for initialization
    void Start () {
        // A missing or unparseable value leaves lastChestOpen at 0.
        ulong.TryParse(PlayerPrefs.GetString("LastRewardTime"), out lastChestOpen);


    }
	

	// Update is called once per frame
	void Update () {
		
	}
    void OnTapDown()
    {
        // Local time ticks (100 ns units) are stored as a string because PlayerPrefs has no 64-bit
        // integer type.
        lastChestOpen = (ulong)System.DateTime.Now.Ticks;
        PlayerPrefs.SetString("LastRewardTime", lastChestOpen.ToString());
    }
}

using UnityEngine;

/// <summary>
/// Adds one saved coin on any trigger contact, then removes the coin.
/// </summary>
public class DestroyCoin : MonoBehaviour {

    void OnTriggerEnter()
    {
        int randomG = PlayerPrefs.GetInt("coins");
        randomG += 1;
        PlayerPrefs.SetInt("coins", randomG);
        Destroy(gameObject);
    }
}

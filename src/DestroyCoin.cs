/*
 * Adds one to the saved coin total when anything enters this trigger, then removes the coin.
 */
using UnityEngine;

public class DestroyCoin : MonoBehaviour {

    void OnTriggerEnter()
    {
        int coins = PlayerPrefs.GetInt("coins");
        coins += 1;
        PlayerPrefs.SetInt("coins", coins);
        Destroy(gameObject);
    }
}

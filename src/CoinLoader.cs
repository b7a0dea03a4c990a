using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved coin total, read again every frame so rewards and purchases appear without a
/// refresh.
/// </summary>
public class CoinLoader : MonoBehaviour
{
    int currentCoins;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        currentCoins = PlayerPrefs.GetInt("coins");
        GetComponent<Text>().text = currentCoins.ToString("f0");
    }
}

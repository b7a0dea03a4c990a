using UnityEngine;

/// <summary>
/// Wipes all saved PlayerPrefs data (coins, maps, cards, timers) whenever this object starts.
/// </summary>
public class DeletePrefabs : MonoBehaviour
{

	// Use this for initialization
	void Start () 
    {
        PlayerPrefs.DeleteAll();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}

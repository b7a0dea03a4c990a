/*
 * Hides the lock overlay at start when the PlayerPrefs key "character" + thisPlayerID holds this
 * same id, which PlayerSelectionButton and UIactions.RateGame write when a character is unlocked.
 */
using UnityEngine;

public class SpecialCharacterButton : MonoBehaviour {
    public int thisPlayerID = 0;
    public GameObject lockButton;


    private int isUnlocked;
    private int getPref = 0;
    private int getPlayer = 0;
    private bool locked;
    
    // Use this for initialization
    void Start ()
    {
        getPlayer = PlayerPrefs.GetInt("character" + thisPlayerID);
        //player that we selected
        getPref = PlayerPrefs.GetInt("player");

        if (getPlayer == thisPlayerID)
        {
            lockButton.SetActive(false);

            locked = false;
        }

    }
    void Selection()
    {

    }
}

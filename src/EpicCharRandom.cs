/*
 * Picks one of nine cards at random and saves it as the chosen player skin. It also marks the epic
 * character type and bumps a flip counter. It then plays the spin animation, and Update hides the
 * flip menu 4 seconds after the flip.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class EpicCharRandom : MonoBehaviour {

    public GameObject flipMenu;
    public Animator anim;
    public GameObject[] cards;


    int selectedCard;
    bool startFlipping;
    float timer;

    // Use this for initialization
    void Start()
    {
    
        }

	// Update is called once per frame
	void Update () 
    {
        if (startFlipping)
        {
            timer += Time.deltaTime;

            if (timer > 4)
            {
                flipMenu.SetActive(false);
            }
        }
    }

    public void FlipCard()
    {
        string playerName = string.Empty;
        int counter = PlayerPrefs.GetInt("PlayersCounter");

        // Redraws while the saved string for the drawn card matches that card object's name, and
        // stops redrawing once PlayersCounter has reached 9.
        do
        {
            // The integer Range excludes 9, so indices run from 0 to 8 and cards needs nine
            // entries.
            selectedCard = UnityEngine. Random.Range(0,9);
            playerName = PlayerPrefs.GetString("Card" + selectedCard);            
        }
        while (playerName == cards[selectedCard].name && counter < 9);

        PlayerPrefs.SetInt("player", selectedCard);
        PlayerPrefs.SetString("Card" + selectedCard, "Card" + selectedCard);
        PlayerPrefs.SetInt("SelectedCharType", 1);
        print(PlayerPrefs.GetInt("SelectedCharType"));
        counter++;
        PlayerPrefs.SetInt("PlayersCounter", counter);
        cards[selectedCard].SetActive(true);
        anim.SetTrigger("SpinCard");
        timer = 0;
        startFlipping = true;
    }
}

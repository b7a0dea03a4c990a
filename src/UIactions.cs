/*
 * Handles menu buttons. The public methods are button callbacks that either load a scene at once
 * or set a flag that Update applies on the next frame. Update shows or hides the main and pause
 * menus and, once the free gift is taken, adds coins every frame until the gift is used up. Unlock
 * and gift state are kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UIactions : MonoBehaviour {
    public SmoothFollow smoothFollowScript;
    public GameObject UIpart1;
    public GameObject UIpart2;
    
    public GameObject homeButton;
    public GameObject mainMenu;
    public GameObject touchTrigger;
    public GameObject pauseMenu;
    public GameObject TactileTouchCollider;
    public GameObject rateUsMessage;
    public bool isPauseMenuOrHomeButton;
    public bool isGiftButton;
    private bool hideMainMenu;
    private bool showPauseMenu;
    private bool hidePauseMenu;
    private bool addCoins;
    private int coinCounter;
	// Use this for initialization
	void Start () {
        // A gift button hides itself once "gift" is nonzero, which Update sets after a claim
        // finishes.
        if (isGiftButton)
        {
            if(PlayerPrefs.GetInt("gift") == 0)
            {
      
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

    }
	
	// Update is called once per frame
	void Update () {
        if (hideMainMenu)
        {
            touchTrigger.SetActive(true);
            homeButton.SetActive(true);
            mainMenu.SetActive(false);
            
            hideMainMenu = false;
        }
        if (showPauseMenu)
        {
            pauseMenu.SetActive(true);
            showPauseMenu = false;
        }
        if(hidePauseMenu)
        {
            pauseMenu.SetActive(false);
            hidePauseMenu = false;
            // The touch collider comes back only on instances flagged isPauseMenuOrHomeButton,
            // matching PauseMenu, which hides it.
            if(isPauseMenuOrHomeButton)
            TactileTouchCollider.SetActive(true);
        }
        
        if(addCoins)
        {
            int coins = PlayerPrefs.GetInt("coins");
            // Four coins are added per frame, so coinCounter reaches 100 after 25 frames. Then
            // "gift" is saved and this object is destroyed, which ends the loop.
            coins += 4;
            coinCounter += 4;
            PlayerPrefs.SetInt("coins", coins);
            if(coinCounter >= 100)
            {
                PlayerPrefs.SetInt("gift", 1);
                Destroy(this.gameObject);
            }
        }


    }
    public void Accept()
    {
    }
    public void Close()
    {
    }
    public void Play()
    {
        hideMainMenu = true;
        smoothFollowScript.SetDifference();
    }
    public void MoreGameModes()
    {

    }
    public void ChangePlayer()
    {
        SceneManager.LoadScene("PlayerSelection10");
    }
    public void ChageBackground()
    {
        SceneManager.LoadScene("MapSelection");
    }
    public void PauseMenu()
    {
        showPauseMenu = true;
        if(isPauseMenuOrHomeButton)
        TactileTouchCollider.SetActive(false);
    }
    public void PauseMenuCancel()
    {
        hidePauseMenu = true;
    }
    public void PauseMenuGoToMainMenu()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void MainMenu()
    {
        SceneManager.LoadScene("CliffJump85");
    }
    public void FreeGift()
    {
        addCoins = true;
        // Removing the Image and Button hides the gift and blocks a second claim, while the object
        // stays alive for the coin loop in Update.
        Destroy(GetComponent<Image>());
        Destroy(GetComponent<Button>());
    }
    public void RateGame()
    {
        // Rating unlocks character 7 as a normal character: it sets "SpChar", marks character 7 as
        // owned and selects it, then opens an external page.
        PlayerPrefs.SetInt("SpChar", 1);
        PlayerPrefs.SetInt("character" + 7, 7);
        PlayerPrefs.SetInt("player", 7);
        PlayerPrefs.SetInt("SelectedCharType", 0);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.CyveTec.CraftyCliffJump");
        rateUsMessage.SetActive(true);
    }
    public void CoinRush()
    {
        
    }
    public void Facebook()
    {
        
    }
    public void Twitter()
    {

    }
}

/*
 * Runs one character button on a selection screen, with its state kept in PlayerPrefs keys. Start
 * reads the owned flags ("character" + id), the chosen "player" and "SelectedCharType", then shows
 * the button as locked, owned or selected. SelectionMade takes one of three paths: buy the
 * character with "coins", select a character already owned, or show the rate prompt for a locked
 * special character. After a buy or select it calls SelectionManager, which resets the previously
 * selected button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PlayerSelectionButton : MonoBehaviour {
    public GameObject rateUs;

    public bool specialCharacter = false;
    public bool epicCharacter = false;
    public GameObject moreCoinsMessage;
    public SelectionManager selManager;
    /// <summary>
    /// The button has two ids. The ownership check and the gate in SelectionMade use thisPlayerID2,
    /// while the selected check and the "player" value written on selection use thisPlayerID.
    /// </summary>
    public int thisPlayerID = 0;
    public int thisPlayerID2 = 0;

    public string strNotSel;
    public string strSel;
    public Text textComp;

    public Sprite notSelected;
    public Sprite Selected;
    public GameObject lockButton;
    private bool isSelected;

    public int price;
    public Text priceText;
    /// <summary>
    /// Stays true until the key "character" + thisPlayerID2 holds that same id. PlayerPrefs.GetInt
    /// returns 0 for a missing key, so a button whose thisPlayerID2 is 0 always reads as owned.
    /// </summary>
    private bool locked;
    private int getPref = 0;
    private int getPref2 = 0;
    private int getPlayer = 0;
    private int getCoins;
    private int getSpCharacter;
    private int getSelectedType;
    // Use this for initialization
    void Start()
    {
        // Only normal, non-special buttons show a price. Special ones read the "SpChar" flag
        // instead, which UIactions.RateGame sets to 1.
        if (!epicCharacter)
        {
            if (!specialCharacter)
            {
                priceText.text = price.ToString("f0");
            }

            else
            {
                getSpCharacter = PlayerPrefs.GetInt("SpChar");
            }
        }
        getPlayer = PlayerPrefs.GetInt("character" + thisPlayerID2);
        //player that we selected
        getPref = PlayerPrefs.GetInt("player");
        getCoins = PlayerPrefs.GetInt("coins");
        getSelectedType = PlayerPrefs.GetInt("SelectedCharType");
        if (getPlayer == thisPlayerID2)
        {
            lockButton.SetActive(false);

            locked = false;
        }
        else
        {
            locked = true;
        }
        getPlayer = PlayerPrefs.GetInt("character" + thisPlayerID);
        // A button shows as selected only when "player" matches and the "SelectedCharType" flag (0
        // normal, 1 epic) matches this button's kind, since normal and epic buttons can share an id.
        if (getPref == thisPlayerID)
        {
            if (getSelectedType == 0 && !epicCharacter)
            {
                selManager.selectedButton = this.gameObject;
                GetComponent<Image>().sprite = Selected;
                textComp.text = strSel;
                lockButton.SetActive(false);
            }
            else if (getSelectedType == 1 && epicCharacter)
            {
                selManager.selectedButton = this.gameObject;
                GetComponent<Image>().sprite = Selected;
                textComp.text = strSel;
                lockButton.SetActive(false);
            }
            else
            {
                GetComponent<Image>().sprite = notSelected;
                textComp.text = strNotSel;
            }
        }
        else
        {
            GetComponent<Image>().sprite = notSelected;
            textComp.text = strNotSel;
        }
    }

    public void SelectionMade()
    {

        getPlayer = PlayerPrefs.GetInt("character" + thisPlayerID2);
        //player that we selected
        getPref = PlayerPrefs.GetInt("player");
        getCoins = PlayerPrefs.GetInt("coins");


        getPref2 = PlayerPrefs.GetInt("player_check2");
        print(getPref2);
        // Nothing happens when the stored "player" already equals thisPlayerID2.
        if (getPref != thisPlayerID2)
        {
            if (locked && !specialCharacter)
            {
                // The player can buy when coins are at least the price. For example, 120 coins and
                // a price of 100 leave 20 saved under "coins".
                if (getCoins >= price)
                {
                    string txt;
                    // "player_check2" gets the single character at index 6 of the parent object's
                    // name; a parent named "Button3" gives 3. Both length branches store the same
                    // digit. A name shorter than 7 characters throws in Substring, and a non-digit
                    // at that index throws in int.Parse.
                    var parentName = this.gameObject.transform.parent.gameObject.name;
                    int nameLength = parentName.Length;

                    if (nameLength > 7)
                    {
                        txt = parentName.Substring(6, 1);
                        PlayerPrefs.SetInt("player_check2", int.Parse(txt));
                    }
                    else if (nameLength <= 7)
                    {
                        txt = parentName.Substring(6, 1);
                        int digit = int.Parse(txt);
                        if (digit < 9)
                        {
                            PlayerPrefs.SetInt("player_check2", int.Parse(txt));
                        }
                        else
                        {
                            PlayerPrefs.SetInt("player_check2", int.Parse(txt));
                        }
                    }
                    if(epicCharacter)
                    {
                        PlayerPrefs.SetInt("SelectedCharType", 1);
                        PlayerPrefs.SetInt("IsEpic", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("SelectedCharType", 0);
                        PlayerPrefs.SetInt("IsEpic", 0);
                    }
                    
                    print(getCoins);
                    getCoins -= price;
                    PlayerPrefs.SetInt("coins", getCoins);
                    // Both id keys are marked as owned, so later Start checks unlock this button
                    // whichever id they read.
                    PlayerPrefs.SetInt("character" + thisPlayerID, thisPlayerID);
                    PlayerPrefs.SetInt("character" + thisPlayerID2, thisPlayerID2);
                    PlayerPrefs.SetInt("player", thisPlayerID);
                    locked = false;

                    GetComponent<Image>().sprite = Selected;
                    textComp.text = strSel;
                    lockButton.SetActive(false);
                    // ChangeButton resets the old button's sprite and label and then makes this
                    // object the selectedButton.
                    selManager.ChangeButton(this.gameObject);
                }
                else
                {
                    // When coins fall short, only the message appears; coins and ownership stay
                    // unchanged.
                    moreCoinsMessage.SetActive(true);
                }
            }
            else if (!locked)
            {
                PlayerPrefs.SetInt("player", thisPlayerID);

                GetComponent<Image>().sprite = Selected;
                textComp.text = strSel;
                lockButton.SetActive(false);
                selManager.ChangeButton(this.gameObject);
                if (epicCharacter)
                {
                    PlayerPrefs.SetInt("SelectedCharType", 1);
                    PlayerPrefs.SetInt("IsEpic", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("SelectedCharType", 0);
                    PlayerPrefs.SetInt("IsEpic", 0);
                }
            }
            else if (locked && specialCharacter)
            {
                rateUs.SetActive(true);
            }
        }
    }
}

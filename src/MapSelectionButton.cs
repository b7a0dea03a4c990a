/*
 * Drives one map button on the selection screen. It shows whether the map is owned and whether it
 * is the current pick, buys the map with saved coins when locked, and saves it as the selected
 * map. Ownership is stored under the key "map"+mapID holding mapID itself, and the pick under
 * "selectedMap". SelectionManager is told through ChangeButtonForMap whenever the pick changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapSelectionButton : MonoBehaviour {

    public GameObject youNeedMoreMessage;
    public GameObject isSelectedMapImage;
    public GameObject shadowImage;
    public GameObject lockImage;

    public GameObject transparentImage;

    public SelectionManager selManager;
    public int mapID;
    public int mapValue;
    
    public Text priceText;
    int getPref;
    int currentCoins;
    int selectMap;
    bool locked;

	// Use this for initialization
	void Start () 
    {   
        priceText.text = mapValue.ToString("f0");
        getPref = PlayerPrefs.GetInt("map" + mapID);
        currentCoins = PlayerPrefs.GetInt("coins");
        selectMap = PlayerPrefs.GetInt("selectedMap");

        // Unset keys read as 0, so the map with mapID 0 counts as owned from the start; any other
        // map is owned only after SelectMap stores its ID.
        if (getPref == mapID)
        {
            lockImage.SetActive(false);
            transparentImage.SetActive(false);

            locked = false;
        }
        else
        {
            locked = true;
        }

        // With no saved choice, selectedMap reads 0, so map 0's button starts highlighted.
        if (selectMap == mapID)
        {
            selManager.selectedButton = this.gameObject;

            isSelectedMapImage.GetComponent<Image>().color = new Color32(0, 129, 219, 255);

            shadowImage.GetComponent<Image>().color = new Color32(0, 45, 107, 100);

            lockImage.SetActive(false);
            transparentImage.SetActive(false);
            selManager.selectedButton = this.gameObject;
        }
	}

    public void SelectMap()
    {

        // Prefs are re-read because another button may have changed the coins or the selection
        // since Start.
        getPref = PlayerPrefs.GetInt("map" + mapID);
        currentCoins = PlayerPrefs.GetInt("coins");
        selectMap = PlayerPrefs.GetInt("selectedMap");

        // Tapping the map that is already selected does nothing.
        if (selectMap != mapID)
        {
            if (locked)
            {
                // An exact balance is enough: with 150 coins and mapValue 150, the purchase leaves
                // 0.
                if (currentCoins >= mapValue)
                {
                    currentCoins -= mapValue;
                    PlayerPrefs.SetInt("coins", currentCoins);
                    lockImage.SetActive(false);
                    transparentImage.SetActive(false);
                    PlayerPrefs.SetInt("map" + mapID, mapID);
                    PlayerPrefs.SetInt("selectedMap", mapID);
                    locked = false;

                    isSelectedMapImage.GetComponent<Image>().color = new Color32(0, 129, 219, 255);

                    shadowImage.GetComponent<Image>().color = new Color32(0, 45, 107, 100);

                    // A purchase also selects the map at once.
                    selManager.ChangeButtonForMap(this.gameObject);
                }
                else
                {
                    // Too few coins leaves the lock and the selection unchanged and only shows the
                    // message.
                    youNeedMoreMessage.SetActive(true);
                }
            }
            else
            {
                PlayerPrefs.SetInt("selectedMap", mapID);

                isSelectedMapImage.GetComponent<Image>().color = new Color32(0, 129, 219, 255);

                shadowImage.GetComponent<Image>().color = new Color32(0, 45, 107, 100);

                selManager.ChangeButtonForMap(this.gameObject);
            }
        }
    }
}

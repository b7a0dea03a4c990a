/*
 * Keeps track of which selection button is current and resets the previous one when another is
 * chosen. ChangeButton restores a character button's sprite and label, and ChangeButtonForMap
 * restores a map button's two image colors.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectionManager : MonoBehaviour {
    [HideInInspector]
    public GameObject selectedButton;
    [HideInInspector]
    public GameObject pastSelectedButton;
    public Sprite selected;
    public Sprite notSelected;
    public string strNotSelected;
    public Color normalGray;
    public Color shadow;
    
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ChangeButton(GameObject buttonHolder)
    {
        // selectedButton must already be set, for example by PlayerSelectionButton.Start, because
        // it is used before being replaced.
        pastSelectedButton = selectedButton;

        pastSelectedButton.GetComponent<Image>().sprite = notSelected;
        pastSelectedButton.GetComponentInChildren<Text>().text = strNotSelected;
        selectedButton = buttonHolder;
       

    }
    public void ChangeButtonForMap(GameObject buttonHolder)
    {
        pastSelectedButton = selectedButton;

        pastSelectedButton.GetComponent<MapSelectionButton>().isSelectedMapImage.GetComponent<Image>().color = normalGray;
        pastSelectedButton.GetComponent<MapSelectionButton>().shadowImage.GetComponent<Image>().color = shadow;
        selectedButton = buttonHolder;


    }
}

using UnityEngine;

/// <summary>
/// Opens the card draw menu from the daily reward button.
/// </summary>
public class ButtonDailyReward : MonoBehaviour
{
    public GameObject flipMenu;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenFlipMenu()
    {
        flipMenu.SetActive(true);
    }
}

/*
 * Reads the saved character choice and activates either the normal or the epic character. It then
 * points the Swipe component on camSwipe, the SmoothFollow camera and every CoinSpawner at that
 * character. A value of 0 picks the normal one and any other value picks the epic one;
 * EpicCharRandom stores 1 after a card flip.
 */
using UnityEngine;

public class CharacterType : MonoBehaviour
{
    public CoinSpawner[] coinScript;
    public SmoothFollow smScript;
    public GameObject camSwipe;
    public Animator epicController;
    public Animator normalController;
    public GameObject epicCharacter;
    public GameObject normalCharacter;

	// Use this for initialization
	void Start ()
    {
        // A missing key reads as 0, so a player who has never flipped a card gets the normal
        // character.
        int charType = PlayerPrefs.GetInt("SelectedCharType");
        print(charType);
        if (charType == 0)
        {
            normalCharacter.SetActive(true);
            camSwipe.GetComponent<Swipe>().animationController = normalController;
            camSwipe.GetComponent<Swipe>().noRagScript = normalCharacter.GetComponent<NoRagColCheck>();
            camSwipe.GetComponent<Swipe>().mainBone1 = normalCharacter;
            camSwipe.GetComponent<Swipe>().playerSpine = normalCharacter.transform;
            camSwipe.GetComponent<Swipe>().player = normalCharacter;
            smScript.lookAt = normalCharacter.transform;
            // Each spawner reads NoRagColCheck from this Player to learn when to refill coins, so
            // the chosen character must carry that component.
            for (int i = 0; i < coinScript.Length; i++)
            {
                coinScript[i].Player = normalCharacter;
            }
        }
        else
        {
            epicCharacter.SetActive(true);
            camSwipe.GetComponent<Swipe>().animationController = epicController;
            camSwipe.GetComponent<Swipe>().noRagScript = epicCharacter.GetComponent<NoRagColCheck>();
            camSwipe.GetComponent<Swipe>().mainBone1 = epicCharacter;
            camSwipe.GetComponent<Swipe>().playerSpine = epicCharacter.transform;
            camSwipe.GetComponent<Swipe>().player = epicCharacter;
            // Only the epic branch sets specialCharacter; the normal branch leaves whatever value
            // Swipe already holds.
            camSwipe.GetComponent<Swipe>().specialCharacter = true;
            smScript.lookAt = epicCharacter.transform;
            for (int i = 0; i < coinScript.Length; i++)
            {
                coinScript[i].Player = epicCharacter;
            }
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}

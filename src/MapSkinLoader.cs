/*
 * In Awake, applies the saved player skin material to every cube object and activates the saved
 * map. The map is exposed as objMap, which NoRagColCheck's Start reads its respawn points from.
 */
using UnityEngine;

public class MapSkinLoader : MonoBehaviour {

    public GameObject[] allMaps;
    public GameObject[] mapPositions;
    public Material[] allMaterials;
    public GameObject[] allCubeObjects;
    public GameObject objMap;
    [HideInInspector]
    public int currentMap;
    [HideInInspector]
    public int currentPlayer;
	// Use this for initialization
    void Awake()
    {
        int getPrice = PlayerPrefs.GetInt("price");
        // Seeds "price" with 100 the first time, when the key is missing and reads 0.
        if (getPrice == 0)
        {
            PlayerPrefs.SetInt("price", 100);
        }
        currentMap = PlayerPrefs.GetInt("selectedMap");
        currentPlayer = PlayerPrefs.GetInt("player");

        for (int i = 0; i < allCubeObjects.Length; i++)
        {
            // The saved player index chooses the material, so allMaterials needs an entry for each
            // card index EpicCharRandom can store, 0 to 8.
            allCubeObjects[i].GetComponent<Renderer>().material = allMaterials[currentPlayer];
        }
        allMaps[currentMap].SetActive(true);
        objMap = allMaps[currentMap];
    }

    // Update is called once per frame
    void Update ()
    {
	}
}

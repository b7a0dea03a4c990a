using UnityEngine;

/// <summary>
/// Places a random rock at a random point and angle at start, and raises the level each time
/// ColSystem reports a correct fall.
/// </summary>
public class LevelManager : MonoBehaviour {

    public Transform resetPosStarting;
    public Transform modifiableResetPos;
    public int currentLevel;
    public GameObject[] rockPref;
    public Transform[] instaPos;
    public Vector3[] angle;

    int randomRockPos;
    int randomRock;
    int ranAng;
    [HideInInspector]
    public bool correctFall;
	// Use this for initialization
	void Start () {
        randomRockPos = Random.Range(0, instaPos.Length);
        // Random.Range with ints excludes the upper bound, so both values are 0 or 1.
        randomRock = Random.Range(0, 2);
        ranAng = Random.Range(0, 2);
        Instantiate(rockPref[randomRock], instaPos[randomRockPos].position, Quaternion.Euler(angle[ranAng]));
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (correctFall)
        {
            currentLevel++;
            // Cleared right away so a single correct fall raises the level only once.
            correctFall = false;
            Vector3 temp = modifiableResetPos.position;
            modifiableResetPos.position = temp;
        }
    }


}

/*
 * Handles the diving character's water and coin contacts. Entering water stops flip counting and
 * starts slowing the fall. A near-vertical entry ends the game, after which the finish screen
 * appears, along with the ad offer once enough ad time has built up. Any other angle schedules a
 * respawn two seconds later at the next point in the map's list. Passing the last point starts a
 * new round, updates the round label and raises reInstaCoins for the coin spawners. Respawn points
 * are copied from the map that MapSkinLoader activated in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoRagColCheck : MonoBehaviour {

    public AudioSource audSource;
    public AudioClip splashSound;
    public AudioClip coinSound;
    public CheckFlips checkFlipsScript;
    bool reduceFallingSpeed;
    public GameObject gameFinishedUI;
    public GameObject playAdUI;
    bool respawnCountdown;
    bool enteredWater;
    Vector3 startingRotation;
    float timer;
    [HideInInspector]
    public bool restartAnimation;
    public Transform[] respawnPositions;
    public GameObject particles;
    public Text roundTxt;
    int currentRound = 1;
    public Vector3 playerRotation;
    [HideInInspector]
    public bool reInstaCoins;
    bool gameFinishedBool;
    public int positionCounter;

	// Use this for initialization
	void Start ()
    {
        // Stored once so that every respawn can restore the starting orientation.
        startingRotation = this.transform.eulerAngles;
        respawnPositions = new Transform[this.GetComponent<MapSkinLoader>().objMap.GetComponent<MapPlayerRespawn>().thisMapRespawnPositions.Length];
        for (int i = 0; i < respawnPositions.Length; i++)
        {
            respawnPositions[i] = this.GetComponent<MapSkinLoader>().objMap.GetComponent<MapPlayerRespawn>().thisMapRespawnPositions[i];
        }
        // Play begins at the first respawn point; positionCounter advances on every water entry.
        transform.position = respawnPositions[0].position;
	}


    // Update is called once per frame
    void Update()
    {
        if (reduceFallingSpeed)
        {
            // This only applies while the body is falling faster than 1 unit per second.
            // Horizontal motion is removed and 1 is added to the vertical speed each frame, so -10
            // becomes -9.
            if (this.GetComponent<Rigidbody>().velocity.y < -1)
            {
                Vector3 v = this.GetComponent<Rigidbody>().velocity;
                v.x = 0;
                v.z = 0;
                this.GetComponent<Rigidbody>().velocity = v;

                this.GetComponent<Rigidbody>().velocity += new Vector3(0, 1f, 0);

                // The finish timer only advances on frames where the fall is still faster than -1,
                // so the 0.8 seconds count slowed falling time.
                if (gameFinishedBool)
                {
                    timer += Time.deltaTime;

                    if (timer > 0.8f)
                    {
                        timer = 0;
                        reduceFallingSpeed = false;
                        gameFinishedUI.SetActive(true);

                        // loadAdTime is the value YieldLoad raises in FixedUpdate; it must exceed
                        // 70 before the ad offer appears.
                        if (PlayerPrefs.GetFloat("loadAdTime") > 70)
                        {
                            playAdUI.SetActive(true);
                        }
                    }
                }
            }
        }

        if (respawnCountdown == true)
        {
            timer += Time.deltaTime;

            if (timer > 2)
            {
                restartAnimation = true;
                this.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                this.transform.eulerAngles = startingRotation;
                // Uses positionCounter as already advanced on water entry, so after a dive from
                // point 0 the respawn is at point 1.
                transform.position = respawnPositions[positionCounter].position;
                respawnCountdown = false;
                reduceFallingSpeed = false;
                timer = 0;
                enteredWater = false;
                checkFlipsScript.stopCountingFlips = false;
                for (int i = 0; i < checkFlipsScript.flipsText.Length; i++)
                {
                    checkFlipsScript.flipsText[i].text = "+0";
                }
                checkFlipsScript.currentFlips = 0;
            }
        }
        playerRotation = (Quaternion.Euler(this.transform.eulerAngles).eulerAngles);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Water" && !enteredWater)
        {
            checkFlipsScript.stopCountingFlips = true;
            reduceFallingSpeed = true;

            // Near vertical means an x angle of 75 to 97 or 262 to 285. Since Unity reports x
            // within 0 to 90 or 270 to 360, this matches 75 to 90 or 270 to 285 in practice.
            if (transform.eulerAngles.x <= 97 && transform.eulerAngles.x >= 75 ||
                transform.eulerAngles.x <= 285 && transform.eulerAngles.x >= 262)
            {
                gameFinishedBool = true;
            }
            else
            {
                respawnCountdown = true;
            }

            if (!enteredWater)
            {
                positionCounter++;

                // With three respawn points, the third water entry wraps the counter back to 0 and
                // the label shows "Round 2".
                if (positionCounter >= respawnPositions.Length)
                {
                    positionCounter = 0;
                    currentRound++;
                    roundTxt.text = "Round " + currentRound.ToString("f0");
                    roundTxt.gameObject.SetActive(true);
                    reInstaCoins = true;
                }
            }
            // Further water contacts are ignored until a respawn clears this flag.
            enteredWater = true;
            Instantiate(particles, transform.position, Quaternion.identity);
            audSource.clip = splashSound;
            audSource.Play();
        }

        else if (col.tag == "Coin")
        {
            // Only the coin sound plays here.
            audSource.clip = coinSound;
            audSource.Play();
        }
    }
}

/*
 * Launches a ragdoll player by mouse swipe, then handles mid-air gestures. Pressing plays a
 * prepare animation; a release more than 2 world units from the press, at an angle of at most 80
 * degrees, pushes the player along the drag and sets hasSwiped. After that, dragging spins the
 * spine, and a special character's long release swipe starts an ability chosen by the "player"
 * PlayerPrefs value. Update clears this state when noRagScript requests a restart.
 */
using UnityEngine;
using System.Collections;

public class Swipe : MonoBehaviour
{
    public float force;
    public float angle;
    private Vector3 pos1, pos2;
    [HideInInspector]
    public bool hasSwiped;
    private bool firstTap;

    public float NewX, NewY;
    public GameObject player;
    /// <summary>
    /// 1 after a release, 2 while dragging or after an ability starts, 0 after reset; only 1 lets
    /// Update add spin torque and return to normal.
    /// </summary>
    private int isTapping;

    private int randomAnim;

    private bool playBackToNormal;

    public Transform spiderWebLimit;
    public LineRenderer lineR;
    public AudioClip smokeExp;
    public AudioClip spiderWeb;
    private AudioSource audioS;

    public AudioClip Jet;

    private int tapCounter;

    public ParticleSystem[] particleEffects;
    public bool specialCharacter;

    public Animator animationController;

    public NoRagColCheck noRagScript;

    public GameObject mainBone1;
    public GameObject bone2;
    public GameObject bone3;
    public GameObject bone4;
    public GameObject bone5;

    public Vector3 rotation;

    public Transform playerSpine;

    IEnumerator coroutine;

    private Vector2 touchPos1, touchPos2;


    // Use this for initialization
    void Start()
    {
        // Range excludes the maximum, giving 0, 1 or 2 for the object's lifetime: 0 pairs Prepare
        // with Jump, 1 SpringPrepare with SpringRelease, 2 Prepare with SideJump.
        randomAnim = Random.Range(0, 3);
        coroutine = smokeExplo(0.0f);
        audioS = player.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Cleared every frame, so spin from torque does not carry over into the next frame and
        // stops as soon as torque is no longer added.
        playerSpine.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        if (hasSwiped && isTapping == 1)
        {
            playerSpine.GetComponent<Rigidbody>().AddTorque(0f, 0f, -1000f);
        }
        if (isTapping == 1)
        {
            // A normalizedTime of 1 or more means the current state has played through once; the
            // flag then stays set until a restart.
            if (animationController.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                playBackToNormal = true;
            }
            if (playBackToNormal)
            {
                animationController.Play("BackToNormal");
            }
        }

        // Clearing the request flag makes the reset run once per request; randomAnim is kept, so
        // the next attempt uses the same animation pair.
        if (noRagScript.restartAnimation)
        {
            lineR.enabled = false;
            isTapping = 0;
            hasSwiped = false;
            animationController.Play("NoAnim");
            noRagScript.restartAnimation = false;
            playBackToNormal = false;
            tapCounter = 0;
            drawWeb = false;
        }

        if (drawWeb)
        {
            // Once the web animation has played through, the velocity is replaced by an upward
            // push and drawWeb is cleared, so the line stops following the player.
            if (animationController.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                animationController.Play("SpiderClimb");
                player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                player.GetComponent<Rigidbody>().AddForce(500f, 9000f, 0f);
                drawWeb = false;
            }
            lineR.SetPosition(1, player.transform.position);
        }

    }

    void OnMouseDown()
    {
        pos1 = Input.mousePosition;
        pos1.z = 10;
        // Depth 10 puts the press on a plane 10 units before the camera, comparable with pos2.
        pos1 = Camera.main.ScreenToWorldPoint(pos1);
        touchPos1 = Input.mousePosition;
        if (hasSwiped == false)
        {
            if (!firstTap)
            {
                if (specialCharacter == false)
                {
                    if (randomAnim == 0 || randomAnim == 2)
                    {
                        animationController.Play("Prepare");
                    }
                    else if (randomAnim == 1)
                    {
                        animationController.Play("SpringPrepare");
                    }
                }
                else
                {
                    animationController.Play("Prepare");
                }
            }

        }
    }
    void OnMouseUp()
    {
        // Every release sets 1, enabling Update's torque and BackToNormal until a drag or ability
        // sets 2.
        isTapping = 1;
        noRagScript.roundTxt.gameObject.SetActive(false);

        // Checked before the launch branch, so the launching release cannot also start an ability.
        if (hasSwiped)
        {
            pos2 = Input.mousePosition;
            pos2.z = 10;
            pos2 = Camera.main.ScreenToWorldPoint(pos2);
            touchPos2 = Input.mousePosition;
            // Degrees in (-180, 180]: a drag equally right and up gives 45, straight left 180,
            // straight down -90.
            angle = Mathf.Atan2(pos2.y - pos1.y, pos2.x - pos1.x) * 180 / Mathf.PI;
            Vector3 dir = Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.right;
            dir.x = dir.x * NewX;
            dir.y = dir.y * NewY;

            // Pixels divided by 100, so the swipe must exceed 500 pixels; with angle at most 120,
            // downward drags qualify but a drag straight left does not.
            float Distance = Vector3.Distance(touchPos1, touchPos2) / 100;
            if (angle <= 120 && Distance > 5)
            {
                tapCounter++;

                // After a first-try launch tapCounter reaches 2 here and one ability fires; each
                // earlier failed release raises the count, and from 3 none starts.
                if (specialCharacter && tapCounter < 3)
                {
                    isTapping = 2;
                    // Values 0 to 8 choose an ability; others play nothing.
                    int playerNum = PlayerPrefs.GetInt("player");
                    if (playerNum == 0)
                    {
                        animationController.Play("Batman");
                        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        // Kinematic holds the player still until smokeExplo clears it one second
                        // later.
                        player.GetComponent<Rigidbody>().isKinematic = true;
                        particleEffects[0].Play();
                        audioS.clip = smokeExp;
                        audioS.Play();
                        float wT = 1.0f;
                        StartCoroutine(smokeExplo(wT));
                    }
                    else if (playerNum == 1)
                    {
                        player.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        player.GetComponent<Rigidbody>().AddForce(250, 10000, 0);
                        animationController.Play("Stormtrooper");
                    }
                    else if (playerNum == 2)
                    {
                        player.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                        animationController.Play("SpiderWeb");
                        // Update then tracks the line and starts the climb when SpiderWeb
                        // finishes.
                        drawWeb = true;
                        lineR.enabled = true;
                        lineR.SetPosition(1, player.transform.position);
                        lineR.SetPosition(0, spiderWebLimit.position);
                    }
                    else if (playerNum == 3)
                    {
                        player.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                        animationController.Play("SpiderWeb");
                        drawWeb = true;
                        lineR.enabled = true;
                        lineR.SetPosition(1, player.transform.position);
                        lineR.SetPosition(0, spiderWebLimit.position);
                    }
                    else if (playerNum == 4)
                    {
                        animationController.Play("Batman");
                    }
                    else if (playerNum == 5)
                    {
                        animationController.Play("DBS");
                    }
                    else if (playerNum == 6)
                    {
                        player.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                        animationController.Play("SpiderWeb");
                        drawWeb = true;
                        lineR.enabled = true;
                        lineR.SetPosition(1, player.transform.position);
                        lineR.SetPosition(0, spiderWebLimit.position);
                    }
                    else if (playerNum == 7)
                    {
                        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        player.GetComponent<Rigidbody>().AddForce(700, 10000, 0);
                        animationController.Play("Spartan");
                    }
                    else if (playerNum == 8)
                    {
                        animationController.Play("Batman");
                        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        player.GetComponent<Rigidbody>().isKinematic = true;
                        particleEffects[0].Play();
                        audioS.clip = smokeExp;
                        audioS.Play();
                        float wT = 1.0f;
                        StartCoroutine(smokeExplo(wT));
                    }
                }
            }
        }

        if (hasSwiped == false)
        {
            pos2 = Input.mousePosition;
            pos2.z = 10;
            pos2 = Camera.main.ScreenToWorldPoint(pos2);
            angle = Mathf.Atan2(pos2.y - pos1.y, pos2.x - pos1.x) * 180 / Mathf.PI;
            Vector3 dir = Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.right;
            dir.x = dir.x * NewX;
            dir.y = dir.y * NewY;
            // World units on the depth-10 plane; at most 80 degrees rejects a drag straight up
            // (90) but accepts level and downward drags.
            if (angle <= 80 && Vector3.Distance(pos1, pos2) > 2)
            {
                mainBone1.GetComponent<Rigidbody>().isKinematic = false;

                GetComponent<AudioSource>().Play();
                // dir is the unit drag direction scaled per axis; a 45-degree drag with NewX 2 and
                // NewY 1 gives about (1.41, 0.71) before multiplying by force.
                player.GetComponent<Rigidbody>().AddForce(dir * force);

                if (specialCharacter == false)
                {
                    if (randomAnim == 0)
                    {
                        animationController.Play("Jump");
                    }
                    else if (randomAnim == 1)
                    {
                        animationController.Play("SpringRelease");
                    }
                    else if (randomAnim == 2)
                    {
                        animationController.Play("SideJump");
                    }
                }
                else
                {
                    animationController.Play("Spartan");
                }
                // Set only by a launch that passed the checks; until then each release retries.
                hasSwiped = true;
            }
            tapCounter++;
        }
    }

    void OnMouseDrag()
    {
        // Runs every frame the button is held, so Update's torque is off during a drag and this
        // stronger -5800 torque applies instead.
        isTapping = 2;

        if (hasSwiped)
        {
            playerSpine.GetComponent<Rigidbody>().AddTorque(0f, 0f, -5800f);
            if (specialCharacter == false)
            {
                animationController.Play("Flip2");
            }
            else
            {
                animationController.Play("Flip");
            }
        }
    }

    /// <summary>
    /// The loop runs once: after waitTime seconds it frees the player, moves it 5 right and 8 up,
    /// and replays the smoke effect and sound.
    /// </summary>
    IEnumerator smokeExplo(float waitTime)
    {
        bool repeat = true;
        while (repeat)
        {
            yield return new WaitForSeconds(waitTime);
            player.GetComponent<Rigidbody>().isKinematic = false;
            player.transform.position = player.transform.position + new Vector3(5f, 8f, 0f);
            repeat = false;
            particleEffects[0].Play();
            audioS.clip = smokeExp;
            audioS.Play();
        }
    }

    private bool drawWeb;
}

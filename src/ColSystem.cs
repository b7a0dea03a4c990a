/*
 * Watches the water-contact slots that CheckCol fills on each bone and judges the dive once slots
 * 0 and 8 are both set. If neither of the first two bones to touch water is the belly, it reports
 * a correct fall to LevelManager and clears the slots. 2.5 seconds later it moves the player back
 * to restartPos, makes the player and four bones kinematic and restores each tracked transform's
 * pose. It then lets Swipe accept a new swipe. stopAddingBones blocks a second judgement while
 * that reset is pending; on a wrong dive it only logs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ColSystem : MonoBehaviour {

	public Transform[] allInitialState;
    Vector3[] initialPositions;
    Quaternion[] initialRotations;
    public GameObject mainBone2;
    public GameObject bone3;
    public GameObject bone4;
    public GameObject bone5;
    public CheckCol checkColScript;
    public Transform restartPos;
    public GameObject player;
    public LevelManager levelMng;
    public Swipe swipeScript;
    public GameObject belly1;
    public GameObject belly2;
    [HideInInspector]
    public int counter;
    bool startCounter;
    
    [HideInInspector]
    public bool stopColCheck;
    [HideInInspector]
    public bool stopAddingBones;
    [HideInInspector]
    public bool collidedWithWater;
    public GameObject[] allBones;
    float timer;
	void Start () 
    {
        // Keeps each transform's starting pose, which the reset puts back.
        initialPositions = new Vector3[allInitialState.Length];
        initialRotations = new Quaternion[allInitialState.Length];
        for (int i = 0; i < allInitialState.Length; i++)
        {
            initialPositions[i] = allInitialState[i].localPosition;
            initialRotations[i] = allInitialState[i].localRotation;
        }
	}
	
	void Update () 
    {
        // Slot 8 is written by the ninth bone to enter water, so judging waits until at least nine
        // bones have arrived.
        if (allBones[0] != null && allBones[8] != null && !stopAddingBones)
        {
            // The dive counts as correct only when the belly bone, matched by name, was neither
            // the first nor the second to touch water.
            if (allBones[0].name != belly1.name && allBones[1].name != belly1.name)
            {
                levelMng.correctFall = true;
                for (int i = 0; i < allBones.Length; i++)
                {
                    allBones[i] = null;
                }
                // Restarting the counter lets CheckCol fill slot 0 again on the next dive.
                counter = 0;
                startCounter = true;
                stopAddingBones = true;
            }
            else
            {
                print("wrong way to dive");
            }
        }

        if (startCounter)
        {
            timer += Time.deltaTime;

            // timer is reset only here, so the pause between a correct fall and the reset is
            // always just over 2.5 seconds.
            if (timer > 2.5f)
            {
                startCounter = false;
                player.transform.position = restartPos.position;
                checkColScript.reduceFallingSpeed = false;
                player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                // Kinematic bodies stop responding to physics, so the ragdoll keeps its restored
                // pose until other code turns physics back on.
                player.GetComponent<Rigidbody>().isKinematic = true;
                mainBone2.GetComponent<Rigidbody>().isKinematic = true;
                bone3.GetComponent<Rigidbody>().isKinematic = true;
                bone4.GetComponent<Rigidbody>().isKinematic = true;
                bone5.GetComponent<Rigidbody>().isKinematic = true;
                for (int i = 0; i < allInitialState.Length; i++)
                {
                    allInitialState[i].localPosition = initialPositions[i];
                    allInitialState[i].localRotation = initialRotations[i];
                }
                swipeScript.hasSwiped = false;
                
                

                timer = 0;
                stopAddingBones = false;
            }
        }
	}
}

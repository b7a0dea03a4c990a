/*
 * Physics hooks on one ragdoll bone. Hitting a Rock asks the Move script to stop the game on the
 * next Update. Entering Water writes this bone into the next free slot of ColSystem's allBones and
 * starts holding its velocity. ColSystem clears reduceFallingSpeed on the CheckCol it references
 * when it resets the dive.
 */
using UnityEngine;

public class CheckCol : MonoBehaviour
{

    public GameObject cliffJumper;
    public Move moveScript;
    public bool rigidController;
    public bool stopGame;
    public bool reduceFallingSpeed;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (stopGame)
        {
            moveScript.stopGame = true;
            stopGame = false;
        }

        if (rigidController == true)
        {
            if (reduceFallingSpeed)
            {
                // Zeroes the velocity every frame while both flags are set, which holds the bone
                // once it has reached the water.
                this.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0);
            }
        }
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Rock")
        {
            stopGame = true;
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Water")
        {
            // Only ten slots, 0 to 9, are filled; water entries after the tenth are ignored, so
            // allBones needs at least ten entries.
            if (cliffJumper.GetComponent<ColSystem>().counter <= 9)
            {
                int slot = cliffJumper.GetComponent<ColSystem>().counter;
                cliffJumper.GetComponent<ColSystem>().allBones[slot] = this.gameObject;
                cliffJumper.GetComponent<ColSystem>().counter++;
                reduceFallingSpeed = true;
            }
        }
    }
}

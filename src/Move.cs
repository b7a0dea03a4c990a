/*
 * Drives a physics body each frame. It sets the game's time scale from the stopGame flag, applies
 * a push once whenever the Push component raises its stop flag, and turns the object while D or A
 * is held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Move : MonoBehaviour {
    public Rigidbody rb;
    public Push pushScript;
    public Vector3 pushForce;
    public AnimationClip sprint;
    public Animation animation1;
    public Animator anim;
    [HideInInspector]
    public bool runAnim;
    [HideInInspector]
    public bool setRag;
    [HideInInspector]
    public bool stopGame;
    public Rigidbody[] allRB;
    public Vector3 rotation;
	// Use this for initialization
	void Start () {
        for (int i = 0; i < allRB.Length; i++)
        {
        }
    }
	
	// Update is called once per frame
	void Update () {
        if(stopGame)
        {
            Time.timeScale = 0.2f;
        }
        else
        {
            Time.timeScale = 1;
        }
        
            // Clearing pushScript.stop right after AddForce makes each raise of the flag produce
            // one push; left set, the force would be added again every frame.
            if(pushScript.stop)
            {
                rb.GetComponent<Rigidbody>().AddForce(pushForce);
                pushScript.stop = false;
            }
        if(Input.GetKey(KeyCode.D))
        {
            transform.Rotate(rotation);
        }
        if(Input.GetKey(KeyCode.A))
        {
            transform.Rotate(-rotation);
        }
    }
    
}

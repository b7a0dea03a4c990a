/*
 * Moves the object by go each frame while E is held, until it touches a trigger tagged "Set"; that
 * zeroes its velocity and latches both stop flags.
 */
using UnityEngine;

public class Push : MonoBehaviour {

    public float pushForce;
    public Vector3 go;

    [HideInInspector]
    public bool stop, stop1;

	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.E) && stop == false && stop1 == false)
        {
            transform.position += go;
        }
	}

    void OnTriggerEnter( Collider col)
    {
        if (col.tag == "Set")
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            stop = true;
            stop1 = true;
        }
    }
}

/*
 * Destroys its object once a little over 1.5 seconds of fixed-step time have passed.
 */
using UnityEngine;

public class DestroyParticle : MonoBehaviour {

    float timer;

	// Use this for initialization
	void Start () 
    {
	
	}
	
    void FixedUpdate()
    {
        timer += Time.deltaTime;
        if (timer > 1.5f)
        {
            Destroy(this.gameObject);
        }
	}
}

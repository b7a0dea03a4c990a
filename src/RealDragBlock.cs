/*
 * Throws a body with a mouse or touch swipe. Until release it is held at a constant downward
 * velocity of 2. On release, the swipe's start and end points give an angle, the spring joint is
 * removed and force is applied along that angle. Trigger and collision callbacks then record
 * contacts with objects of the same tag and, in the Endless scene, whether two score checkpoints
 * were passed in order.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
public class RealDragBlock : MonoBehaviour {
    public SpringJoint spring;
    public float angle = 0;

    private Vector3 pos1;
    private Vector3 pos2;
    public Rigidbody square;
    public float force;
    public Text textLetter;
    public bool wasReleased;
    public bool isBottom;
    public bool fall;
    public bool checkDestroy;
    GameObject doorObj;
    float timer;
    public bool hasThrown;
    public GameObject gameSystem;
    public GameObject moveStage;
    public GameObject pause;
    public PhysicMaterial bounceMat;
    float divZ;
    float MultX;
    public float NewZ;
    public float NewX;
    bool Endless = false;
    bool Arcade = false;
    int checkFall;
    public AudioSource Source;
    public AudioClip sound;
    private bool losePoints = true;
    private bool inScore1 = false;
	// Use this for initialization
	void Start () {

        Physics.IgnoreLayerCollision(8,8);
        isBottom = false;
        // The mode is picked once from the loaded scene name; any other scene leaves both flags
        // false.
        if(Application.loadedLevelName == "Arcade")
        {
            Arcade = true;
        }
        else if (Application.loadedLevelName == "Endless")
        {
            Endless = true;
        }

    }
	
	// Update is called once per frame
	void Update () {
		if(!fall)
        {
            
            // Velocity is overwritten every frame, so gravity and other forces have no effect
            // until fall is set.
            GetComponent<Rigidbody>().velocity = new Vector3(0,-2, 0);
        }
        else
        {
            // After release the whole game runs at three times normal speed until another script
            // changes Time.timeScale.
            Time.timeScale = 3;
        }

    }
    private void Awake()
    {
    }
    void OnMouseDown()
    {
        pos1 = Input.mousePosition;

        // A z of 10 sets how far from the camera ScreenToWorldPoint projects; with 0, a
        // perspective camera would return its own position.
        pos1.z = 10;

        pos1 = Camera.main.ScreenToWorldPoint(pos1);
    }

    void OnMouseDrag()
    {
    
        if (GetComponent<SpringJoint>() != null)
        {
            Vector2 newPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }

    
    void OnMouseUp()
    {
        Source.PlayOneShot(sound);
        GetComponent<SphereCollider>().material = bounceMat;
        this.GetComponent<Rigidbody>().isKinematic = false;
        hasThrown = true;
        fall = true;
        pos2 = Input.mousePosition;
        pos2.z = 10;

        pos2 = Camera.main.ScreenToWorldPoint(pos2);
        // This gives the angle in degrees from pos1 to pos2. For example, a swipe from (0,0) to
        // (1,1) gives Atan2(1,1) = 45.
        angle = Mathf.Atan2(pos2.y - pos1.y, pos2.x - pos1.x) * 180 / Mathf.PI;
        
        Destroy(GetComponent<SpringJoint>());
        // Rotating Vector3.right about z gives a unit direction in the x-y plane. z is then set to
        // the vertical swipe length divided by NewZ, and y is scaled by NewX, so an upward swipe
        // also pushes along +z. NewZ must be nonzero.
        Vector3 direction = Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.right;
        direction.z = (pos2.y - pos1.y) / NewZ;
        direction.y *= NewX;

        GetComponent<Rigidbody>().AddForce(direction * force);
        wasReleased = true;
    }
    void OnTouchDown()
    {

        if (Input.touchCount > 0)//First Finger Touch;
        {
            
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    pos1 = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10));
                    if (GetComponent<SpringJoint>() == null)
                    {
                    }
                }
            }
        }
    }

    void OnTouchStay()
    {

        if (Input.touchCount > 0)//First Finger Touch;
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Moved)
                {

                    if (GetComponent<SpringJoint>() != null)
                    {
                        Vector2 newPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).deltaPosition); // Read touch position when moving
                        // The touch's movement delta, not its position, is converted to world
                        // space and scaled by 20 to move the spring's connected anchor.
                        spring.connectedAnchor = newPosition * 20;
                    }
                }
            }
        }
    }

    void OnTouchUp()
    {

        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                

            {
                if (touch.phase == TouchPhase.Ended)
                {
                    fall = true;
                    pos2 = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10));
                    angle = Mathf.Atan2(pos2.y - pos1.y, pos2.x - pos1.x) * 180 / Mathf.PI;
                    // Unlike OnMouseUp, the touch path shows the angle with five decimals, leaves
                    // y and z unscaled and does not change the kinematic flag.
                    textLetter.GetComponent<Text>().text = angle.ToString("f5");
                    Destroy(GetComponent<SpringJoint>());

                    Vector3 direction = Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.right;
                    GetComponent<Rigidbody>().AddForce(direction * force);
                    wasReleased = true;
                   
                    
            }
            }

        }
    }
    }
    void OnTriggerEnter(Collider col)
    {
        if(col.tag == gameObject.tag)
        {
            
            checkDestroy = true;
            doorObj = col.gameObject;
            
        }
        if (Endless)
        {
            // losePoints becomes false only when CheckScore was entered before CheckScore2.
            // inScore1 is never cleared, so one pass through CheckScore counts for the rest of
            // this object's life.
            if(col.name == "CheckScore")
            {
                inScore1 = true;
            }
            if (col.name == "CheckScore2")
            {
                if(inScore1)
                {
                    losePoints = false;
                }
                else
                {
                    losePoints = true;
                }
            }
        }
    }
    void OnCollisionEnter(Collision col)
    {
        // Hitting Court while losePoints is true turns Endless off, which stops further checkpoint
        // tracking for this object.
        if (Endless && col.gameObject.tag == "Court")
        {
            if (losePoints)
            {
                Endless = false;
            }
        }
    }
}

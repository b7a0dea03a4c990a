/*
 * Places the camera at the offset stored in difference from lookAt, with a fixed rotation, and
 * then clamps its position to the MIN/MAX box every frame. SetDifference captures that offset from
 * the current positions; UIactions.Play calls it.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {

    public float MIN_X;
    public float MAX_X;
    public float MIN_Y;
    public float MAX_Y;
    public float MIN_Z;
    public float MAX_Z;
    public Vector3 startingPos;
    private Vector3 newPos;
    private Vector3 pastPos;
    public Vector3 startingRotation;
    private bool stopLerping;
    public Vector3 StartingRotation
    {
        get
        {
            return startingRotation;
        }

        set
        {
            startingRotation = value;
        }
    }
    private bool canFollow = true;
    Vector3 offset = new Vector3(0f, 0f, 0f);
    #region Variables
    public Transform lookAt;
    public GameObject Player;
    public Vector3 limits;
    public Transform starting;
    public Transform backShow;
    public Transform zoom;
    public float waitTimeStart;
    private float speed;
    private float waitTimeCompare;
    public Vector3 difference;
    int zone;
    bool canPlay = false;
    #endregion

    // Use this for initialization
    void Start()
    {
    }
    public void SetDifference()
    {
        difference = transform.position - lookAt.position;
    }
   public void StartLerpingCamToStartingView()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (canFollow)
        {
            Vector3 afterPos = lookAt.transform.position + difference;

            // A Lerp factor of 1 returns afterPos itself, so the camera jumps straight to the
            // target with no smoothing.
            transform.position = Vector3.Lerp(transform.position, afterPos, 1);

            transform.rotation = Quaternion.Euler(startingRotation);
        }
        // Clamping runs even when canFollow is false. For example, with MAX_Y at 10, a y of 12
        // ends up at 10.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, MIN_X, MAX_X), Mathf.Clamp(transform.position.y, MIN_Y, MAX_Y), Mathf.Clamp(transform.position.z, MIN_Z, MAX_Z));
    }
    void LateUpdate()
    {
    }
}

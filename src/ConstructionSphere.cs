/*
 * Swings objToRotate back and forth about its x axis by rotationLevel degrees per frame, reversing
 * direction when the reported x angle enters one of two bands.
 */
using UnityEngine;



public class ConstructionSphere : MonoBehaviour
{
    public GameObject objToRotate;
    public GameObject limit;
    public GameObject limit2;
    public GameObject limit3;

    public float rotationLevel;

    int randomCurves;
    bool forward;
    // Use this for initialization
    void Start()
    {
        forward = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (forward)
        {

            objToRotate.transform.Rotate(rotationLevel, 0, 0);


            // Unity reports eulerAngles.x within 0 to 90 or 270 to 360. The forward swing
            // therefore turns back once x passes 70, and the backward swing turns back once x
            // drops below 280, that is, past -80.
            if (objToRotate.transform.eulerAngles.x > 70 && objToRotate.transform.eulerAngles.x < 100)
            {
                forward = false;
            }
        }
        else
        {

            objToRotate.transform.Rotate(-rotationLevel, 0, 0);

            if (objToRotate.transform.eulerAngles.x < 280 && objToRotate.transform.eulerAngles.x > 200)
            {
                forward = true;
            }
        }
    }
}

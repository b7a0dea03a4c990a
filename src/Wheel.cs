using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One script serves the wheel, its spin button and related pieces, picked by the is* flags.
/// </summary>
public class Wheel : MonoBehaviour {

    public int prize;

    public GameObject wheel;

    [HideInInspector]
    public bool startSpinning;

    [HideInInspector]
    int numSpins;
    [HideInInspector]
    int intSelection;
    float turned;

    public bool isSpinButton;

    public bool isArrowCol;

    public bool isFill;

    public bool isWheel;

	// Use this for initialization
	void Start () {
        if(isWheel)
        {
            // Integer ranges exclude the upper bound: 10 to 19 spins and a selection of 0 to 19.
            numSpins = Random.Range(10, 20);
            intSelection = Random.Range(0, 20);
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (isWheel)
        {
            if (startSpinning == true)
            {
                // Two turns a second, numSpins whole turns and then intSelection twentieths of a turn.
                float target = numSpins * 360 + intSelection * 18;
                float step = Mathf.Min(720 * Time.deltaTime, target - turned);
                transform.Rotate(0, 0, step);
                turned += step;
                if (turned >= target)
                {
                    startSpinning = false;
                }
            }
        }
	}

    public void SpinWheel()
    {
        // Called from the button; sets the flag on the Wheel component of the referenced wheel
        // object, not on this one.
        wheel.GetComponent<Wheel>().startSpinning = true;
    }
}

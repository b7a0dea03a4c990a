/*
 * Captures the current local day, hour and second in Start and compares day and hour against the
 * past fields, which nothing in this class assigns, so they stay at 0.
 */
using UnityEngine;
using System;

public class GoldenButton : MonoBehaviour
{
    public GameObject locked;
    public GameObject notLocked;

    int currentDay;
    int currentHour;
    int currentMinute;
    int currentSecond;
    int currentMonth;

    int pastDay;
    int pastHour;
    int pastMinute;
    int pastMonth;

	// Use this for initialization
	void Start () 
    {
        currentDay = DateTime.Now.Day;
        currentHour = DateTime.Now.Hour;
        currentMinute = DateTime.Now.Hour;
        currentSecond = DateTime.Now.Second;

        // With the past values at 0, any day of the month passes this check.
        if (currentDay > pastDay)
        {
            if (currentHour > pastHour)
            {

            }
        }

	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}

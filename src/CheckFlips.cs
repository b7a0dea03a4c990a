/*
 * Counts flips by adding one each time this trigger passes a FlipTrigger collider, and shows the
 * count as "+N" on every flipsText label. An instance marked isStaticTrigger instead follows the
 * player at a fixed offset and counts nothing. NoRagColCheck sets stopCountingFlips on reaching
 * water, and it resets the count and labels on respawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckFlips : MonoBehaviour
{
    public Transform playerTransform;
    Vector3 offset;
    public Text[] flipsText;
    public bool isStaticTrigger;
    [HideInInspector]
    public bool stopCountingFlips;

    public int currentFlips;

    // Use this for initialization
    void Start()
    {
        offset = new Vector3(0, 4, -1);
    }

    // Update is called once per frame
    public void Update()
    {
        if (isStaticTrigger)
        {
            this.transform.localPosition = playerTransform.localPosition + offset;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (!isStaticTrigger && !stopCountingFlips)
        {
            if (col.tag == "FlipTrigger")
            {
                // Deactivating and then reactivating the labels' shared parent restarts whatever
                // runs on it when it is enabled.
                flipsText[0].transform.parent.gameObject.SetActive(false);
                flipsText[0].transform.parent.gameObject.SetActive(true);
                currentFlips++;

                for (int i = 0; i < flipsText.Length; i++)
                {
                    // Format f0 prints a whole number, so after the third flip every label reads
                    // "+3".
                    flipsText[i].text = "+" + currentFlips.ToString("f0");
                }
            }
        }
    }
}

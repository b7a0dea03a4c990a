/*
 * Scrolls a character panel up or down while the mouse is dragged on this object, moving it by the
 * pointer's y change times dragMult.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectionDrag : MonoBehaviour {
    public GameObject dragCharacterPack;
    public int lowerLimit = 0;
    public float dragMult;
    public float dragSpeed;
    private Vector3 pos1;
    private Vector3 pos2;
    private Vector3 newPos;
	// Use this for initialization
	void Start ()
    {
		
	}
	
    private void OnMouseDown()
    {
        pos2 = Input.mousePosition;
        pos2.z = 10;
    }
    private void OnMouseDrag()
    {
        newPos = dragCharacterPack.transform.position;
        pos1 = Input.mousePosition;
        pos1.z = 10;
        // Upward moves apply only while the panel's local y is at or below lowerLimit, and
        // downward moves only while it is at or above 0. The check runs before the step, so the
        // panel can end up past a limit by one step.
        if(pos1.y > pos2.y)
        {
            if (dragCharacterPack.transform.localPosition.y <= lowerLimit)
            {
                newPos.y += (pos1.y - pos2.y) * dragMult;
                dragCharacterPack.transform.position = newPos;
            }
        }
        else if(pos1.y < pos2.y)
        {
            if (dragCharacterPack.transform.localPosition.y >= 0)
            {
                newPos.y += (pos1.y - pos2.y) * dragMult;
                dragCharacterPack.transform.position = newPos;
            }
        }
        // The reference point is reset on every drag frame, so each move uses only the change
        // since the last frame.
        pos2 = Input.mousePosition;
        pos2.z = 10;
    }
    
}

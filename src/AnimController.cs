using UnityEngine;

/// <summary>
/// Holds an Animator reference; its callbacks have no body.
/// </summary>
public class AnimController : MonoBehaviour
{

    public Animator animationController;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
    }
}

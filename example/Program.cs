/*
 * Drives one level through a scripted session and prints what the scripts did. It presses Play,
 * swipes on the camera from (100, 100) to (400, 300), drags, fires the flip trigger, collects the
 * first spawned coin from both sides, then sends the normal player into the water turned 90
 * degrees about x and falling at 20 per second. The Host.Frame calls between steps are what run
 * Awake, Start, the updates and coroutines, so the order of sends and frames matters.
 */
using UnityEngine;

/// <summary>
/// Does Unity's part for one jump level: builds it, runs frames with input of its own and prints
/// what the scripts did.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Level level = new Level();
        // This first frame gives every active script its Awake and Start before Play is pressed.
        Host.Frame(0.02f);

        level.playButton.Play();
        Host.Frame(0.02f);
        System.Console.WriteLine("Main menu shown after Play: " + level.mainMenu.activeSelf);

        Input.mousePosition = new Vector3(100, 100, 0);
        level.mainCamera.SendMessage("OnMouseDown");
        Host.Frame(0.02f);
        Input.mousePosition = new Vector3(400, 300, 0);
        level.mainCamera.SendMessage("OnMouseUp");
        Rigidbody body = level.normalCharacter.GetComponent<Rigidbody>();
        System.Console.WriteLine("Launch velocity: " + body.velocity);

        level.mainCamera.SendMessage("OnMouseDrag");
        System.Console.WriteLine("Spine spin while dragging: " + body.angularVelocity);
        level.normalCharacter.transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter", level.flipTrigger);
        System.Console.WriteLine("Flips label: " + level.flipsLabel.text);

        // This reads the spawner's first child, so a coin must already have been spawned under it
        // by the frames run so far.
        GameObject coin = level.coinSpawner.transform.GetChild(0).gameObject;
        coin.SendMessage("OnTriggerEnter", level.normalCharacter.GetComponent<Collider>());
        level.normalCharacter.SendMessage("OnTriggerEnter", coin.GetComponent<Collider>());
        Host.Frame(0.02f);
        System.Console.WriteLine("Coin total: " + level.coinLabel.text);

        level.normalCharacter.transform.eulerAngles = new Vector3(90, 0, 0);
        body.velocity = new Vector3(0, -20, 0);
        level.normalCharacter.SendMessage("OnTriggerEnter", level.water);
        // Ten frames of 0.1 seconds advance Time.time by one second and run fifty fixed steps of
        // 0.02.
        for (int i = 0; i < 10; i++)
        {
            Host.Frame(0.1f);
        }
        System.Console.WriteLine("Finish screen shown after a straight entry: " + level.finishScreen.activeSelf);
    }
}

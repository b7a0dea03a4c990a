/*
 * Starts the Facebook SDK when this object wakes and activates the app once the SDK is ready; if
 * it is already initialized, it activates the app straight away. It also offers login with read
 * permissions and logout for UI buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class FacebookIni : MonoBehaviour
{
    public void Awake()
    {
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(() => {
                if (FB.IsInitialized)
                {
                    FB.ActivateApp();
                }
                else
                {
                    Debug.LogError("c");
                }
            },
            isGameShown => {
                // The SDK calls this when it hides or shows the game; a timeScale of 0 pauses
                // time-driven motion until the game is shown again.
                if (!isGameShown)
                {
                    Time.timeScale = 0;
                }
                else
                {
                    Time.timeScale = 1;
                }
            });
        }
        else
        {
            FB.ActivateApp();
        }
    }

    public void FacebookLogin()
    {
        List<string> permissions = new List<string>();
        permissions.Add("public_profile");
        permissions.Add("email");
        permissions.Add("user_friends");
        // No result callback is passed, so the outcome of the login is not handled here.
        FB.LogInWithReadPermissions(permissions);      
    }

    public void FacebookLogout()
    {
        FB.LogOut();
    }

    // Update is called once per frame
    void Update()
    {

    }
}

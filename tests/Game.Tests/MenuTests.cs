/*
 * Tests the menu actions of UIactions: the free gift, the pause menu, scene changes and the rate
 * prompt. Each is checked against saved prefs, object states and the scene manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    /// <summary>
    /// A gift button needs an Image and a Button, which the gift removes before it pays out.
    /// </summary>
    static UIactions GiftButton()
    {
        UIactions gift = Make<UIactions>("Gift");
        gift.gameObject.AddComponent<Image>();
        gift.gameObject.AddComponent<Button>();
        gift.isGiftButton = true;
        return gift;
    }

    [Fact]
    public void FreeGiftAddsHundredCoinsFourAFrameThenGoes()
    {
        UIactions gift = GiftButton();
        Host.Frame(0.02f);
        gift.FreeGift();
        Host.Frame(0.02f);
        Assert.True(gift.GetComponent<Image>() == null && gift.GetComponent<Button>() == null);
        Assert.Equal(4, PlayerPrefs.GetInt("coins"));
        Frames(24);
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("gift"));
        Assert.True(gift.gameObject == null);
    }

    [Fact]
    public void ClaimedGiftButtonHidesAtStart()
    {
        // A saved gift of 1 hides the button on its first frame.
        PlayerPrefs.SetInt("gift", 1);
        UIactions gift = GiftButton();
        Host.Frame(0.02f);
        Assert.False(gift.gameObject.activeSelf);
    }

    [Fact]
    public void PlayHidesMenuNextFrameAndKeepsTheCameraWhereItStands()
    {
        Level level = new Level();
        Host.Frame(0.02f);
        level.mainCamera.transform.position = new Vector3(2, 30, -15);
        // Play leaves the menu up until the next frame, then shows the touch trigger and home
        // button, and the camera stays where it was put.
        level.playButton.Play();
        Assert.True(level.mainMenu.activeSelf);
        Host.Frame(0.02f);
        Assert.False(level.mainMenu.activeSelf);
        Assert.True(level.touchTrigger.activeSelf && level.homeButton.activeSelf);
        AssertNear(new Vector3(2, 30, -15), level.mainCamera.transform.position);
    }

    [Fact]
    public void PauseMenuShowsAndHidesWithTheTouchCollider()
    {
        UIactions pause = Make<UIactions>("Pause");
        pause.isPauseMenuOrHomeButton = true;
        pause.pauseMenu = new GameObject("PauseMenu");
        pause.pauseMenu.SetActive(false);
        pause.TactileTouchCollider = new GameObject("TouchCollider");
        // The touch collider goes off at once, but the pause menu only appears on the next frame;
        // cancel reverses both.
        pause.PauseMenu();
        Assert.False(pause.TactileTouchCollider.activeSelf);
        Host.Frame(0.02f);
        Assert.True(pause.pauseMenu.activeSelf);
        pause.PauseMenuCancel();
        Host.Frame(0.02f);
        Assert.False(pause.pauseMenu.activeSelf);
        Assert.True(pause.TactileTouchCollider.activeSelf);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        // This build order makes CliffJump85 index 0.
        SceneManager.scenesInBuild.AddRange(new[] { "CliffJump85", "PlayerSelection10", "MapSelection" });
        UIactions buttons = Make<UIactions>();
        buttons.ChangePlayer();
        Assert.Equal("PlayerSelection10", SceneManager.GetActiveScene().name);
        buttons.ChageBackground();
        Assert.Equal("MapSelection", SceneManager.GetActiveScene().name);
        buttons.MainMenu();
        Assert.Equal("CliffJump85", SceneManager.GetActiveScene().name);

        Host.Frame(0.02f);
        UIactions pause = Make<UIactions>();
        // Loading a scene destroys every object the Host holds, so after the next frame the pause
        // object is gone and the build index is 0.
        pause.PauseMenuGoToMainMenu();
        Host.Frame(0.02f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(pause.gameObject == null);
    }

    [Fact]
    public void RateGameUnlocksAndSelectsCharacterSeven()
    {
        UIactions rate = Make<UIactions>();
        rate.rateUsMessage = new GameObject("Thanks");
        rate.rateUsMessage.SetActive(false);
        // Rating saves SpChar as 1, unlocks character 7 and selects it, opens a link with an id
        // query and shows the thanks message.
        rate.RateGame();
        Assert.Equal(1, PlayerPrefs.GetInt("SpChar"));
        Assert.Equal(7, PlayerPrefs.GetInt("character7"));
        Assert.Equal(7, PlayerPrefs.GetInt("player"));
        Assert.Contains("details?id=", Application.lastOpenedURL);
        Assert.True(rate.rateUsMessage.activeSelf);
    }
}

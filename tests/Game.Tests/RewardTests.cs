/*
 * Tests for the reward features, each driving components through the host's frame loop and
 * asserting on the PlayerPrefs keys they write and on which objects end up active. The card draw,
 * the ad reward, the load timer, Facebook setup, the spin wheel and the prefs reset are checked
 * one test apiece. Statics on the Advertisement and FB doubles are set or read directly to choose
 * outcomes and to count calls.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RewardTests : HostTest
{
    [Fact]
    public void DailyButtonOpensTheDrawAndACardBecomesThePlayer()
    {
        // The draw starts hidden so the assertion after OpenFlipMenu shows that the button is what
        // turns it on.
        EpicCharRandom draw = CardDraw();
        draw.gameObject.SetActive(false);
        ButtonDailyReward daily = Make<ButtonDailyReward>();
        daily.flipMenu = draw.gameObject;
        daily.OpenFlipMenu();
        Assert.True(draw.gameObject.activeSelf);
        draw.FlipCard();
        // The drawn card number is read back from "player", and each later key is checked against
        // it.
        int card = PlayerPrefs.GetInt("player");
        // A value of 1 marks the selection as coming from a card draw, while a shop purchase
        // writes 0.
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCharType"));
        Assert.Equal("Card" + card, PlayerPrefs.GetString("Card" + card));
        Assert.True(draw.cards[card].activeSelf);
        Assert.Equal("SpinCard", draw.anim.lastTrigger);
        // The draw is still open after two 1.9 steps and closes after one more 0.5 step.
        Frames(2, 1.9f);
        Assert.True(draw.gameObject.activeSelf);
        Frames(1, 0.5f);
        Assert.False(draw.gameObject.activeSelf);
        // A second draw must stay open after a single step of 1, so the close wait starts over for
        // each flip.
        daily.OpenFlipMenu();
        draw.FlipCard();
        Frames(1, 1);
        Assert.True(draw.gameObject.activeSelf);
    }

    [Fact]
    public void CardDrawSkipsCardsDrawnBefore()
    {
        EpicCharRandom draw = CardDraw();
        // Cards 0 to 7 are marked as drawn and the counter is set to 8, so the draw is expected to
        // give card 8 and raise the counter to 9.
        for (int i = 0; i < 8; i++)
        {
            PlayerPrefs.SetString("Card" + i, "Card" + i);
        }
        PlayerPrefs.SetInt("PlayersCounter", 8);
        draw.FlipCard();
        Assert.Equal(8, PlayerPrefs.GetInt("player"));
        Assert.Equal(9, PlayerPrefs.GetInt("PlayersCounter"));
    }

    /// <summary>
    /// Builds an ad component with a hidden completion message and a visible continue message, so
    /// each test can see which of the two it switches.
    /// </summary>
    static PlayAd Ad()
    {
        PlayAd ad = Make<PlayAd>();
        ad.videoCompleted = new GameObject("VideoCompleted");
        ad.videoCompleted.SetActive(false);
        ad.continueMessage = new GameObject("Continue");
        return ad;
    }

    [Fact]
    public void WatchedAdGivesFiftyCoins()
    {
        PlayAd ad = Ad();
        ad.ShowAd(0);
        // Index 0 selects the "skippable" placement.
        Assert.Equal("skippable", Advertisement.lastPlacementId);
        ad.ShowAd(1);
        // After both calls the coins go from 0 to 100.
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.False(ad.continueMessage.activeSelf);
        Assert.True(ad.videoCompleted.activeSelf);
    }

    [Theory]
    [InlineData(true, ShowResult.Skipped)]
    [InlineData(true, ShowResult.Failed)]
    [InlineData(false, ShowResult.Finished)]
    public void SkippedFailedOrMissingAdGivesNothing(bool ready, ShowResult result)
    {
        // These statics choose what the ad layer reports for the next show, so one test covers
        // skipped, failed and not-ready ads.
        Advertisement.ready = ready;
        Advertisement.result = result;
        PlayAd ad = Ad();
        ad.ShowAd(1);
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.True(ad.continueMessage.activeSelf);
        Assert.False(ad.videoCompleted.activeSelf);
    }

    [Fact]
    public void LoadTimerShowsTheMoreCoinsButtonOnceAndStopsNearSeventyTwo()
    {
        ActivateBtn early = Make<ActivateBtn>();
        YieldLoad load = Make<YieldLoad>();
        load.moreCoinsButton = new GameObject("MoreCoins");
        load.moreCoinsButton.SetActive(false);
        // Thirteen steps of 0.5 make 6.5 in total, and the button is still hidden; two more steps,
        // 7.5 in total, show it.
        Frames(13, 0.5f);
        Assert.False(early.gameObject.activeSelf);
        Assert.False(load.moreCoinsButton.activeSelf);
        Frames(2, 0.5f);
        Assert.True(load.moreCoinsButton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("canPlayAd"));
        // The button is hidden again by hand to check that it is shown only once.
        load.moreCoinsButton.SetActive(false);
        Frames(150, 0.5f);
        Assert.False(load.moreCoinsButton.activeSelf);
        // After 82.5 in total the stored time stays within 72 to 72.03, so the timer stops
        // counting at about 72.
        Assert.InRange(PlayerPrefs.GetFloat("loadAdTime"), 72f, 72.03f);
        // Quitting resets the stored time to 0.
        load.gameObject.SendMessage("OnApplicationQuit");
        Assert.Equal(0f, PlayerPrefs.GetFloat("loadAdTime"));
    }

    [Fact]
    public void FacebookInitializesOncePausesWhileHiddenAndLogsInAndOut()
    {
        FacebookIni first = Make<FacebookIni>();
        Make<FacebookIni>();
        Host.Frame(0.02f);
        // Two components call init only once, but each one calls activate.
        Assert.Equal(1, FB.initCount);
        Assert.Equal(2, FB.activateCount);
        // While the game is hidden the time scale is 0, and it goes back to 1 when the game is
        // shown again.
        FB.ShowGame(false);
        Assert.Equal(0f, Time.timeScale);
        FB.ShowGame(true);
        Assert.Equal(1f, Time.timeScale);
        first.FacebookLogin();
        Assert.True(FB.IsLoggedIn);
        Assert.Equal(new List<string> { "public_profile", "email", "user_friends" }, FB.askedPermissions);
        first.FacebookLogout();
        Assert.False(FB.IsLoggedIn);
    }

    [Fact]
    public void SpinButtonStartsTheReferencedWheel()
    {
        Wheel wheel = Make<Wheel>();
        wheel.isWheel = true;
        Wheel button = Make<Wheel>();
        button.wheel = wheel.gameObject;
        Host.Frame(0.02f);
        // The button forwards the spin to the wheel object it references and does not spin itself.
        button.SpinWheel();
        Assert.True(wheel.startSpinning);
        Assert.False(button.startSpinning);
        int frames = 0;
        // The 600-frame cap stops the loop if the wheel never stops.
        for (; frames < 600 && wheel.startSpinning; frames++)
        {
            Host.Frame(0.02f);
        }
        Assert.False(wheel.startSpinning);
        // At 14.4 degrees a frame, only the last frame turns less.
        float rest = (float)System.Math.Round(wheel.transform.eulerAngles.z) % 360;
        Assert.Equal(0, rest % 18);
        // With 300 frames and a rest angle of 0, (300 × 14.4 − 0) / 360 gives 12 turns, which lies
        // inside the allowed 10 to 19.1.
        Assert.InRange((frames * 14.4f - rest) / 360, 10, 19.1f);
    }

    [Fact]
    public void DeletePrefabsClearsSavedValuesAtStart()
    {
        PlayerPrefs.SetInt("coins", 70);
        PlayerPrefs.SetString("Card3", "Card3");
        Make<DeletePrefabs>();
        // One frame lets the component's start run, and it clears both an int key and a card key.
        Host.Frame(0.02f);
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Equal("", PlayerPrefs.GetString("Card3"));
    }
}

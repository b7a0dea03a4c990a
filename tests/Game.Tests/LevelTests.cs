/*
 * Drives a whole Level through the Host. Each test saves the character type and skin, builds the
 * level and runs one frame. It then feeds mouse swipes, trigger messages and timed frames, and
 * checks characters, labels, screens and coins. Swipe and EnterWater act for the player, and
 * Spawner adds extra coin spawners that borrow the level spawner's prefab and limits.
 */
using UnityEngine;
using Xunit;

public class LevelTests : HostTest
{
    Level level;

    /// <summary>
    /// Saves the prefs before the Level exists, then runs one 0.02 s frame so the level has had a
    /// frame before any assertion.
    /// </summary>
    Level Start(int charType = 0, int player = 0)
    {
        PlayerPrefs.SetInt("SelectedCharType", charType);
        PlayerPrefs.SetInt("player", player);
        level = new Level();
        Host.Frame(0.02f);
        return level;
    }

    /// <summary>
    /// A swipe is a press at one mouse position and a release at another, both sent to the main
    /// camera object, with no frame run between them.
    /// </summary>
    void Swipe(float fromX, float fromY, float toX, float toY)
    {
        Input.mousePosition = new Vector3(fromX, fromY, 0);
        level.mainCamera.SendMessage("OnMouseDown");
        Input.mousePosition = new Vector3(toX, toY, 0);
        level.mainCamera.SendMessage("OnMouseUp");
    }

    /// <summary>
    /// Sets the pitch, gives a downward speed of 20 and sends the water trigger; in the tests
    /// below, pitch 270 is the straight entry and 30 the wrong one.
    /// </summary>
    void EnterWater(GameObject character, float pitch)
    {
        character.transform.eulerAngles = new Vector3(pitch, 0, 0);
        character.GetComponent<Rigidbody>().velocity = new Vector3(0, -20, 0);
        character.SendMessage("OnTriggerEnter", level.water);
    }

    [Fact]
    public void NormalCharacterIsSetUpOnTheSavedMapAndSkin()
    {
        // With type 0 and player 3, the normal character is used, the map holding the first
        // respawn point is active and skin 3 is on the cube.
        Start(0, 3);
        Assert.True(level.normalCharacter.activeSelf);
        Assert.False(level.epicCharacter.activeSelf);
        Assert.True(level.respawnPoints[0].parent.gameObject.activeSelf);
        Assert.Same(level.skins[3], level.cube.material);
        Assert.Same(level.normalCharacter, level.swipe.player);
        Assert.Same(level.normalCharacter.transform, level.follow.lookAt);
        Assert.Same(level.normalCharacter, level.coinSpawner.Player);
        AssertNear(level.respawnPoints[0].position, level.normalCharacter.transform.position);
    }

    [Fact]
    public void AnySavedTypeButZeroTurnsOnTheSpecialCharacter()
    {
        // Type 2 is neither 0 nor 1, yet the special character still appears, so a non-zero type
        // selects it.
        Start(2);
        Assert.True(level.epicCharacter.activeSelf);
        Assert.False(level.normalCharacter.activeSelf);
        Assert.True(level.swipe.specialCharacter);
        Assert.Same(level.epicCharacter.GetComponent<NoRagColCheck>(), level.swipe.noRagScript);
    }

    [Fact]
    public void LongSwipeLaunchesAndDragFlips()
    {
        Start();
        Animator animator = level.normalCharacter.GetComponent<Animator>();
        Rigidbody body = level.normalCharacter.GetComponent<Rigidbody>();
        // Kinematic is set first so the test can see the release turn it off.
        body.isKinematic = true;
        Input.mousePosition = new Vector3(100, 100, 0);
        level.mainCamera.SendMessage("OnMouseDown");
        Assert.Contains(animator.state, new[] { "Prepare", "SpringPrepare" });
        Input.mousePosition = new Vector3(400, 300, 0);
        level.mainCamera.SendMessage("OnMouseUp");
        Assert.False(body.isKinematic);
        Assert.Equal("Jump", level.mainCamera.GetComponent<AudioSource>().lastPlayed.name);
        // The swipe moves (300, 200); normalised, that is (3, 2)/sqrt(13), and times 20 it gives a
        // launch of speed 20 along the swipe.
        AssertNear(new Vector3(3, 2, 0) * (20 / (float)System.Math.Sqrt(13)), body.velocity);
        Assert.Contains(animator.state, new[] { "Jump", "SpringRelease", "SideJump" });
        // A drag after launch spins the body with a negative z angular velocity and plays Flip2.
        level.mainCamera.SendMessage("OnMouseDrag");
        Assert.True(body.angularVelocity.z < 0);
        Assert.Equal("Flip2", animator.state);
    }

    [Theory]
    [InlineData(300, 100)]
    [InlineData(100, 400)]
    public void ShortOrSteepSwipeDoesNotLaunch(float toX, float toY)
    {
        // From (100, 100), the first case moves 200 sideways with no rise and the second moves 300
        // straight up; neither counts as a swipe, so nothing launches.
        Start();
        Swipe(100, 100, toX, toY);
        Assert.False(level.swipe.hasSwiped);
        Assert.Equal(Vector3.zero, level.normalCharacter.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void SpecialCharacterZeroJumpsRightAndUpASecondAfterItsMove()
    {
        // Type 1 with skin 0. The first swipe launches the hero, and the second, a level 600-unit
        // swipe, starts the Batman move. It holds the hero kinematic and still for 0.9 s, and by
        // 1.1 s frees it, moved by (5, 8, 0).
        Start(1, 0);
        GameObject hero = level.epicCharacter;
        Swipe(0, 0, 400, 300);
        Vector3 before = hero.transform.position;
        Swipe(-1000, 0, -400, 0);
        Assert.Equal("Batman", hero.GetComponent<Animator>().state);
        Assert.True(hero.GetComponent<Rigidbody>().isKinematic);
        Frames(1, 0.9f);
        AssertNear(before, hero.transform.position);
        Frames(1, 0.2f);
        Assert.False(hero.GetComponent<Rigidbody>().isKinematic);
        AssertNear(before + new Vector3(5, 8, 0), hero.transform.position);
        Assert.Equal(2, level.swipe.particleEffects[0].plays);
    }

    [Fact]
    public void FlipsAreCountedOnEveryLabelUntilStopped()
    {
        Start();
        // The static trigger follows the normal character at a local offset of (0, 4, -1).
        CheckFlips follower = GameObject.Find("NormalPlayerStaticTrigger").GetComponent<CheckFlips>();
        AssertNear(level.normalCharacter.transform.localPosition + new Vector3(0, 4, -1), follower.transform.localPosition);
        CheckFlips counter = level.normalCharacter.GetComponent<NoRagColCheck>().checkFlipsScript;
        // Of three entries only the two flip triggers count, giving "+2", and water is ignored;
        // once stopCountingFlips is set, further flips leave the label unchanged.
        counter.gameObject.SendMessage("OnTriggerEnter", level.flipTrigger);
        counter.gameObject.SendMessage("OnTriggerEnter", level.water);
        counter.gameObject.SendMessage("OnTriggerEnter", level.flipTrigger);
        Assert.Equal("+2", level.flipsLabel.text);
        counter.stopCountingFlips = true;
        counter.gameObject.SendMessage("OnTriggerEnter", level.flipTrigger);
        Assert.Equal("+2", level.flipsLabel.text);
    }

    [Fact]
    public void StraightEntryShowsTheFinishScreenAndAdPrompt()
    {
        PlayerPrefs.SetFloat("loadAdTime", 71);
        Start();
        EnterWater(level.normalCharacter, 270);
        Assert.Same(level.splashSound, level.normalCharacter.GetComponent<AudioSource>().lastPlayed);
        // The splash exists right after entry; the null comparisons below see it destroyed.
        GameObject splash = GameObject.Find("SplashParticles(Clone)");
        // At 0.75 s the finish screen is still hidden, and by 0.9 s it and the ad prompt are
        // shown. The splash is still there at 1.35 s and gone by 1.65 s.
        Frames(5, 0.15f);
        Assert.False(level.finishScreen.activeSelf);
        Frames(1, 0.15f);
        Assert.True(level.finishScreen.activeSelf);
        Assert.True(level.adPrompt.activeSelf);
        Frames(3, 0.15f);
        Assert.False(splash == null);
        Frames(2, 0.15f);
        Assert.True(splash == null);
    }

    [Fact]
    public void WrongEntryRespawnsAtTheNextPointWithAllReset()
    {
        Start();
        GameObject player = level.normalCharacter;
        Swipe(100, 100, 400, 300);
        // One flip is counted before the wrong entry so that the reset to "+0" and zero flips can
        // be seen.
        player.GetComponent<NoRagColCheck>().checkFlipsScript.gameObject.SendMessage("OnTriggerEnter", level.flipTrigger);
        EnterWater(player, 30);
        // At 1.8 s the player has not been reset yet. By 2.4 s it stands at the next respawn
        // point, upright, with flips, swipe and animation cleared.
        Frames(6, 0.3f);
        Assert.True(level.swipe.hasSwiped);
        Frames(2, 0.3f);
        Assert.False(level.finishScreen.activeSelf);
        AssertNear(level.respawnPoints[1].position, player.transform.position);
        AssertNear(Vector3.zero, player.transform.eulerAngles);
        Assert.Equal("+0", level.flipsLabel.text);
        Assert.Equal(0, player.GetComponent<NoRagColCheck>().checkFlipsScript.currentFlips);
        Assert.False(level.swipe.hasSwiped);
        Assert.Equal("NoAnim", player.GetComponent<Animator>().state);
    }

    /// <summary>
    /// Adds one more spawner with a limit of 5 and spacing 1, borrowing the level spawner's prefab,
    /// start and limits. coinRush picks rush or normal mode, and one frame lets it spawn.
    /// </summary>
    CoinSpawner Spawner(bool coinRush)
    {
        CoinSpawner spawner = Make<CoinSpawner>();
        spawner.coinRush = coinRush;
        spawner.normalMap = !coinRush;
        spawner.coinSpawnLimit = 5;
        spawner.CoinPrefab = level.coinSpawner.CoinPrefab;
        spawner.space = 1;
        spawner.leftStart = level.coinSpawner.leftStart;
        spawner.leftLimit = level.coinSpawner.leftLimit;
        spawner.lowerLimit = level.coinSpawner.lowerLimit;
        spawner.heightLimit = level.coinSpawner.heightLimit;
        spawner.Player = level.normalCharacter;
        Host.Frame(0.02f);
        return spawner;
    }

    [Fact]
    public void AfterTheLastPointTheRoundGoesUpAndCoinsComeBack()
    {
        Start();
        NoRagColCheck player = level.normalCharacter.GetComponent<NoRagColCheck>();
        CoinSpawner second = Spawner(false), rush = Spawner(true);
        GameObject firstCoin = level.coinSpawner.transform.GetChild(0).gameObject;
        GameObject secondCoin = second.transform.GetChild(0).gameObject;
        // With the counter at 2, a wrong entry goes past the last point. The round becomes 2 and
        // the counter returns to 0. On the next frame the old coins of both normal spawners are
        // destroyed and new ones laid, the rush grid again holds 154 coins and reInstaCoins is
        // cleared.
        player.positionCounter = 2;
        EnterWater(level.normalCharacter, 30);
        Assert.Equal("Round 2", level.roundLabel.text);
        Assert.Equal(0, player.positionCounter);
        Host.Frame(0.02f);
        Assert.True(firstCoin == null && secondCoin == null);
        Assert.NotEqual(0, level.coinSpawner.transform.childCount);
        Assert.Equal(11 * 14, rush.transform.childCount);
        Assert.False(player.reInstaCoins);
    }

    [Fact]
    public void CoinsLieInsideTheLimitsAndATouchedOneCountsOnce()
    {
        Start();
        Transform coins = level.coinSpawner.transform;
        // A normal spawner lays between 2 and 5 coins, each inside x -5..5 and y 2..15.
        Assert.InRange(coins.childCount, 2, 5);
        for (int i = 0; i < coins.childCount; i++)
        {
            Assert.InRange(coins.GetChild(i).position.x, -5f, 5f);
            Assert.InRange(coins.GetChild(i).position.y, 2f, 15f);
        }
        GameObject coin = coins.GetChild(0).gameObject;
        // The coin and the player each get the trigger, yet the saved coins rise by only 1 and the
        // coin sound plays.
        coin.SendMessage("OnTriggerEnter", level.normalCharacter.GetComponent<Collider>());
        level.normalCharacter.SendMessage("OnTriggerEnter", coin.GetComponent<Collider>());
        Assert.Same(level.coinSound, level.normalCharacter.GetComponent<AudioSource>().lastPlayed);
        Host.Frame(0.02f);
        Assert.True(coin == null);
        Assert.Equal(1, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void CoinRushLaysAFullGrid()
    {
        Start();
        CoinSpawner rush = Spawner(true);
        // With spacing 1, the limits x -5..5 and y 2..15 give 11 columns and 14 rows, or 154
        // coins, the first at the corner (-5, 2, 0).
        Assert.Equal(11 * 14, rush.transform.childCount);
        AssertNear(new Vector3(-5, 2, 0), rush.transform.GetChild(0).position);
    }

    [Fact]
    public void CameraFollowsAtItsDifferenceWithinBounds()
    {
        Start();
        Transform camera = level.mainCamera.transform;
        AssertNear(level.normalCharacter.transform.position + level.follow.difference, camera.position);
        AssertNear(level.follow.startingRotation, camera.eulerAngles);
        // Lowering MAX_Y to 22 caps the camera height on the next frame.
        level.follow.MAX_Y = 22;
        Host.Frame(0.02f);
        Assert.Equal(22f, camera.position.y);
    }
}

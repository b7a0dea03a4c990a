/*
 * Tests the ragdoll dive. Rig builds a cliff jumper whose nine bones report water and hits to
 * ColSystem, a LevelManager that places rocks, and a Move body pushed by keys. The tests check
 * time slowing on a rock hit, a good dive, a belly-first dive and pushing.
 */
using UnityEngine;
using Xunit;

public class RagdollTests : HostTest
{
    readonly CheckCol[] bones = new CheckCol[9];
    ColSystem dive;
    Move move;

    /// <summary>
    /// The belly argument picks the bone used as belly1: bone 1 is also mainBone2, while bone 5 is
    /// none of the named bones. The swipe script starts inactive with hasSwiped set, so a reset
    /// shows when it clears.
    /// </summary>
    void Rig(int belly)
    {
        dive = Make<ColSystem>("CliffJumper");
        dive.player = dive.gameObject;
        dive.gameObject.AddComponent<Rigidbody>();
        dive.allBones = new GameObject[10];
        dive.restartPos = new GameObject("Restart").transform;
        dive.restartPos.position = new Vector3(0, 10, 0);
        dive.swipeScript = Make<Swipe>();
        dive.swipeScript.gameObject.SetActive(false);
        dive.swipeScript.hasSwiped = true;
        dive.levelMng = Make<LevelManager>();
        dive.levelMng.modifiableResetPos = dive.restartPos;
        // Both rock prefabs are the same, so the rock placed at start does not depend on the
        // random pick.
        GameObject rock = Host.MakePrefab(new GameObject("Rock"));
        dive.levelMng.rockPref = new[] { rock, rock };
        dive.levelMng.instaPos = new[] { dive.restartPos };
        dive.levelMng.angle = new Vector3[2];
        move = Make<Move>("Body");
        move.pushScript = move.gameObject.AddComponent<Push>();
        move.rb = move.gameObject.AddComponent<Rigidbody>();
        move.allRB = new[] { move.rb };
        for (int i = 0; i < bones.Length; i++)
        {
            bones[i] = Make<CheckCol>("Bone" + i);
            bones[i].gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0, -5, 0);
            bones[i].cliffJumper = dive.gameObject;
            bones[i].moveScript = move;
            bones[i].rigidController = true;
        }
        // bones[8] is the only initial-state transform, so its position and angle show the reset.
        dive.allInitialState = new[] { bones[8].transform };
        dive.belly1 = bones[belly].gameObject;
        dive.checkColScript = bones[0];
        dive.mainBone2 = bones[1].gameObject;
        dive.bone3 = bones[2].gameObject;
        dive.bone4 = bones[3].gameObject;
        dive.bone5 = bones[4].gameObject;
        Host.Frame(0.02f);
    }

    void AllBonesEnterWater()
    {
        // Every bone receives the same water collider in one pass, before any frame runs.
        Collider water = new GameObject("Water") { tag = "Water" }.AddComponent<Collider>();
        foreach (CheckCol bone in bones)
        {
            bone.gameObject.SendMessage("OnTriggerEnter", water);
        }
    }

    [Fact]
    public void LevelStartPlacesARockAtARandomPointAndAngle()
    {
        // With two points and two angles, any pick passes; the test checks only that the rock sits
        // at one of the points and is turned to one of the listed angles.
        LevelManager manager = Make<LevelManager>();
        manager.rockPref = new[] { Host.MakePrefab(new GameObject("RockA")), Host.MakePrefab(new GameObject("RockB")) };
        manager.instaPos = new[] { new GameObject("P0").transform, new GameObject("P1").transform };
        manager.instaPos[1].position = new Vector3(4, 0, 0);
        manager.angle = new[] { new Vector3(0, 90, 0), new Vector3(0, 0, 45) };
        Host.Frame(0.02f);
        GameObject rock = GameObject.Find("RockA(Clone)") ?? GameObject.Find("RockB(Clone)");
        Assert.Contains(rock.transform.position.x, new[] { 0f, 4f });
        Vector3 turn = rock.transform.eulerAngles;
        Assert.True(Vector3.Distance(turn, manager.angle[0]) < 0.01f || Vector3.Distance(turn, manager.angle[1]) < 0.01f);
    }

    [Fact]
    public void RockHitSlowsTime()
    {
        Rig(5);
        // An untagged hit leaves time at 1, while a hit on an object tagged Rock slows time to 0.2
        // within two frames.
        bones[2].gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Cliff") });
        Frames(2);
        Assert.Equal(1f, Time.timeScale);
        bones[2].gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Rock") { tag = "Rock" } });
        Frames(2);
        Assert.Equal(0.2f, Time.timeScale);
    }

    [Fact]
    public void GoodDiveRaisesTheLevelAndResetsThePlayerLater()
    {
        Rig(5);
        // bones[8] is moved and turned so that the later reset back to zero can be seen.
        bones[8].transform.position = Vector3.one;
        bones[8].transform.eulerAngles = new Vector3(0, 0, 90);
        AllBonesEnterWater();
        Assert.Same(bones[8].gameObject, dive.allBones[8]);
        // Two frames after entry, the level goes up to 1 and bone velocities are zeroed. The reset
        // has not come by 2.44 s but has by 2.64 s: the jumper is at the restart point, the bodies
        // are kinematic and hasSwiped is cleared.
        Frames(2);
        Assert.Equal(1, dive.levelMng.currentLevel);
        Assert.Equal(Vector3.zero, bones[0].GetComponent<Rigidbody>().velocity);
        Frames(2, 1.2f);
        Assert.True(dive.swipeScript.hasSwiped);
        Frames(1, 0.2f);
        Assert.Equal(dive.restartPos.position, dive.transform.position);
        Assert.True(dive.GetComponent<Rigidbody>().isKinematic && bones[4].GetComponent<Rigidbody>().isKinematic);
        Assert.False(dive.swipeScript.hasSwiped);
        AssertNear(Vector3.zero, bones[8].transform.position);
        AssertNear(Vector3.zero, bones[8].transform.eulerAngles);
    }

    [Fact]
    public void BellyFirstDiveIsOnlyLogged()
    {
        Rig(1);
        AllBonesEnterWater();
        // Console output is captured during the two frames in which the dive is judged, then
        // restored.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        Frames(2);
        System.Console.SetOut(console);
        Assert.Contains("wrong way to dive", log.ToString());
        Assert.Equal(0, dive.levelMng.currentLevel);
        // The level stays at 0, and hasSwiped is still set 3 seconds later.
        Frames(1, 3f);
        Assert.True(dive.swipeScript.hasSwiped);
    }

    [Fact]
    public void PushMovesWhileEIsHeldUntilSetThenAddsItsForceOnce()
    {
        Rig(5);
        // Holding E moves the body by go on each frame, so two frames give (1, 0, 0).
        move.pushForce = new Vector3(0, 0, 100);
        move.rotation = new Vector3(0, 10, 0);
        move.pushScript.go = new Vector3(0.5f, 0, 0);
        Input.keys.Add(KeyCode.E);
        Frames(2);
        AssertNear(new Vector3(1, 0, 0), move.transform.position);
        // After the Set trigger the body stops moving. Two frames later its velocity is (0, 0, 2)
        // from pushForce, so the force is added only once.
        move.gameObject.SendMessage("OnTriggerEnter", new GameObject("Set") { tag = "Set" }.AddComponent<Collider>());
        Frames(2);
        AssertNear(new Vector3(1, 0, 0), move.transform.position);
        AssertNear(new Vector3(0, 0, 2), move.rb.velocity);
        // D turns the body by rotation, to 10 on y; with A also held, the angle stays at 10.
        Input.keys.Add(KeyCode.D);
        Host.Frame(0.02f);
        AssertNear(new Vector3(0, 10, 0), move.transform.eulerAngles);
        Input.keys.Add(KeyCode.A);
        Host.Frame(0.02f);
        AssertNear(new Vector3(0, 10, 0), move.transform.eulerAngles);
    }
}

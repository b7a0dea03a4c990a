/*
 * Tests two props. ConstructionSphere swings an object on x. RealDragBlock is a ball that sinks
 * until a mouse drag throws it, and the triggers it passes keep or end endless scoring. Reflection
 * reads the ball's private Endless flag.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PropTests : HostTest
{
    [Fact]
    public void SwingTurnsBackBetweenSeventyAndHundredAndBetweenTwoHundredAndTwoEighty()
    {
        // At 15 per frame the angle reaches 75 after five frames and turns back to 60. Ten more
        // steps down pass 0 and reach 270, and then it turns forward again to 285.
        ConstructionSphere swing = Make<ConstructionSphere>();
        swing.objToRotate = swing.gameObject;
        swing.rotationLevel = 15;
        Frames(5);
        Assert.Equal(75f, swing.transform.eulerAngles.x, 2);
        Frames(1);
        Assert.Equal(60f, swing.transform.eulerAngles.x, 2);
        Frames(10);
        Assert.Equal(270f, swing.transform.eulerAngles.x, 2);
        Frames(1);
        AssertNear(new Vector3(285, 0, 0), swing.transform.eulerAngles);
    }

    static RealDragBlock Ball()
    {
        // The ball needs a camera tagged MainCamera, a kinematic body, a sphere collider and a
        // spring joint that the throw removes.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        RealDragBlock ball = Make<RealDragBlock>("Ball");
        ball.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        ball.gameObject.AddComponent<SphereCollider>();
        ball.gameObject.AddComponent<SpringJoint>();
        ball.Source = ball.gameObject.AddComponent<AudioSource>();
        ball.sound = new AudioClip();
        ball.bounceMat = new PhysicMaterial();
        ball.force = 100;
        ball.NewX = 1;
        ball.NewZ = 2;
        ball.tag = "Ball";
        return ball;
    }

    [Fact]
    public void BallSinksUntilThrownAlongTheDrag()
    {
        RealDragBlock ball = Ball();
        Rigidbody body = ball.GetComponent<Rigidbody>();
        Host.Frame(0.02f);
        // Before any drag, the body's velocity is (0, -2, 0).
        Assert.Equal(new Vector3(0, -2, 0), body.velocity);
        Input.mousePosition = new Vector3(0, 0, 0);
        ball.gameObject.SendMessage("OnMouseDown");
        Input.mousePosition = new Vector3(300, 400, 0);
        ball.gameObject.SendMessage("OnMouseUp");
        Assert.Same(ball.sound, ball.Source.lastPlayed);
        Assert.Same(ball.bounceMat, ball.GetComponent<SphereCollider>().material);
        Assert.False(body.isKinematic);
        // The drag of (300, 400), normalised, is (0.6, 0.8). With NewZ 2 as z and the whole
        // doubled, it is added to the sinking velocity.
        AssertNear(new Vector3(0, -2, 0) + new Vector3(0.6f, 0.8f, 2) * 2, body.velocity);
        Host.Frame(0.02f);
        // One frame after the release, the spring joint is gone and time runs three times faster.
        Assert.True(ball.GetComponent<SpringJoint>() == null);
        Assert.Equal(3f, Time.timeScale);
        ball.gameObject.SendMessage("OnTriggerEnter", new GameObject("Hoop") { tag = "Ball" }.AddComponent<Collider>());
        Assert.True(ball.checkDestroy);
    }

    [Theory]
    [InlineData(new[] { "CheckScore", "CheckScore2" }, true)]
    [InlineData(new[] { "CheckScore2" }, false)]
    public void EndlessScoringEndsOnTheCourtWithoutBothChecks(string[] passed, bool stillScoring)
    {
        // Only the scene name is set here; with an empty build list its index is -1.
        SceneManager.LoadScene("Endless");
        RealDragBlock ball = Ball();
        Host.Frame(0.02f);
        foreach (string check in passed)
        {
            ball.gameObject.SendMessage("OnTriggerEnter", new GameObject(check).AddComponent<Collider>());
        }
        // Landing on the court keeps scoring only when both CheckScore and CheckScore2 were passed
        // first.
        ball.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Court") { tag = "Court" } });
        FieldInfo endless = typeof(RealDragBlock).GetField("Endless", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal(stillScoring, endless.GetValue(ball));
    }
}

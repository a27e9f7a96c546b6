/*
 * Starts floor 1, closes the help and drives its gimmicks with tap and hit commands, then checks
 * removed objects, Rigidbody2D state, sprites and positions. Each test runs its steps in order on
 * one floor, so later checks see what the earlier steps changed.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Job 7: the gimmicks of a floor.
/// </summary>
public class GimmickTest : GameTest
{
    private static Rigidbody2D Body(string name)
    {
        return Find(name).GetComponent<Rigidbody2D>();
    }

    [Fact]
    public void TapsBreakCutAndReleaseAndTheFloorTiles()
    {
        Boot();
        Play("press Start", "wait 2", "press HelpClose");
        Assert.Equal(2, Find("EffectParent").transform.childCount);
        Assert.Equal(new Vector2(20, 1), Find("Floor").GetComponent<MeshFilter>().mesh.uv[1]);

        Play("tap BreakBlockTouch");
        Assert.Null(Find("BreakBlock"));

        Play("tap left");
        Assert.Null(Find("chain_left"));
        Assert.NotNull(Find("chain_right"));
        // Cutting the left chain frees the hanging object, leaving it with no constraints and a
        // hinge anchor at x 0.55; the right chain stays until it is tapped.
        Assert.Equal(RigidbodyConstraints2D.None, Body("something").constraints);
        Assert.Equal(0.55f, Find("something").GetComponent<HingeJoint2D>().anchor.x);
        Play("tap right");
        Assert.Null(Find("chain_right"));

        // The pendulum body keeps a frozen rotation until its rope is cut.
        Assert.True(Body("PendulumBody").freezeRotation);
        Play("tap Pendulum");
        Assert.Null(Find("PendulumRope"));
        Assert.False(Body("PendulumBody").freezeRotation);
    }

    [Fact]
    public void BombsBlowUpAndPushAndBlocksMoveLaunchAndWeigh()
    {
        Boot();
        Play("press Start", "wait 2", "press HelpClose");

        // A hit from the floor leaves BombFixed frozen; a hit from Bomb unfreezes it within 0.7
        // seconds.
        Play("hit BombFixed Floor");
        Assert.True(Body("BombFixed").freezeRotation);
        Play("hit Bomb BombFixed", "wait 0.7");
        Assert.False(Body("BombFixed").freezeRotation);
        // The bomb sprite steps from bomb_1 to bomb_2 at 0.7-second steps. After a third step the
        // bomb is gone and its explosion sits at (-3, 1, 0), pushing the pendulum body up and to
        // the right.
        SpriteRenderer image = Find("Bomb/image").GetComponent<SpriteRenderer>();
        Assert.Equal("bomb_1", image.sprite.name);
        Play("wait 0.7");
        Assert.Equal("bomb_2", image.sprite.name);
        Play("wait 0.7");
        Assert.Null(Find("Bomb"));
        Assert.Equal(new Vector3(-3, 1, 0), Find("BombExplosion").transform.position);
        Play("hit BombExplosion PendulumBody");
        Assert.True(Body("PendulumBody").velocity.x > 0 && Body("PendulumBody").velocity.y > 0);

        // TNT survives the first two hits and is gone only after the hit with arguments 1 0; its
        // explosion then sets MassBox spinning.
        Play("hit TNT Treasure", "hit TNT BombFixed 5 5", "wait 0.5");
        Assert.NotNull(Find("TNT"));
        Play("hit TNT Treasure 1 0", "wait 0.2");
        Assert.Null(Find("TNT"));
        Play("hit TNTExplosion MassBox");
        Assert.True(Body("MassBox").angularVelocity > 0);

        Play("hit Arrow MassBox");
        // The arrow sends MassBox straight up at 55 and is removed. The accelerator gives Treasure
        // a speed of 55 with y/x of 5/9 and is also removed.
        Assert.Equal(new Vector2(0, 55), Body("MassBox").velocity);
        Assert.Null(Find("Arrow"));
        Play("hit Accelerator Treasure");
        Vector2 v = Body("Treasure").velocity;
        Assert.Equal(55, v.magnitude, 3);
        Assert.Equal(5 / 9f, v.y / v.x, 3);
        Assert.Null(Find("Accelerator"));

        // Treasure hits the mass changer, yet the mass checked is MassBox's, now 5.
        Play("hit MassChanger Treasure");
        Assert.Equal(5, Body("MassBox").mass);

        float x = Find("MovingBlock").transform.position.x;
        Play("wait 0.5");
        // Over half a second the moving block shifts but stays between x -2 and 2.
        Assert.NotEqual(x, Find("MovingBlock").transform.position.x);
        Assert.InRange(Find("MovingBlock").transform.position.x, -2, 2);
    }
}

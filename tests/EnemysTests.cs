/*
 * xUnit checks of Enemys in the stub scene that assert only on its public fields, its model's
 * animation and the objects it touches. Spawn builds an AI with a motor and an animated model and
 * calls Start. Target places a tagged collider at (0, 0, z). Frames advances the shared clock by
 * 0.02 s and updates the AI before its motor, so 50 frames make one second.
 */
using UnityEngine;
using Xunit;

// The scene is static: each test has a tag of its own.
public class EnemysTests {
    static Enemys Spawn(string tag, AItype type = AItype.Recond) {
        var ai = new GameObject().AddComponent<Enemys>();
        ai.gameObject.AddComponent<CharacterMotor>();
        ai.Model = new GameObject();
        ai.Model.AddComponent<Animation>();
        ai.TargetTag = tag;
        ai.AItypes = type;
        ai.Start();
        return ai;
    }

    static GameObject Target(string tag, float z) {
        var target = new GameObject { tag = tag };
        target.transform.position = new Vector3(0, 0, z);
        target.AddComponent<Collider>();
        return target;
    }

    static void Frames(Enemys ai, int count) {
        // Time.time is never reset, so it keeps growing across tests that run in the same process.
        Time.deltaTime = 0.02f;
        for (var i = 0; i < count; i++) {
            Time.time += Time.deltaTime;
            ai.Update();
            (ai.GetComponent("CharacterMotor") as CharacterMotor).Update();
        }
    }

    [Fact]
    public void StartTakesTheTaggedTargetElseWanders() {
        var target = Target("start", 7);
        var ai = Spawn("start");
        Assert.Same(target.transform, ai.Target);
        Assert.Equal(target.transform.position, ai.PositionTarget);
        ai = Spawn("none");
        Assert.False(ai.Target);
        // With no tagged object, the goal is expected to be a random point with x from -300 to
        // 299.
        Assert.InRange(ai.PositionTarget.x, -300, 299);
        Assert.NotEqual(new Vector3(), ai.PositionTarget);
    }

    [Fact]
    public void RecondKeepsItsGoalForFiftyFrames() {
        var ai = Spawn("recond");
        Frames(ai, 1);
        var goal = ai.PositionTarget;
        Frames(ai, 49);
        Assert.Equal(goal, ai.PositionTarget);
    }

    [Fact]
    public void AttackerFollowsItsTargetUntilItIsDestroyed() {
        var target = Target("attacker", 50);
        var ai = Spawn("attacker", AItype.Attacker);
        // The target is moved after Start, so a match below shows the goal is refreshed each frame
        // and not kept from Start.
        target.transform.position = new Vector3(80, 0, 0);
        Frames(ai, 1);
        Assert.Equal(target.transform.position, ai.PositionTarget);
        Object.Destroy(target);
        Frames(ai, 1);
        Assert.Equal(AItype.Recond, ai.AItypes);
    }

    [Fact]
    public void WalksToAFarGoal() {
        Target("walk", -100);
        var ai = Spawn("walk", AItype.Attacker);
        Frames(ai, 30);
        Assert.True(ai.IsMoving);
        Assert.Equal("Run_2", ai.Model.animation.playing);
        // With a unit input direction, the motor's 10 units a second over 30 frames of 0.02 s
        // cover at most 6 units toward -100.
        Assert.InRange(ai.transform.position.z, -6, -4);
        Frames(ai, 470);
        // Full speed for all 500 frames would reach -100, so the AI is expected to stop about 20
        // units short of the target.
        Assert.InRange(ai.transform.position.z, -81, -79);
    }

    [Fact]
    public void HitsWhatStandsAheadOncePerAttackTime() {
        var ahead = Target("melee", 10);
        var status = ahead.AddComponent<Status>();
        var body = ahead.AddComponent<Rigidbody>();
        // This object is untagged and sits behind the AI at -10, but OverlapSphere still finds it
        // through its collider.
        var behind = Target(null, -10).AddComponent<Status>();
        var health = status.Health;
        var ai = Spawn("melee", AItype.Attacker);
        // 75 frames are 1.5 s, and one hit is expected by then; the 50 frames after add exactly
        // one more.
        Frames(ai, 75);
        Assert.Equal("Attack_2", ai.Model.animation.playing);
        Assert.Equal(health - ai.AttackDamage, status.Health);
        Assert.Equal(500, body.force.z, 3);
        Frames(ai, 50);
        Assert.Equal(health - 2 * ai.AttackDamage, status.Health);
        Assert.Equal(health, behind.Health);
    }

    [Fact]
    public void IdlesNearItsGoalWithNoTargetInRange() {
        var ai = Spawn("idle");
        ai.reconLangth = 10;
        Frames(ai, 5);
        Assert.False(ai.IsMoving);
        Assert.Equal("idle_2", ai.Model.animation.playing);
    }

    [Fact]
    public void IsDestroyedBelowTheWorld() {
        var ai = Spawn("fall");
        ai.transform.position = new Vector3(0, -301, 0);
        Frames(ai, 1);
        // This is false through the stub's bool conversion once Destroy has removed the object
        // from the scene.
        Assert.False(ai.gameObject);
    }
}

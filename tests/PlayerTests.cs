/*
 * Exercises the player and the components around it: kill and invincibility, dash charging,
 * speed-scale sharing, sleepiness growth and its particles, VFX triggers, pen copies and the side
 * reactions to damage. Most tests load "Level1" to get Player.Instance. The damage tests build a
 * lone Rigidbody target through the Hit helper and read its velocities after simulated frames.
 */
using System;
using LM;
using UnityEngine;
using Xunit;

public class PlayerTests : StandInTest
{
    [Fact]
    public void KillWorksOnceAndBroadcastsPlayerDead()
    {
        Load("Level1");
        int kills = 0, messages = 0;
        Action<object> count = data => messages++;
        // The listener is removed before the asserts, because Messenger is static and would
        // otherwise keep the counter past this test.
        Messenger.AddListener(GameMessageTypes.PlayerDead, count);
        Player.Instance.onKill.AddListener(() => kills++);
        Player.Instance.Kill();
        Player.Instance.Kill();
        Messenger.RemoveListener(GameMessageTypes.PlayerDead, count);
        // The second Kill does nothing: one onKill call and one PlayerDead message. The body also
        // stops being sticky.
        Assert.Equal((true, false, 1, 1), (Player.Instance.IsDead, Player.Instance.Body.IsSticky, kills, messages));
    }

    [Fact]
    public void InvincibleForTimeEndsAfterItsTimeAndRestartsOnASecondCall()
    {
        Load("Level1");
        Player.Instance.InvincibleForTime(1);
        Run(0.6f);
        // Restarting at 0.6 s means the 1.2 s mark is still invincible, which the first 1-second
        // timer alone would not give. By 1.7 s, 1.1 s after the restart, invincibility has ended.
        Player.Instance.InvincibleForTime(1);
        Run(0.6f);
        Assert.True(Player.Instance.IsInvincible);
        Run(0.5f);
        Assert.False(Player.Instance.IsInvincible);
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, -1)]
    public void HoldingDashChargesThePlayer(bool inverse, float sign)
    {
        StartPlay();
        // The inverse flag flips which way ChargeProgress moves. The sign multiplier turns both
        // cases into growth, so the same range check covers both.
        Player.Instance.DashAction.inverseChargeProgress = inverse;
        Input.SetAxis("Move Horizontal", -1);
        Press("Dash");
        Run(0.25f);
        float early = Player.Instance.ChargeProgress * sign;
        Run(0.25f);
        Assert.Equal((true, -1f), (Player.Instance.IsCharging, Player.Instance.ChargeDirection));
        // Progress after 0.25 s is at least 0.1, and at least 0.1 below progress after 0.5 s. The
        // charge direction follows the -1 horizontal axis.
        Assert.InRange(early, 0.1f, Player.Instance.ChargeProgress * sign - 0.1f);
        Input.SetButton("Dash", false);
        Run(0.1f);
        Assert.Equal((false, 0f), (Player.Instance.IsCharging, Player.Instance.ChargeProgress));
    }

    [Fact]
    public void SpeedScaleIsPushedToBodyAndWalker()
    {
        Load("Level1");
        // Assert.Same shows that one speedScale object is shared by reference, not copied into the
        // body and the walker.
        Assert.Same(Player.Instance.speedScale, Player.Instance.Body.animationSpeedScale);
        Assert.Same(Player.Instance.speedScale, Player.Instance.Walker.SpeedScale);
    }

    [Fact]
    public void SleepinessGrowsOnlyWhileItsScaleIsNotZero()
    {
        StartPlay();
        PlayerSleeper sleeper = Player.Instance.Sleeper;
        sleeper.sleepness.Value = 20;
        Run(2);
        // From 20, sleepiness reaches 30 over 2 s of play. 30 gives progress 0.3.
        Assert.Equal((30, 0.3f), (sleeper.sleepness.Value, sleeper.SleepinessProgress));
        sleeper.constantSleepnessScale = 0;
        // With the scale set to 0, two more seconds leave the value at 30.
        Run(2);
        Assert.Equal(30, sleeper.sleepness.Value);
    }

    [Fact]
    public void ParticlesBurstOnARiseAndFollowTheCurves()
    {
        Load("Level1");
        ParticleSystem system = Player.Instance.gameObject.AddComponent<ParticleByPlayerSleeper>().GetComponent<ParticleSystem>();
        IntBehaviour sleepness = Player.Instance.Sleeper.sleepness;
        // A drop of 1 emits nothing and a rise of 1 bursts 10 particles. Setting 100 and running
        // one frame sets the emission rate multiplier to 2 from the curve.
        sleepness.Value -= 1;
        Assert.Equal(0, system.particleCount);
        sleepness.Value += 1;
        Assert.Equal(10, system.particleCount);
        sleepness.Value = 100;
        Run(0.05f);
        Assert.Equal(2, system.emission.rateOverTimeMultiplier);
    }

    [Fact]
    public void TheEnergyDrinkTriggerRunsThePlayersVfxCommand()
    {
        Load("Level1");
        int runs = 0;
        var vfx = Player.Instance.gameObject.AddComponent<PlayerEnergyDrinkVFX>();
        vfx.vfxCommand = vfx.gameObject.AddComponent<CoroutineCommandBehavior>();
        vfx.vfxCommand.onExecute.AddListener(() => runs++);
        Make(out EnergyDrinkVFXTrigger trigger);
        // One frame lets the new components start before the trigger fires.
        Run(0.05f);
        trigger.ActiveVFXTrigger();
        Assert.Equal(1, runs);
    }

    [Fact]
    public void APenCopyAppearsAtThePivotUnderTheStabPoint()
    {
        // The pivot sits 2 up from a point at (1,0,0), so it is at (1,2,0) in the world.
        Make(out PenStabPoint point).transform.position = new Vector3(1, 0, 0);
        point.myPivot = new GameObject("Pivot");
        Transform pivot = point.myPivot.transform;
        pivot.SetParent(point.transform, false);
        pivot.localPosition = new Vector3(0, 2, 0);
        point.Active(new GameObject("Pen"));
        // Index 0 is the point's own Transform and 1 is the pivot, so 2 is the copy. It is
        // parented to the point itself and placed at the pivot's world position.
        Transform pen = point.GetComponentsInChildren<Transform>()[2];
        Assert.Equal(("Pen(Clone)", point.transform, new Vector3(1, 2, 0), true), (pen.name, pen.parent, pen.position, point.isActived));
    }

    static Rigidbody Hit<T>(float x, Action<T, Rigidbody> setUp) where T : PlanarDirDamageReactor
    {
        // The target moves along +z at 5 with drag 2. The hit comes from (0,0,-5) heading forward,
        // so the x offset decides the side. The reactor is configured before Life applies the
        // damage.
        GameObject target = Make(out Rigidbody body);
        body.position = new Vector3(x, 0, 0);
        body.velocity = new Vector3(0, 0, 5);
        body.drag = 2;
        setUp(target.AddComponent<T>(), body);
        target.AddComponent<Life>().ApplyDamage(new Life.ApplyDamageInfo { amount = 1, origin = new Vector3(0, 0, -5), direction = Vector3.forward });
        return body;
    }

    [Theory]
    [InlineData(0.2f, 1)]
    [InlineData(-0.2f, -1)]
    [InlineData(0, 0)]
    public void ASideHitPushesTheBodyToThatSideUntilItSlows(float x, int side)
    {
        Rigidbody body = Hit<PlanarDirDamageSideForce>(x, (force, target) =>
        {
            force.targetRigidbody = target;
            force.forceFadeOutBy = PlanarDirDamageSideForce.ForceFadeOutByValueTypes.Velocity;
        });
        Run(0.3f);
        // Rounding to 3 decimals makes float noise from a centred hit count as sign 0.
        Assert.Equal(side, Math.Sign(Math.Round(body.velocity.x, 3)));
        // Five seconds of drag and velocity-based fade leave the speed under 0.1.
        Run(5);
        Assert.True(body.velocity.magnitude < 0.1f);
    }

    [Theory]
    [InlineData(0.5f, 30)]
    [InlineData(-0.5f, -30)]
    [InlineData(0, 0)]
    public void ASideHitSpinsTheBodyAboutThePlaneUp(float x, float spin)
    {
        Rigidbody body = Hit<PlanarDirDamageTorque>(x, (torque, target) => torque.targetRigidbody = target);
        Run(0.05f);
        // An offset of ±0.5 gives a spin of about ±30 around y, within 0.5.
        Assert.Equal(spin, body.angularVelocity.y, 0.5f);
    }
}

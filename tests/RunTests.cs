/*
 * Drives whole runs through the Play helpers and checks the HUD line, the console's sound lines,
 * object positions and the saved-settings text. Each test starts with Launch, which points
 * PLAYERPREFS at a fresh temp file and rebuilds the scene, so no saved choice carries over between
 * tests. Parallel runs are turned off for the assembly because Input, PlayerPrefs, Screen and the
 * scene are all static. Most tests call StartRun to get past the camera's descent and the in-game
 * guide before they tap, collide or press Escape.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>A run: start, shots, pots, stages, its end, and the keys and rules it rests on.</summary>
public class RunTests
{
    /// <summary>
    /// Each shot is a tap at the centre of the default 1080 by 1920 screen followed by 15 frames,
    /// past the reload window seen in the firing test, so every tap fires while ammunition lasts.
    /// </summary>
    private static string Shots(int count) => string.Concat(Enumerable.Range(0, count).Select(_ => Run(Centre, "wait 15")));
    /// <summary>
    /// Each press builds the next stage: the first from the title builds Stage0(Clone), and 49
    /// presses from a run on Stage0 reach Stage49(Clone).
    /// </summary>
    private static string Escapes(int count) => string.Concat(Enumerable.Range(0, count).Select(_ => Run("key Escape")));
    /// <summary>
    /// Pot0 counts as locked while its body is kinematic.
    /// </summary>
    private static bool Locked => Get<Rigidbody>(Pot0).isKinematic;

    [Fact]
    public void StartBringsTheCameraDownTheHudInAndBuildsStage1()
    {
        Launch();
        string output = Run("click Button1", "wait 160");
        // After 160 frames the start button has slid from its title height of -800 down to -975,
        // and the camera has come down from its title height of 26.8.
        Assert.Equal(-975, At("Root/Canvas/Button1").y);
        Assert.False(Find("Root/Canvas/Button0").activeSelf);
        Assert.Equal(3.3f, At("Root/Main Camera").y);
        Assert.Equal(400, At("Root/Canvas/Button15").x);
        Assert.Equal(-420, At("Root/Canvas/Bullet").x);
        Assert.Contains("sound Audio/Start (Main Camera)", output);
        Assert.Equal("stage 1 ammo 20 pots 2 score 0", Hud(output));
        // A fresh launch has no saved Guide key, so the in-game guide panel Button19 is still up
        // after the descent.
        Assert.True(Find("Root/Canvas/Button19").activeSelf);
    }

    [Fact]
    public void ATapOnThePlayAreaFiresAPooledProjectileThenReloads()
    {
        Launch();
        StartRun();
        string output = Run(Centre);
        Assert.Equal("stage 1 ammo 19 pots 2 score 0", Hud(output));
        Assert.Contains("sound Audio/Shoot0 (Player)", output);
        // Bullet5 is what a launch with no saved projectile fires, parented under DataManager.
        Rigidbody body = Get<Rigidbody>(Shot);
        Assert.False(body.isKinematic);
        Assert.True(body.useGravity);
        // Aimed at the tapped point on the play area, 1.25 above it.
        Assert.Equal((0f, 615f, 2685f), (body.force.x, (float)System.Math.Round(body.force.y), (float)System.Math.Round(body.force.z)));
        // Firing unlocks the pots, so a hit can knock them down.
        Assert.False(Locked);
        // The tap right after the shot and the one 13 frames later both land inside the reload
        // window, so ammunition stays at 19; the next tap fires and leaves 18.
        Assert.Equal("stage 1 ammo 19 pots 2 score 0", Hud(Run(Centre, "wait 13", Centre)));
        Assert.Equal("stage 1 ammo 18 pots 2 score 0", Hud(Run(Centre)));
    }

    [Fact]
    public void ATapOnAGraphicOrOutsideThePlayAreaFiresNothing()
    {
        Launch();
        // The guide is left open, so the centre tap hits Button19's graphic; the click then closes
        // it, and the corner taps, at -540,-960 and 540,960 from the canvas origin, fall outside
        // the play area.
        Run("click Button1", "wait 160");
        // The in-game guide panel covers the centre.
        Assert.DoesNotContain("Shoot", Run(Centre, "click Button19", "tap 0 0", "tap 1080 1920"));
        Assert.Null(Find(Shot));
    }

    [Fact]
    public void AProjectileSoundsOnAtMostTwoPotsAndStopsSpinningUnlessOnTheLauncher()
    {
        Launch();
        StartRun();
        // A hit on the launcher Catapult0 leaves the projectile spinning, as the changed rotation
        // one frame later shows.
        Run(Centre, $"collide {Shot} Root/Catapult0");
        Quaternion spin = Find(Shot).transform.rotation;
        Run("wait 1");
        Assert.NotEqual(spin, Find(Shot).transform.rotation);
        // Pot0 is hit twice, but only the first two pots give a sound line; the Glass1 pot plays
        // the Glass0 clip.
        string output = Run($"collide {Shot} {Pot0}", $"collide {Shot} {Pot1}", $"collide {Shot} {Pot0}");
        Assert.Contains("sound Audio/Bullet/Ceramics0 (Ceramics0)", output);
        Assert.Contains("sound Audio/Bullet/Glass0 (Glass1)", output);
        Assert.Equal(2, output.Split("sound").Length - 1);
        spin = Find(Shot).transform.rotation;
        // After pot hits the spin has stopped: the rotation is unchanged two frames on.
        Run("wait 2");
        Assert.Equal(spin, Find(Shot).transform.rotation);
    }

    [Fact]
    public void APotOnTheFloorShattersOrFadesScoresAndSounds()
    {
        Launch();
        StartRun();
        // The pot count drops at once but the score does not; the ceramic pot leaves Holder0 for
        // the stage itself, swapping model 00 for the shattered 01, whose pieces are no longer
        // kinematic.
        string output = Run($"collide {Pot0} Root/PlaneMain");
        Assert.Contains("sound Audio/Plane/Ceramics0 (Ceramics0)", output);
        Assert.Equal("stage 1 ammo 20 pots 1 score 0", Hud(output));
        Assert.False(Find("GM/Stage0(Clone)/Ceramics0/00").activeSelf);
        Assert.True(Find("GM/Stage0(Clone)/Ceramics0/01").activeSelf);
        Assert.False(Get<Rigidbody>("GM/Stage0(Clone)/Ceramics0/01/Piece0").isKinematic);
        output = Run("wait 30", $"collide {Pot1} Root/PlaneMain", "wait 10");
        // Forty frames on, the shards have faded to nearly transparent, and ten frames after its
        // own fall so has the glass pot.
        Assert.True(Get<MeshRenderer>("GM/Stage0(Clone)/Ceramics0/01/Piece2").material.color.a < .01f);
        Assert.True(Get<MeshRenderer>("GM/Stage0(Clone)/Glass1").material.color.a < .01f);
        Assert.Contains("sound Audio/Plane/Glass0 (Glass1)", output);
        Assert.Equal("stage 1 ammo 20 pots 0 score 10", Hud(output));
    }

    [Fact]
    public void AStageClearsOnlyWhenEveryPotIsDownThenTheNextComesWithTheBonusPaid()
    {
        Launch();
        StartRun();
        // One shot is fired so that part of the bonus is spent before the stage clears.
        Run(Centre);
        string output = Run($"collide {Pot0} Root/PlaneMain", "wait 40");
        Assert.DoesNotContain("Audio/Clear", output);
        output = Run($"collide {Pot1} Root/PlaneMain", "wait 20");
        Assert.Contains("sound Audio/Clear (Clear)", output);
        Assert.Equal(1, Find("Root/Canvas/Clear").transform.localScale.x, 3);
        Assert.NotNull(Find("GM/Stage0(Clone)"));
        // The cleared stage stays under the banner until this wait swaps it for Stage1(Clone),
        // with ammunition carried over at 19.
        output = Run("wait 200");
        Assert.Null(Find("GM/Stage0(Clone)"));
        Assert.NotNull(Find("GM/Stage1(Clone)"));
        // 20 for the pots and 80 of the bonus left after one shot.
        Assert.Equal("stage 2 ammo 19 pots 2 score 100", Hud(output));
    }

    [Fact]
    public void TheBonusStepsDownTo0AndNothingIsPaid()
    {
        Launch();
        StartRun();
        Shots(6);
        string output = Run($"collide {Pot0} Root/PlaneMain", $"collide {Pot1} Root/PlaneMain", "wait 230");
        // Six shots leave 14 and use up the whole bonus, so clearing pays only the 20 for the two
        // pots.
        Assert.Equal("stage 2 ammo 14 pots 2 score 20", Hud(output));
    }

    [Fact]
    public void EveryFifthStageAddsAmmunitionGrowingBy2()
    {
        Launch();
        // Escape from the title, with no run started, builds stage 1 with a top-up of 10, the
        // number shown on BulletAdd.
        Assert.Equal("stage 1 ammo 10 pots 2 score 0", Hud(Run("key Escape", "wait 50")));
        Assert.Equal("10", Get<Text>("Root/Canvas/BulletAdd/Count").text);
        Escapes(4);
        // Four presses and this one reach stage 6, the next fifth stage; its top-up of 12 brings
        // the carried 10 to 22.
        Assert.Equal("stage 6 ammo 22 pots 2 score 500", Hud(Run("key Escape", "wait 50")));
        Assert.Equal("12", Get<Text>("Root/Canvas/BulletAdd/Count").text);
    }

    [Fact]
    public void PotsMoveAlongTheirPathsAndAOneWayPathSnapsBackWhileOthersTurnRound()
    {
        Launch();
        Escapes(49);
        // Fifty presses from the title reach Stage49(Clone); 179 frames later Holder0 is at the
        // end of its leg at x 12 and Holder2 at y -2.
        Run("key Escape", "wait 179");
        const string stage = "GM/Stage49(Clone)/";
        Assert.Equal(12, Find(stage + "Holder0").transform.localPosition.x, 2);
        Assert.Equal(-2, Find(stage + "Holder2").transform.localPosition.y, 2);
        Run("wait 1");
        // One frame later Holder0, on a one-way path, has snapped back to 0.
        Assert.Equal(0, Find(stage + "Holder0").transform.localPosition.x, 2);
        // A second's pause, then half of the next leg.
        Run("wait 149");
        Assert.Equal(6, Find(stage + "Holder0").transform.localPosition.x, 2);
        // Holder2 has turned round and is halfway back, at -1.
        Assert.Equal(-1, Find(stage + "Holder2").transform.localPosition.y, 2);
    }

    [Fact]
    public void PotsLockAgainAfter300FramesWithoutAShot()
    {
        Launch();
        StartRun();
        Assert.True(Locked);
        Run(Centre, "wait 300");
        Assert.False(Locked);
        Run("wait 20");
        // After a shot the pots stay free through 300 frames and lock again within the next 20.
        Assert.True(Locked);
    }

    [Fact]
    public void OutOfAmmunitionFailsThenGoesBackToTheTitle()
    {
        Launch();
        StartRun();
        // Twenty shots use up the starting 20 with both pots still standing, which fails the run.
        string output = Shots(20);
        Assert.Contains("sound Audio/Fail (Fail)", output);
        Assert.Equal("stage 1 ammo 0 pots 2 score 0", Hud(output));
        Assert.DoesNotContain("Shoot", Run(Centre, "wait 20"));
        Assert.Equal(1, Find("Root/Canvas/Fail").transform.localScale.x, 3);
        // After 110 more frames the stage is gone and the title is back, with the start button at
        // -800.
        Run("wait 110");
        Assert.Null(Find("GM/Stage0(Clone)"));
        Assert.True(Find("Root/Canvas/Button0").activeSelf);
        Assert.Equal(-800, At("Root/Canvas/Button1").y);
    }

    [Fact]
    public void GiveUpGoesBackToTheTitleWithTheRunReset()
    {
        Launch();
        StartRun();
        // Button15 gives up the run after one shot, so both ammunition and bonus have changed
        // before the reset.
        Run(Centre, "wait 15", "click Button15", "wait 10");
        Assert.Null(Find("GM/Stage0(Clone)"));
        Assert.True(Find("Root/Canvas/Button0").activeSelf);
        Assert.Equal("stage 1 ammo 20 pots 2 score 0", Hud(Run("click Button1", "wait 160")));
        // Nothing of the bonus left after a shot is paid when a stage is next built.
        Run("click Button19", Centre, "wait 15", "click Button15", "wait 10");
        // Escape then gives the same stage 1 with 10 ammunition and score 0 as from a fresh title.
        Assert.Equal("stage 1 ammo 10 pots 2 score 0", Hud(Run("key Escape", "wait 50")));
    }

    [Fact]
    public void PastTheLastStageTheRunEndsAtTheTitle()
    {
        Launch();
        StartRun();
        Escapes(49);
        Assert.NotNull(Find("GM/Stage49(Clone)"));
        // Stage49 is the last, so one more press returns to the title within 10 frames.
        Run("key Escape", "wait 10");
        Assert.Null(Find("GM/Stage49(Clone)"));
        Assert.True(Find("Root/Canvas/Button0").activeSelf);
        Assert.Equal(-800, At("Root/Canvas/Button1").y);
    }

    [Fact]
    public void EscapeSavesDefaultsForTheNextLaunchBuildsTheNextStageAndShowsTheFps()
    {
        Launch(saved: "_skinType 2\n_bulletType 3\n_soundSwitch 0\nGuide 1\n");
        Run("key Escape");
        // The carriage returns are stripped so the comparison holds whatever line ending
        // File.WriteAllLines uses.
        Assert.Equal("_skinType 0\n_bulletType 5\n_soundSwitch 1\nGuide 0\n", Saved.Replace("\r", ""));
        Assert.NotNull(Find("GM/Stage0(Clone)"));
        Assert.Equal(Color.white, Get<Text>("Root/Canvas/FPSCount").color);
        Assert.Equal("BG2", Get<SpriteRenderer>("Root/BG").sprite.name);
        Relaunch();
        // The scene keeps the saved BG2 skin until the next launch reads the new defaults and
        // shows BG0.
        Assert.Equal("BG0", Get<SpriteRenderer>("Root/BG").sprite.name);
    }

    [Fact]
    public void ALaserReturnsTheProjectileToThePoolWhichHandsItOutAgain()
    {
        Launch();
        StartRun();
        Run(Centre);
        GameObject projectile = Find(Shot);
        Run($"trigger {Shot} Root/Lazer");
        // The laser trigger parks the projectile at 0,-2,-25 and makes it kinematic again.
        Assert.Equal(new Vector3(0, -2, -25), At(Shot));
        Assert.True(Get<Rigidbody>(Shot).isKinematic);
        Run("wait 15", Centre);
        Assert.Same(projectile, Find(Shot));
        // The next shot reuses that same object rather than cloning another, and starts from the
        // launch point 0, 2.5, -14.
        Assert.Equal(1, Find("DataManager").transform.childCount);
        Assert.Equal(new Vector3(0, 2.5f, -14), At(Shot));
    }
}

/*
 * Checks the title screen from a fresh launch: how saved choices are read back, how the camera and
 * edge UI fit the screen's shape, and what each title button does. It looks at object positions,
 * Image and renderer colours, sprite names and the saved-settings text. Each test launches with
 * its own temp settings file, and clicks go through Program.Run as typed commands whose console
 * output, sound lines included, Play captures. A pressed button acts only after its press
 * animation, so most clicks are followed by a wait before anything is checked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The launch and the title screen's buttons.</summary>
public class TitleTests
{
    [Fact]
    public void LaunchSlidesTheTitleInFadesTheMusicInAndRestoresSavedChoices()
    {
        // Skin 2, projectile 3, sound off and guide seen are all restored; the title music starts
        // from Root and has faded in to full volume after 20 frames.
        string output = Launch(saved: "_skinType 2\n_bulletType 3\n_soundSwitch 0\nGuide 1\n");
        Run("wait 20");
        Assert.Contains("sound Audio/Title (Root)", output);
        Assert.Equal(1, Get<AudioSource>("Root").volume);
        Assert.Equal(-800, At("Root/Canvas/Button1").y);
        Assert.Equal(440, At("Root/Canvas/Button2").x);
        Assert.Equal("BG2", Get<SpriteRenderer>("Root/BG").sprite.name);
        // Projectile buttons start at Button7 for type 0, as Button9 is type 2, so type 3 lights
        // Button10 and leaves Button7 gray.
        Assert.Equal(Color.white, Get<Image>("Root/Canvas/Button10").color);
        Assert.Equal(Color.gray, Get<Image>("Root/Canvas/Button7").color);
        // With sound off the Sound overlay on Button2 is white and the listener is muted.
        Assert.Equal(Color.white, Get<Image>("Root/Canvas/Button2/Sound").color);
        Assert.Equal(0, AudioListener.volume);
        // Guide 1 keeps the title guide button Button17 hidden.
        Assert.False(Find("Root/Canvas/Button17").activeSelf);
        Assert.Equal(26.8f, At("Root/Main Camera").y);
    }

    [Fact]
    public void SavedValuesAboveTheirRangeFallBack()
    {
        // Skin 3, projectile 7 and sound switch 2 each fall back: BG0, Button7 highlighted, the
        // Sound overlay clear and full volume.
        Launch(saved: "_skinType 3\n_bulletType 7\n_soundSwitch 2\n");
        Assert.Equal("BG0", Get<SpriteRenderer>("Root/BG").sprite.name);
        Assert.Equal(Color.white, Get<Image>("Root/Canvas/Button7").color);
        Assert.Equal(Color.clear, Get<Image>("Root/Canvas/Button2/Sound").color);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void CameraAndEdgeUIFitTallAndWideScreens()
    {
        // At 1080 by 2400, taller than the default, the view widens to 72, the camera drops to
        // 23.8, the start button moves down to -1009 and the launcher sits at 2.73.
        Launch(1080, 2400);
        Run("wait 10");
        Assert.Equal(72, Get<Camera>("Root/Main Camera").fieldOfView);
        Assert.Equal(23.8f, At("Root/Main Camera").y);
        Assert.Equal(-1009, At("Root/Canvas/Button1").y);
        Assert.Equal(2.73f, At("Root/Catapult0").y);
        // A second Launch resets the engine; at 1536 by 2048, wider than the default, the view
        // narrows to 48, the camera rises to 29.3 and the start button to -560.
        Launch(1536, 2048);
        Run("wait 10");
        Assert.Equal(48, Get<Camera>("Root/Main Camera").fieldOfView);
        Assert.Equal(29.3f, At("Root/Main Camera").y);
        Assert.Equal(-560, At("Root/Canvas/Button1").y);
        Assert.Equal(2.94f, At("Root/Catapult0").y);
    }

    [Fact]
    public void AScreenWithA2240PixelSideKeepsTheDefaultLayoutAndStartsARun()
    {
        // Though taller than the default, 1080 by 2240 keeps the 60-degree view and the 3.3 run
        // height.
        Launch(1080, 2240);
        string output = StartRun();
        Assert.Equal(60, Get<Camera>("Root/Main Camera").fieldOfView);
        Assert.Equal(3.3f, At("Root/Main Camera").y);
        Assert.Equal("stage 1 ammo 20 pots 2 score 0", Hud(output));
    }

    [Fact]
    public void GuidePanelsOpenCloseAndAreSavedAsSeen()
    {
        Launch();
        // Button17 opens the title guide panel Button18 and hides itself; clicking the panel
        // closes it.
        Run("click Button17");
        Assert.True(Find("Root/Canvas/Button18").activeSelf);
        Assert.False(Find("Root/Canvas/Button17").activeSelf);
        Run("click Button18");
        Assert.False(Find("Root/Canvas/Button18").activeSelf);
        Run("click Button1", "wait 160");
        Assert.True(Find("Root/Canvas/Button19").activeSelf);
        // Closing the in-game guide saves Guide 1, so after a relaunch neither guide appears.
        Run("click Button19");
        Assert.False(Find("Root/Canvas/Button19").activeSelf);
        Assert.Contains("Guide 1", Saved);
        Relaunch();
        Run("click Button1", "wait 160");
        Assert.False(Find("Root/Canvas/Button17").activeSelf);
        Assert.False(Find("Root/Canvas/Button19").activeSelf);
    }

    [Fact]
    public void SoundSwitchMutesAndUnmutesAndIsSaved()
    {
        Launch();
        Run("click Button2", "wait 10");
        Assert.Equal(Color.white, Get<Image>("Root/Canvas/Button2/Sound").color);
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("_soundSwitch 0", Saved);
        // The test expects the unmuting click to print no sound line at all.
        Assert.DoesNotContain("sound", Run("click Button2", "wait 10"));
        Assert.Equal(Color.clear, Get<Image>("Root/Canvas/Button2/Sound").color);
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("_soundSwitch 1", Saved);
    }

    [Fact]
    public void SkinSelectorFansOutAndRestylesTheScene()
    {
        Launch();
        // Button6 fans out the skin options; after 15 frames Button5 has risen from -600 to -180.
        Run("click Button6", "wait 15");
        Assert.Equal(-180, At("Root/Canvas/Button5").y);
        // Picking Button5 applies skin 2 to the backdrop, floor, lights, reflection, tables and
        // launcher sprites, and saves it.
        Run("click Button5", "wait 15");
        Assert.Equal("BG2", Get<SpriteRenderer>("Root/BG").sprite.name);
        Assert.Equal("Plane2", Get<SpriteRenderer>("Root/PlaneMain").sprite.name);
        Assert.Equal(new Color(246 / 255f, 251 / 255f, 207 / 255f), Get<Light>("Root/Light0").color);
        Assert.Equal(new Color(4 / 255f, 137 / 255f, 149 / 255f), Get<Light>("Root/Light1").color);
        Assert.True(Find("Root/Reflection2").activeSelf);
        Assert.False(Find("Root/Reflection0").activeSelf);
        Color table = new(0, 138 / 255f, 116 / 255f);
        Assert.Equal(table, Get<MeshRenderer>("Root/Table0").material.color);
        Assert.Equal(table, Get<MeshRenderer>("Root/Table2").material.color);
        // Table1 takes the skin's material, named Materials2, while Table0 and Table2 are only
        // recoloured.
        Assert.Equal("Materials2", Get<MeshRenderer>("Root/Table1").material.name);
        Assert.Equal("Catapult12", Get<SpriteRenderer>("Root/Catapult0/Catapult1").sprite.name);
        Assert.Equal("Magazine2", Get<SpriteRenderer>("Root/Catapult0/Magazine").sprite.name);
        Assert.Contains("_skinType 2", Saved);
        Run("click Button6", "wait 15");
        Assert.Equal(-600, At("Root/Canvas/Button5").y);
        Run("key Escape", "wait 1");
        // A stage built after the change already carries the skin's table colour on its Cube.
        Assert.Equal(table, Get<MeshRenderer>("GM/Stage0(Clone)/Cube").material.color);
    }

    [Fact]
    public void ProjectileSelectorPicksTheProjectileTheNextRunFires()
    {
        Launch();
        Run("click Button14", "wait 15");
        Assert.Equal(380, At("Root/Canvas/Button13").y);
        // Button9 picks projectile 2: it is highlighted, Button14 shows its sprite as the current
        // choice, and the next run fires a Bullet2 clone.
        Run("click Button9", "wait 15");
        Assert.Equal(Color.white, Get<Image>("Root/Canvas/Button9").color);
        Assert.Equal("Button9", Get<Image>("Root/Canvas/Button14").sprite.name);
        Assert.Contains("_bulletType 2", Saved);
        StartRun();
        Run(Centre);
        Assert.NotNull(Find("DataManager/Bullet2(Clone)"));
    }

    [Fact]
    public void BackdropClosesWhicheverSelectorIsOpen()
    {
        Launch();
        // Button0 is the backdrop behind the fans; clicking it folds back whichever fan is open.
        Run("click Button6", "wait 15", "click Button0", "wait 15");
        Assert.Equal(-600, At("Root/Canvas/Button5").y);
        Run("click Button14", "wait 15", "click Button0", "wait 15");
        Assert.Equal(-600, At("Root/Canvas/Button13").y);
        // A tap on the backdrop while the fan is still opening closes it.
        Run("click Button6", "wait 10", "click Button0", "wait 10");
        // A click on the backdrop while the fan is still opening folds it back too.
        Assert.Equal(-600, At("Root/Canvas/Button5").y);
    }

    [Fact]
    public void APressedButtonShrinksGrowsBackWithTheClickSoundThenActs()
    {
        Launch();
        string output = Run("click Button2", "wait 3");
        // Three frames into a press the button has shrunk to 0.875 scale, with no click sound yet
        // and the switch not yet flipped.
        Assert.Equal(.875f, Find("Root/Canvas/Button2").transform.localScale.x, 3);
        Assert.DoesNotContain("Audio/Click", output);
        Assert.Equal(Color.clear, Get<Image>("Root/Canvas/Button2/Sound").color);
        output = Run("wait 6");
        // Six frames later it is back to full size, the click sound has played from the Canvas,
        // and only then is sound muted.
        Assert.Equal(1, Find("Root/Canvas/Button2").transform.localScale.x, 3);
        Assert.Contains("sound Audio/Click (Canvas)", output);
        Assert.Equal(Color.white, Get<Image>("Root/Canvas/Button2/Sound").color);
    }

    [Fact]
    public void Button16LogsNotReadyYet()
    {
        Launch();
        // Debug.LogWarning writes to the console here, so the message turns up in the captured
        // output.
        Assert.Contains("Not ready yet", Run("click Button16", "wait 10"));
    }
}

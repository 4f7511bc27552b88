/*
 * Each test starts a fresh scene with StartGame and then checks one behaviour: sound routing and
 * music ducking, wand damage and its fill bar, the life-drain aura, first-level hints, the power
 * panels, the orb glow, and a batch of one-shot settings. Time is advanced with Host.Step or
 * Host.Run before component state is read. So every assertion depends on frames having run after
 * the call under test, not only on the call returning.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallBehaviourTests : GameTest
{
    [Fact]
    public void ASoundGoesToTheFirstIdleSourceAndDipsTheMusic()
    {
        GameScene scene = StartGame();
        Host.Run(1.1f);
        PlayAudio audio = GameManager.playAudioScript;

        // Two sounds played back to back are expected on the first and second children of fx, so
        // each call must pick a source that is not already playing.
        audio.playAudioInstance(5);
        audio.playAudioInstance(6);
        Host.Step();

        Assert.Equal("clip5", scene.fx.transform.GetChild(0).GetComponent<AudioSource>().lastClip.name);
        Assert.Equal("clip6", scene.fx.transform.GetChild(1).GetComponent<AudioSource>().lastClip.name);
        // The music is expected to drop to 0.3 while effects play and to return to 0.5 after a
        // further 0.6 seconds.
        Assert.Equal(0.3f, scene.bgm.GetComponent<AudioSource>().volume, 3);
        Host.Run(0.6f);
        Assert.Equal(0.5f, scene.bgm.GetComponent<AudioSource>().volume, 3);
    }

    [Fact]
    public void TheWandTakesDamageWhileItHasHealthAndShowsIt()
    {
        GameScene scene = StartGame();
        BatScript wand = BatScript.staticbatscript;

        // Expected values trace as 100 minus 30, giving a fill of 0.7; minus 80 more gives -10;
        // the final 10 is expected to be ignored because health is no longer positive.
        wand.UpdateWandHealth(30);
        wand.UpdateWandHealthFillInGame();
        Assert.Equal(0.7f, scene.wandHealthFill.GetComponent<Image>().fillAmount, 4);
        wand.UpdateWandHealth(80);
        wand.UpdateWandHealth(10);
        Assert.Equal(-10, GameManager.savPlayerStatistics["wandcurrenthealth"]);

        // The hit flag is expected to be set at once and cleared again within 0.15 seconds.
        wand.PlayBatOverlayAnim();
        Assert.True(scene.batOverlay.GetComponent<Animator>().GetBool("hit"));
        Host.Run(0.15f);
        Assert.False(scene.batOverlay.GetComponent<Animator>().GetBool("hit"));
    }

    [Fact]
    public void LifeDrainSlowsTheOrbThenGoes()
    {
        GameScene scene = StartGame();
        Play.WaitForGoal();
        Play.Launch(scene);

        GameObject aura = Object.Instantiate(scene.lifeDrainAura);

        // Velocity and ballSpeed are checked separately: the orb still moves at 2.5 upward while
        // ballSpeed is expected at 2.
        Assert.Equal(new Vector2(0f, 2.5f), scene.orb.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(2f, SceneVarsForPrefabs.ballSpeed);
        Host.Run(1.5f);
        // Unity's overloaded == reports a destroyed object as null, so this checks that the aura
        // removed itself within 1.5 seconds.
        Assert.True(aura == null);
    }

    [Fact]
    public void TheHintsShowAtLevel1()
    {
        GameScene scene = StartGame();

        Assert.True(scene.handTapHome.activeSelf);
        Assert.True(scene.handTapGameRoom.activeSelf);
    }

    [Fact]
    public void PowerPanelsHideTheOtherAndShowTheirOwn()
    {
        GameScene scene = StartGame();

        scene.firePowers.SetActive(true);
        Assert.True(scene.fireBar.activeSelf);
        // Enabling the black panel is expected to switch the fire panel off as well as show its
        // own bar.
        scene.blackPowers.SetActive(true);

        Assert.False(scene.firePowers.activeSelf);
        Assert.True(scene.blackBar.activeSelf);
    }

    [Fact]
    public void TheGlowKeepsItsRotationAsTheOrbTurns()
    {
        GameScene scene = StartGame();
        Transform glow = scene.orb.transform.GetChild(0);

        scene.orb.transform.rotation = Quaternion.AngleAxis(60f, Vector3.forward);
        Host.Step();

        // A turn about the z axis leaves z alone but mixes x and y, so both staying at 1 means the
        // glow did not follow the orb's 60 degree turn.
        Assert.Equal(1f, (glow.rotation * Vector3.one).y, 4);
        Assert.Equal(1f, (glow.rotation * Vector3.one).x, 4);
    }

    [Fact]
    public void FogLightningQualityAndTheMapButtonDoTheirOneThing()
    {
        GameScene scene = StartGame();

        scene.fog.GetComponent<Fog>().SetInactive();
        GameObject lightning = Object.Instantiate(scene.lightning);
        Host.Run(0.3f);
        // Unrelated effects are checked together here: fog switches off, lightning is destroyed
        // within 0.3 seconds, start-up fixes the frame rate and quality settings, and the map
        // button swaps the overlay for the level map canvas.
        GameOver.gameOverScript.GoToLevelMap();

        Assert.False(scene.fog.activeSelf);
        Assert.True(lightning == null);
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(2, QualitySettings.shadowCascades);
        Assert.Equal(70f, QualitySettings.shadowDistance);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.False(scene.overlay.activeSelf);
        Assert.True(scene.levelMapCanvas.activeSelf);
    }
}

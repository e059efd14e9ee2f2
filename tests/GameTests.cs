/*
 * Checks the game's behaviour end to end by typing commands into a Level and reading back the stub
 * engine's state: positions, velocities, forms, panels, scenes and mixer values. xUnit makes a new
 * class instance for each test, so the field initializer rebuilds the level and resets the static
 * engine every time. All timings are whole multiples of the 0.125 s frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: the tests run one at a time, each on a level built anew.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly Level level = Level.Build();

    Escaravelho Beetle => level.player.GetComponent<Escaravelho>();
    Vector2 Velocity => level.player.GetComponent<Rigidbody2D>().velocity;
    EvoControler Evo => level.evo.GetComponent<EvoControler>();

    [Fact]
    public void WalksAtItsFormsSpeedAndTurnsOncePerChange()
    {
        Assert.False(level.player.GetComponent<AudioSource>().isPlaying);
        level.Command("right 1");
        // "right 1" runs 8 frames, so x reaching 5 means the first form walks 5 units a second.
        Assert.Equal(5, level.player.transform.position.x);
        Assert.True(level.player.GetComponent<AudioSource>().isPlaying);
        level.Command("left 0.5");
        Assert.Equal(2.5f, level.player.transform.position.x);
        Assert.False(Beetle.facingRight);
        // After turning left, the test expects facingRight to be false while the scale is still 1.
        Assert.Equal(1, level.player.transform.localScale.x);
        level.Command("wait 4");
        level.Command("right 1");
        // After 4 s, one second right moves x from 2.5 to 4.5, so this form walks 2 units a
        // second, and the scale has flipped to -1.
        Assert.Equal(4.5f, level.player.transform.position.x);
        Assert.Equal(-1, level.player.transform.localScale.x);
    }

    [Fact]
    public void FormsCycleOnTheTimerAndTheClockDropsBackToOne()
    {
        level.Command("wait 4");
        // The test expects the clock to read 1 at 4 s and 2 at 5 s. It expects form 2 with the
        // clock at 1 by 9 s, form 3 by 14 s, and form 1 with the clock at 1 again by 19 s.
        Assert.Equal((1, 1f), (Evo.evolution, Evo.clock));
        level.Command("wait 1");
        Assert.Equal((1, 2f), (Evo.evolution, Evo.clock));
        level.Command("wait 4");
        Assert.Equal((2, 1f), (Evo.evolution, Evo.clock));
        level.Command("wait 5");
        Assert.Equal(3, Evo.evolution);
        level.Command("wait 5");
        Assert.Equal((1, 1f), (Evo.evolution, Evo.clock));
    }

    [Fact]
    public void JumpNeedsATriggerContactAndFormZeroOnlyWalks()
    {
        level.Command("touch Ground");
        level.Command("jump");
        level.Command("dash");
        // In the starting form, a grounded jump and a dash leave the velocity at zero.
        Assert.Equal(new Vector2(0, 0), Velocity);
        level.Command("wait 4");
        level.Command("jump");
        level.Command("jump");
        // Jump speed 300 times the stub's 0.02/mass gives 6. The second jump adds nothing because
        // there has been no new ground contact.
        Assert.Equal(6, Velocity.y);
        level.Command("touch Ground");
        level.Command("jump");
        // A fresh ground touch allows one more jump, which adds another 6.
        Assert.Equal(12, Velocity.y);
        Assert.Equal(1, level.player.GetComponent<Animator>().GetInteger("evo"));
    }

    [Fact]
    public void DashGoesTheFacingsWayOnceASecondInFormTwo()
    {
        level.Command("wait 9");
        level.Command("touch Ground");
        level.Command("jump");
        level.Command("dash");
        level.Command("dash");
        // Dash speed 500 times 0.02 gives 10. The repeated dash within the same second adds
        // nothing.
        Assert.Equal(new Vector2(10, 6), Velocity);
        level.Command("left 1");
        level.Command("dash");
        // After a second of walking left, the next dash leaves x at 0.
        Assert.Equal(0, Velocity.x);
    }

    [Fact]
    public void FlightRisesOnEveryPressInFormThree()
    {
        level.Command("wait 14");
        level.Command("dash");
        level.Command("jump");
        level.Command("jump");
        // Dash does nothing in form 3. Each jump adds flight speed 200 times 0.02, which is 4, for
        // a total of 8.
        Assert.Equal(new Vector2(0, 8), Velocity);
        Assert.Equal(1, level.player.GetComponent<Animator>().GetFloat("speed"));
    }

    [Theory]
    [InlineData("hit Foe", true)]
    [InlineData("touch Respawn", true)]
    [InlineData("hit Finish", false)]
    public void FoeAndRespawnKillAndFinishWins(string contact, bool dies)
    {
        level.Command("hit Ground");
        // A ground collision must not destroy the beetle.
        Assert.True(level.player != null);
        level.Command(contact);
        // Every outcome destroys the player and shows the end screen. Foe and Respawn show the RIP
        // panel, and Finish shows WIN.
        Assert.True(level.player == null && level.endScreen.activeSelf);
        Assert.Equal((dies, !dies), (level.rip.activeSelf, level.win.activeSelf));
    }

    [Fact]
    public void CameraFollowsXOnlyAndStaysOnceTheBeetleIsGone()
    {
        level.Command("right 1");
        Assert.Equal(new Vector3(5, 1, -10), level.camera.transform.position);
        level.Command("hit Foe");
        level.Command("wait 1");
        // With the beetle destroyed, a further second leaves the camera where it was.
        Assert.Equal(new Vector3(5, 1, -10), level.camera.transform.position);
    }

    [Fact]
    public void ClockShowsEvoControlersClock()
    {
        level.Command("wait 4");
        // At 4 s the label drawn is "1", the same value EvoControler's clock has at 4 s.
        Assert.Equal("1", GUI.lastLabel);
    }

    [Fact]
    public void IceFallsForThePlayerOnlyAndOnlyGroundRemovesIt()
    {
        level.Command("ice touch Ground");
        Assert.True(level.ice.GetComponent<Rigidbody2D>().isKinematic);
        level.Command("ice touch Player");
        Assert.False(level.ice.GetComponent<Rigidbody2D>().isKinematic);
        level.Command("ice hit Player");
        Assert.True(level.ice != null);
        level.Command("ice hit Ground");
        Assert.True(level.ice == null);
    }

    [Fact]
    public void TheFirstSceneManagerStaysAndLoadsSingleOrAdditive()
    {
        GameObject copy = new GameObject("copy");
        copy.AddComponent<SceneManagerController>();
        // The duplicate is destroyed as soon as it is added, while Instance still gives the first
        // controller.
        Assert.True(copy == null && SceneManagerController.Instance != null);
        level.Command("load 2");
        level.Command("load Menu");
        level.Command("unload 2");
        level.Command("unload Level");
        // Loads are expected to add to the open scenes, and unloads remove by name or index,
        // leaving only "Menu".
        Assert.Equal(new[] { "Menu" }, SceneManager.openScenes);
        level.Command("go End");
        // "go" replaces every open scene.
        Assert.Equal(new[] { "End" }, SceneManager.openScenes);
        level.Command("go 3");
        Assert.Equal(new[] { "3" }, SceneManager.openScenes);
        level.Command("quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void VolumeSetsMusicVolInDecibels()
    {
        level.Command("volume 0.1");
        level.volume.GetComponent<SetVolume>().mixer.GetFloat("MusicVol", out float db);
        // A level of 0.1 is expected to give -20 dB, which is 20 × log10(0.1), checked to three
        // decimal places.
        Assert.Equal(-20, db, 3);
    }
}

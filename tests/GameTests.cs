/*
 * Rebuilds the example scene for every test, drives it with Game.Step strings, then checks object
 * flags, positions, door angles, sounds and Time.timeScale. One second of walking covers 4 units.
 * That is how the steps land the player on the notes at z 4, 8 and 12 and on the trigger objects
 * Build places.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Video;
using Xunit;

// Each test plays the example's scene afresh; one class, so one at a time.
public class GameTests
{
    public GameTests() => Game.Build();

    static void Play(params string[] steps) => steps.ToList().ForEach(Game.Step);

    /// <summary>
    /// Reads the child's own flag, whatever its parents; a missing child makes this throw
    /// NullReferenceException.
    /// </summary>
    static bool On(GameObject parent, string child) => parent.transform.Find(child).gameObject.activeSelf;

    static T Of<T>(GameObject parent, string child) => parent.transform.Find(child).GetComponent<T>();

    static Vector3 At => Game.player.transform.position;

    [Fact]
    public void IntroHoldsTimeTillAKeyOrItsEnd()
    {
        Play("-");
        Assert.True(Time.timeScale == 0 && On(Game.canvas, "introvid") && On(Game.canvas, "RawImage"));
        Play("x");
        Assert.False(On(Game.canvas, "introvid") || On(Game.canvas, "RawImage"));
        Assert.True(On(Game.manager, "backgroundNoise") && On(Game.canvas, "pageIntro"));
        Game.Build();
        // 200 frames are 4 s, short of the 5 s intro, and 100 more pass its end; the video ticks
        // in real time despite the zero time scale.
        Play("- 200");
        Assert.True(On(Game.canvas, "introvid"));
        Play("- 100");
        Assert.True(!On(Game.canvas, "introvid") && On(Game.canvas, "pageIntro"));
    }

    [Fact]
    public void EClosesThePageThenReadsNothingFar()
    {
        Play("x", "e");
        Assert.True(!On(Game.canvas, "pageIntro") && Time.timeScale == 1);
        Play("e");
        Assert.True(!Game.manager.GetComponent<gamemanagerscript>().buttons.Contains(true) && Time.timeScale == 1);
    }

    [Fact]
    public void WalkingMovesTurnsAndSounds()
    {
        var walking = Of<Animator>(Game.player, "Sprite");
        var sound = Of<AudioSource>(Game.player, "walksound");
        Play("x", "e", "w 50");
        // Precision counts decimal places: one second of w ends at z 4.00, beside note1.
        Assert.Equal(4, At.z, 2);
        Camera.main.transform.rotation = Quaternion.Euler(80, 90, 0);
        // The lone - frame releases w, and the w after it shows facing taken from the camera's yaw
        // of 90.
        Play("w 125", "-");
        Assert.False(walking.GetBool("iswalking") || sound.isPlaying);
        Play("w");
        Assert.Equal(90, Game.player.transform.eulerAngles.y, 0);
        Assert.True(walking.GetBool("iswalking") && sound.isPlaying);
    }

    [Fact]
    public void PlayerStandsStillWhileFrozenOrDead()
    {
        // The first d runs with pageIntro still open, the second after die with it closed.
        Play("x", "d 20");
        Assert.Equal(0, At.x);
        Play("e");
        Game.player.GetComponent<playercontrolerScript>().die();
        Play("d 20");
        Assert.Equal(0, At.x);
    }

    [Fact]
    public void FootstepsFollowTheGround()
    {
        var sound = Of<AudioSource>(Game.player, "walksound");
        Play("x", "e", "w 50");
        // z 4 lies inside insideBox, and over 0.9 s of sound time shows it played for most of the
        // one-second walk.
        Assert.True(sound.clip.name == "insideSound" && sound.time > 0.9f);
        Play("s 100");
        Assert.Equal("outsideSound", sound.clip.name);
    }

    [Fact]
    public void CameraFollowsThePlayer()
    {
        Play("x", "e", "d 30");
        // Precision 4: the camera sits at the player plus (0, 15, -1).
        Assert.Equal(0, Vector3.Distance(At + new Vector3(0, 15, -1), Camera.main.transform.position), 4);
    }

    [Fact]
    public void ReadingANoteOpensItsPage()
    {
        Play("x", "e", "w 50", "e");
        // buttons is indexed by note number, so note 1 is index 1.
        Assert.True(Game.manager.GetComponent<gamemanagerscript>().buttons[1] && On(Game.canvas, "page1") && Time.timeScale == 0);
        Assert.True(GameObject.Find("note1") == null && Of<AudioSource>(Game.manager, "papersound").isPlaying);
    }

    [Fact]
    public void ReadNoteOpensItsDoor()
    {
        Play("x", "e", "w 50", "e", "e", "- 60");
        Assert.Equal(110, Game.Angle(Game.doorA), 0);
        Assert.True(On(Game.doorA, "doorsound"));
    }

    [Fact]
    public void DoorWaitsForAllItsNotesAndClockwiseTurnsBack()
    {
        Play("x", "e", "w 50", "e", "e", "w 50", "e", "e", "- 60");
        Assert.Equal(0, Game.Angle(Game.doorB));
        Play("w 50", "e", "e", "- 60");
        Assert.Equal(-99, Game.Angle(Game.doorB), 0);
    }

    [Fact]
    public void LampFlickersThenFadesAndHolds()
    {
        var light = Game.lamp.GetComponent<Light>();
        Play("x", "e");
        var seen = Enumerable.Range(0, 1500).Select(_ => { Play("-"); return light.intensity; }).ToList();
        Assert.True(seen.Where(i => i >= 0.8f).Distinct().Count() > 100 && seen.Max() <= 2);
        // After the first dip under 0.8, ten frames on, the next 130 frames, 2.6 s, all stay under
        // it.
        Assert.True(seen.Skip(seen.FindIndex(i => i < 0.8f) + 10).Take(130).All(i => i < 0.8f));
    }

    [Fact]
    public void MonsterSpawnsChasesAndKills()
    {
        var animator = Game.monster.GetComponent<Animator>();
        // 2.5 s left of the origin ends at x -10, on spawnCheckpoint.
        Play("x", "e", "a 125");
        Assert.True(animator.GetBool("spawn") && On(Game.manager, "spoopymusic") && On(Game.monster, "spoopysound2"));
        Play("- 120");
        Assert.False(animator.GetBool("walk"));
        Play("- 30");
        Assert.True(animator.GetBool("walk") && On(Game.monster, "spoopyloop"));
        Assert.Equal(0, Vector3.Distance(At, Game.monster.GetComponent<NavMeshAgent>().destination));
        Play("- 100");
        Assert.True(animator.GetBool("attack") && On(Game.monster, "spoopysound") && !On(Game.canvas, "Image5"));
        Play("d 50");
        // One second of d from x -10 would reach x -6, so staying under -8 shows the player no
        // longer walks.
        Assert.True(On(Game.canvas, "Image5") && At.x < -8);
    }

    [Fact]
    public void RootsGrowFromTheTrigger()
    {
        var obstacle = Game.root.GetComponent<NavMeshObstacle>();
        // 2.5 s right of the origin reaches rootTrigger at x 10.
        Play("x", "e", "d 125");
        Assert.True(Of<AudioSource>(Game.root, "sound").isPlaying && !obstacle.enabled);
        Play("- 100");
        Assert.True(obstacle.enabled && obstacle.radius is > 0.9f and < 1.3f && Game.root.transform.childCount is > 18 and < 32);
        Play("- 200");
        Assert.True(obstacle.radius == 2 && Game.root.transform.childCount is > 57 and < 67);
    }

    [Fact]
    public void RootModelsTwistAndRise()
    {
        Play("x", "e", "d 125", "- 300");
        // Index 2 is the first child added after rootTrigger and sound.
        var model = Game.root.transform.GetChild(2);
        Assert.Equal(0, model.position.y, 1);
        Assert.All(Enumerable.Range(0, 3).Select(model.GetChild), part => Assert.True(part.rotation.w < 1 && part.localScale.x is >= 70 and <= 130));
    }

    [Fact]
    public void FinalCutscenePlaysOnce()
    {
        var video = Of<VideoPlayer>(Game.canvas, "introvid");
        // 4 s of s from the origin ends at z -16, on finalcutscene.
        Play("x", "e", "s 200", "x");
        Assert.True(video.isPlaying && video.clip.name == "final" && On(Game.canvas, "introvid") && On(Game.canvas, "RawImage"));
        // 450 frames are 9 s, past the 8 s final clip.
        Play("- 450");
        Assert.False(video.isPlaying);
    }
}

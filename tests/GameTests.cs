/*
 * Checks the built scene's behaviour by stepping frames through Game and by setting script fields
 * and text directly, then asserting positions, clone counts and script state. Clones picks out
 * Instantiate copies by prefab name and the "(Clone)" suffix. Most timings are in frames of 0.1 s,
 * so frame 30 means 3 s of game time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test plays the scene that the start builds; the scene is static, so the tests share a class.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts at time 0 with no clones.
    /// </summary>
    public GameTests()
    {
        Game.Build();
    }

    /// <summary>
    /// Throws a NullReferenceException when no object has that name, since GameObject.Find then
    /// returns null.
    /// </summary>
    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// The prefix "alien" also matches "alien2(Clone)" and "alien3(Clone)", so this counts all
    /// three alien kinds.
    /// </summary>
    static List<GameObject> Clones(string prefab) => Scene.objects.Where(o => o.name.StartsWith(prefab) && o.name.EndsWith("(Clone)")).ToList();

    static generalScript General => Find<generalScript>("GeneralObject");

    static void Type(string text) => Find<Text>("LaserInput").text = text;

    [Fact]
    public void AliensSpawnEveryThreeSecondsAtTheTopUpToTheTotal()
    {
        HashSet<GameObject> seen = new HashSet<GameObject>();
        List<int> spawnFrames = new List<int>();
        for (int frame = 1; frame <= 600; frame++)
        {
            Game.Frames(1);
            // seen.Add is true only the first time, so each alien is recorded at the frame it
            // appears.
            foreach (GameObject alien in Clones("alien").Where(seen.Add))
            {
                spawnFrames.Add(frame);
                Assert.Equal(5, alien.transform.position.y);
                Assert.InRange(alien.transform.position.x, -8, 8);
            }
            Assert.InRange(Clones("alien").Count, 0, General.alienTotal);
            Assert.Equal(Clones("alien").Count, General.currAlienNum);
        }
        for (int i = 0; i < General.alienTotal; i++)
        {
            // The i-th alien must appear between frame 30(i+1) and 31(i+1); for the third that is
            // frames 90 to 93, allowing one frame of drift per spawn.
            Assert.InRange(spawnFrames[i], 30 * (i + 1), 31 * (i + 1));
        }
    }

    [Fact]
    public void AllThreeAlienPrefabsSpawn()
    {
        HashSet<string> names = new HashSet<string>();
        for (int i = 0; i < 60; i++)
        {
            Game.Frames(31);
            // Destroys every alien found after each 31 frames, so they never pile up across the 60
            // rounds.
            Clones("alien").ForEach(a => { names.Add(a.name); a.GetComponent<alienScript>().destroyAlien(); });
        }
        Assert.Equal(new[] { "alien(Clone)", "alien2(Clone)", "alien3(Clone)" }, names.Order());
    }

    [Fact]
    public void AnAlienFallsTurnsAtTheSideAndIsRemovedBelowTheView()
    {
        Game.Frames(32);
        alienScript alien = Clones("alien").Single().GetComponent<alienScript>();
        // Forces rightward motion, so from x 7.9 the alien meets the right edge at 8 within the 20
        // frames.
        alien.xSpeed = Math.Abs(alien.xSpeed);
        alien.transform.position = new Vector3(7.9f, 0, 0);
        float right = 0;
        for (int i = 0; i < 20; i++)
        {
            Game.Frames(1);
            right = Math.Max(right, alien.transform.position.x);
        }
        Assert.InRange(right, 7.9f, 8.4f);
        Assert.True(alien.transform.position.x < right && alien.transform.position.y < 0);

        // Just above the view's bottom edge at -5; three frames later the alien must be gone and
        // the count back to 0.
        alien.transform.position = new Vector3(0, -4.99f, 0);
        Game.Frames(3);
        Assert.DoesNotContain(alien.gameObject, Scene.objects);
        Assert.Equal(0, General.currAlienNum);
    }

    [Fact]
    public void TheCannonMovesWithTheAxisInsideTheView()
    {
        Game.Frames(10, 1);
        Transform cannon = GameObject.Find("Cannon").transform;
        Assert.Equal(-4.5f, cannon.position.y);
        Assert.InRange(cannon.position.x, 4.9f, 5.1f);
        Game.Frames(40, 1);
        // At full right, the roughly 0.5 units per frame seen in the first 10 frames would pass 25
        // after 50 frames, so this range checks the stop at the right edge.
        Assert.InRange(cannon.position.x, 7.5f, 8);
        Game.Frames(80, -1);
        Assert.InRange(cannon.position.x, -8, -7.5f);
    }

    [Fact]
    public void SpaceFiresUpToTheLimitAndABallLeavingTheTopReturnsItsSlot()
    {
        // No aliens spawn, so none can hit or block the balls.
        General.alienTotal = 0;
        Type("2");
        Game.Fire();
        Assert.Empty(Clones("cannonBall"));
        Game.Frames(18);
        // The limit is still 0 at 1.9 s and must read 2 by 2.4 s.
        Assert.Equal(0, Find<cannonScript>("Cannon").limit);
        Game.Frames(5);
        Assert.Equal(2, Find<cannonScript>("Cannon").limit);

        Game.Fire();
        Game.Fire();
        Game.Fire();
        // Three presses with a limit of 2 leave two balls.
        Assert.Equal(2, Clones("cannonBall").Count);
        Game.Frames(1);
        Assert.True(Clones("cannonBall").All(b => b.transform.position.y > -4.5f));
        Game.Frames(25);
        // Both balls must have left the top by now, and the next press fires again, so each
        // departure freed a slot.
        Assert.Empty(Clones("cannonBall"));
        Game.Fire();
        Assert.Single(Clones("cannonBall"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ABallHittingAnAlienRemovesBothAndMayLeaveAnExplosion(bool explode)
    {
        Type("1");
        Find<Toggle>("ExplodeToggle").isOn = explode;
        Game.Frames(38);
        GameObject alien = Clones("alien").Single();
        // Puts the alien 0.7 above the cannon's y of -4.5, within the reach of 1 that two size-1
        // colliders have.
        alien.transform.position = new Vector3(GameObject.Find("Cannon").transform.position.x, -3.8f, 0);
        Game.Fire();
        Game.Frames(1);
        Assert.DoesNotContain(alien, Scene.objects);
        Assert.Empty(Clones("cannonBall"));
        Assert.Equal(0, General.currAlienNum);
        Game.Fire();
        // A new ball fires with a limit of 1, so the hit gave its slot back.
        Assert.Single(Clones("cannonBall"));

        Assert.Equal(explode ? 1 : 0, Clones("explosion").Count);
        if (explode)
        {
            Assert.Equal(alien.transform.position.x, Clones("explosion")[0].transform.position.x);
            Game.Frames(5);
            Assert.Single(Clones("explosion"));
            Game.Frames(6);
            // The explosion is still present 5 frames after the hit and gone by 11 frames.
            Assert.Empty(Clones("explosion"));
        }
    }

    [Fact]
    public void TheToggleLabelFollowsAtOnceAndExplodesHalfASecondIntoPlay()
    {
        Toggle toggle = Find<Toggle>("ExplodeToggle");
        toggle.isOn = true;
        Game.Frames(1);
        Assert.Equal("True", Find<Text>("Label").text);
        // After 0.1 s the label already says "True", but the flag is still false until about half
        // a second.
        Assert.False(General.explodes);
        Game.Frames(6);
        Assert.True(General.explodes);
        toggle.isOn = false;
        Game.Frames(1);
        Assert.Equal("False", Find<Text>("Label").text);
    }

    [Fact]
    public void PauseFreezesTheGameAndTheSameCallResumesIt()
    {
        Type("1");
        Game.Frames(52);
        Game.Fire();
        Game.Frames(1);
        List<GameObject> moving = Clones("alien").Concat(Clones("cannonBall")).Append(GameObject.Find("Cannon")).ToList();
        // One alien, one ball and the cannon.
        Assert.Equal(3, moving.Count);
        List<Vector3> before = moving.Select(o => o.transform.position).ToList();

        General.makePause();
        Game.Frames(40, 1);
        Assert.Equal(before, moving.Select(o => o.transform.position));
        // Paused from 5.4 s to 9.4 s, which spans the 6 s and 9 s spawn times, yet no second alien
        // appears.
        Assert.Single(Clones("alien"));

        General.makePause();
        Game.Frames(1, 1);
        Assert.All(moving.Zip(before), p => Assert.NotEqual(p.Second, p.First.transform.position));
    }

    [Fact]
    public void PanelsStartHiddenAndTheScriptPanelCyclesItsText()
    {
        Game.Frames(1);
        // Every panel is hidden after the first frame, though a Canvas starts enabled.
        Assert.All(new[] { "IntCanvas", "BoolCanvas", "ScriptCanvas" }, name => Assert.False(Find<Canvas>(name).enabled));
        Find<Canvas>("ScriptCanvas").enabled = true;
        Text text = Find<Text>("DynamicText");
        Game.Frames(15);
        Assert.Equal("", text.text);
        Game.Frames(10);
        // The panel text reads "" at 1.6 s, "False" at 2.6 s and "Explode" at 3.6 s.
        Assert.Equal("False", text.text);
        Game.Frames(10);
        Assert.Equal("Explode", text.text);
    }

    [Fact]
    public void TheTextBoxMirrorsItsInputAndShowsZeroWhenEmpty()
    {
        Type("7");
        Game.Frames(1);
        Assert.Equal("7", Find<Text>("LaserText").text);
        Type("");
        Game.Frames(1);
        Assert.Equal("0", Find<Text>("LaserText").text);
    }

    [Fact]
    public void IconPreviewMakesOneChildImagePerSpriteInOrder()
    {
        Game.Frames(1);
        IconPreview preview = Find<IconPreview>("Icons");
        // StartsWith is case-sensitive, so "Icons" itself is not counted.
        Assert.Equal(preview.icons.Length, Scene.objects.Count(o => o.name.StartsWith("icon")));
        for (int i = 0; i < preview.icons.Length; i++)
        {
            Assert.Same(preview.icons[i], Find<Image>("icon" + i).sprite);
        }
        // Icons has no Image of its own, so the search returns the first child.
        Assert.Same(Find<Image>("icon0"), preview.GetComponentInChildren<Image>());
    }

    [Fact]
    public void ALaserTextThatIsNotANumberKeepsTheLimitAndTheCannonMoving()
    {
        Type("2");
        Game.Frames(25);
        Type("x");
        Game.Frames(15);
        // The cannon has not moved in the first 40 frames; 15 frames of right at about 0.5 per
        // frame bring it near 7.5.
        Game.Frames(15, 1);
        Assert.InRange(GameObject.Find("Cannon").transform.position.x, 7.4f, 7.6f);
        Assert.Equal(2, Find<cannonScript>("Cannon").limit);
    }
}

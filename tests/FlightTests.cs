/*
 * Tests the player's plane, its HUD and the camera. Each test loads a level through Play and feeds
 * input through Engine.SetAxis, Press and Touch or through PlayerPrefs. It then steps frames and
 * reads back avion.life and avion.count, the HUD lines in Play.Info, the Score text, and positions
 * and turn angles. Play.Fly and Play.Load take name and value pairs such as Life, sensitivity and
 * bothLoops.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests
{
    [Fact]
    public void LevelStartSetsHudLivesRocketsSpeedAndGates()
    {
        Play.Load("Level3", ("Life", 2));
        Engine.Frame();
        // This uses integer division: 18 * 288 is 5184, and 5184 / 720 is 7, so the expected font
        // size is 30.
        Assert.Equal(23 + 18 * (768 - 480) / 720, Play.Get<GUIText>("Score").fontSize);
        Assert.Equal(2, avion.life);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Contains("Checkpoints left: <color=red>5</color>", Play.Info);
        Assert.Contains("Rockets: <color=red>13</color>", Play.Info);
        Assert.Contains("Speed: <color=red>160</color>", Play.Info);
    }

    [Fact]
    public void LevelOneAlwaysStartsWithThreeLives()
    {
        Play.Load("Level1", ("Life", 7));
        Engine.Frame();
        Assert.Equal(3, avion.life);
    }

    [Fact]
    public void PlaneFliesAlongItsNoseAndTheVerticalAxisTurnsIt()
    {
        Play.Fly("Level1");
        Transform plane = Play.Plane.transform;
        Transform minimap = GameObject.Find("minimap/MinimapPlane").transform;
        float startX = plane.position.x;
        float startMinimap = minimap.position.x;
        Engine.Run(1);
        // In the first second the plane covers 6 units of x, to one decimal. Meanwhile the HUD
        // shows 120 ktas and the Score text begins with 1.0.
        Assert.Equal(6, plane.position.x - startX, 1);
        Assert.True(minimap.position.x > startMinimap);
        Assert.StartsWith("1.0", Play.Get<GUIText>("Score").text);
        Assert.Contains("Level: <color=red>1</color> - Checkpoints left", Play.Info);
        Assert.Contains("Speed: <color=red>120</color> ktas", Play.Info);
        Engine.SetAxis("Vertical", 1);
        Engine.Run(0.2f);
        // Full vertical axis turns the plane 25 degrees in 0.2 s, which is 125 degrees a second.
        // With inverted controls the same axis turns it back 12.5 degrees in 0.1 s.
        Assert.Equal(25, Play.Angle(Play.Plane), 1);
        Assert.True(plane.position.y > 10);

        PlayerPrefs.SetInt("invertedControls", 1);
        Engine.Run(0.1f);
        Assert.Equal(12.5, Play.Angle(Play.Plane), 1);
    }

    [Fact]
    public void HeightAndBoundsTurnThePlaneAndAFallReloads()
    {
        Play.Fly("Level1");
        GameObject plane = Play.Plane;
        plane.transform.position = new Vector3(0, 25, 0);
        Engine.Frame();
        Assert.Contains("You are too high. Go down, remaining checkpoints: <b>5</b>", Play.Info);
        plane.transform.position = new Vector3(0, 65, 0);
        Engine.Frame();
        // At y 65 the plane is turned 90 degrees and the HUD shows Autopilot. At x 81, after its
        // rotation is reset, it is turned 90 degrees again.
        Assert.Equal(90, Play.Angle(plane), 1);
        Assert.Contains("Autopilot", Play.Info);
        plane.transform.rotation = Quaternion.identity;
        plane.transform.position = new Vector3(81, 10, 0);
        Engine.Frame();
        Assert.Equal(90, Play.Angle(plane), 1);
        plane.transform.position = new Vector3(0, -16, 0);
        Engine.Frame();
        Assert.False(plane);
        // Falling to y -16 destroys the plane, and the reloaded level places a new plane at x -60.
        Assert.Equal(-60, Play.Plane.transform.position.x);
    }

    [Fact]
    public void SwipeTurnsByTheSavedSensitivity()
    {
        // Each sensitivity reloads Level1, so both 5-pixel swipes start from the same plane.
        // Sensitivity 0.0013 adds 0.4 degrees to the 4.2 degrees that sensitivity 0 gives.
        float[] turns = new[] { 0f, 0.0013f }.Select(sensitivity =>
        {
            Play.Fly("Level1", ("sensitivity", sensitivity));
            Engine.Touch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, 5) });
            Engine.Frame();
            return Play.Angle(Play.Plane);
        }).ToArray();
        Assert.Equal(4.2, turns[0], 1);
        Assert.Equal(4.6, turns[1], 1);
    }

    [Fact]
    public void TwoFingersLoopAndWithBothLoopsTheHigherFingerPicksTheWay()
    {
        Play.Fly("Level1");
        Engine.Touch(new Touch { position = new Vector2(0, 600) }, new Touch { position = new Vector2(0, 100) });
        Engine.Frame();
        Assert.Equal(3, Play.Angle(Play.Plane), 1);

        Play.Fly("Level1", ("bothLoops", 1));
        Engine.Touch(new Touch { position = new Vector2(0, 600) }, new Touch { position = new Vector2(0, 100) });
        Engine.Frame();
        // With bothLoops the same two fingers give -3 degrees, read as 357. Swapping the fingers
        // turns the other way: two 0.02 s frames at 3 degrees each take 357 back to 3.
        Assert.Equal(357, Play.Angle(Play.Plane), 1);
        Engine.Touch(new Touch { position = new Vector2(0, 100) }, new Touch { position = new Vector2(0, 600) });
        Engine.Run(0.04f);
        Assert.Equal(3, Play.Angle(Play.Plane), 1);
    }

    [Fact]
    public void DKeyAndDoubleTapFireRocketsUntilNoneAreLeft()
    {
        Play.Fly("Level1");
        Engine.Press(KeyCode.D);
        Engine.Frame();
        Assert.Equal(1, Play.Count("Missile(Clone)"));
        Assert.True(Vector3.Distance(GameObject.Find("Missile(Clone)").transform.position, GameObject.Find("AvionPoint").transform.position) < 0.2f);
        Engine.Touch(new Touch { phase = TouchPhase.Began, tapCount = 2 });
        Engine.Run(0.1f);
        Assert.Equal(2, Play.Count("Missile(Clone)"));
        // Two shots leave 9 rockets, so Level1 starts with 11. Of the ten presses below only nine
        // fire, giving 11 missiles in all and 0 rockets left.
        Assert.Contains("Rockets: <color=red>9</color>", Play.Info);
        for (int i = 0; i < 10; i++)
        {
            Engine.Press(KeyCode.D);
            Engine.Frame();
        }
        Assert.Equal(11, Play.Count("Missile(Clone)"));
        Assert.Contains("Rockets: <color=red>0</color>", Play.Info);
    }

    [Fact]
    public void TerrainCrashStopsTheCameraAndInputExplodesAndReloads()
    {
        Play.Fly("Level1");
        GameObject plane = Play.Plane;
        plane.transform.position = new Vector3(-60, 0.5f, 0);
        Engine.Frame();
        // The crash disables the camera's pratiAvion, sets life to 0, gives at least one DeoAviona
        // part a force or torque, and leaves one explosion.
        Assert.False(Play.Get<pratiAvion>("Main Camera").enabled);
        Assert.Equal(0, avion.life);
        Assert.Contains(GameObject.FindGameObjectsWithTag("DeoAviona"), part => part.constantForce.force.magnitude + part.constantForce.torque.magnitude > 0);
        Assert.Equal(1, Play.Count("Explosion(Clone)"));
        // A D press after the crash fires nothing. About 1.6 s after the crash the plane is still
        // there; by about 1.8 s a new plane has replaced it.
        Engine.Press(KeyCode.D);
        Engine.Run(1.6f);
        Assert.Equal(0, Play.Count("Missile(Clone)"));
        Assert.True(plane);
        Engine.Run(0.2f);
        Assert.False(plane);
        Assert.True(Play.Plane);
    }

    [Fact]
    public void EnemyHitCostsALifeASecondAndSpeedAndTheLastLifeReloads()
    {
        Play.Fly("Level2", ("Life", 2));
        GameObject enemyPrefab = Play.Get<spawn>("Spawn").Enemy;
        GameObject plane = Play.Plane;
        GameObject enemy = Play.Copy(enemyPrefab, plane.transform.position);
        Engine.Run(0.04f);
        // One enemy hit takes a life, removes the enemy, shows (1.00) in the Score text and sets
        // the speed to 130. A hit on the last life reloads the level in the same 1.6 to 1.8 s
        // window.
        Assert.Equal(1, avion.life);
        Assert.False(enemy);
        Assert.Contains("(1.00)", Play.Get<GUIText>("Score").text);
        Assert.Contains("Speed: <color=red>130</color>", Play.Info);
        Play.Copy(enemyPrefab, plane.transform.position);
        Engine.Run(1.6f);
        Assert.Equal(0, avion.life);
        Assert.True(plane);
        Engine.Run(0.2f);
        Assert.False(plane);
    }

    [Fact]
    public void PickupsGiveLivesTimeAndSpeedAndHitsCount()
    {
        Play.Fly("Level1");
        int hits = avion.count;
        Play.Plane.SendMessage("Paket", 2);
        Play.Plane.SendMessage("Pogodak", 3);
        Engine.Frame();
        // Level1's 3 lives plus the 2 from Paket give 5, and avion.count rises by the 3 sent with
        // Pogodak.
        Assert.Equal(5, avion.life);
        Assert.Contains("(-0.50)", Play.Get<GUIText>("Score").text);
        Assert.Contains("Speed: <color=red>136</color>", Play.Info);
        Assert.Equal(hits + 3, avion.count);
    }

    [Fact]
    public void HudDrawsALifeIconPerLifeTopRightAndTheTimeIconTopLeft()
    {
        Play.Fly("Level1");
        string[] icons = Engine.drawn.Where(d => d.StartsWith("texture")).ToArray();
        // Each icon is 66 square. The life icons start at 1024 - 3 * 66 = 826 and step by 66, so
        // the last one ends at 958 + 66 = 1024, the width the TopBar inset spans.
        Assert.Equal(new[]
        {
            "texture life at 826,5 size 66x66", "texture life at 892,5 size 66x66",
            "texture life at 958,5 size 66x66", "texture time at 0,0 size 66x66"
        }, icons);
    }

    [Fact]
    public void CameraFollowsThePlaneAndTheTopBarFillsTheTopTenth()
    {
        Play.Fly("Level1");
        Engine.Run(0.5f);
        Vector3 gap = GameObject.Find("Main Camera").transform.position - Play.Plane.transform.position;
        Assert.Equal(-20, gap.z);
        Assert.Equal(0, gap.x + gap.y);
        Rect inset = Play.Get<GUITexture>("TopBar").pixelInset;
        // The inset is 66 high and placed 66 below the texture's y of 1, which is the top edge in
        // viewport units, so the bar hangs down from the top.
        Assert.Equal(new Rect(0, -66, 1024, 66), inset);
        Assert.Equal(1, GameObject.Find("TopBar").transform.position.y);
    }
}

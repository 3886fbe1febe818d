/*
 * Exercises the checkpoint gates by flying a level through Play.Fly, which loads it with the given
 * saved settings and closes its starting menu. The plane is then moved onto gate triggers, or sent
 * messages, and engine time is advanced. Each test then checks the static checkpoint index, the
 * info text, renderers, lights, saved PlayerPrefs and the loaded scene. The tests share static and
 * saved state, so the assembly runs them one at a time.
 */
using UnityEngine;
using Xunit;

public class GateTests
{
    /// <summary>
    /// Puts the plane on the named gate trigger's position, then runs two frames so the scene can
    /// react before the caller asserts.
    /// </summary>
    static void Pass(int gate)
    {
        Play.Plane.transform.position = GameObject.Find("CheckPintTrigger" + gate).transform.position;
        Engine.Frame();
        Engine.Frame();
    }

    static void Complete()
    {
        // Sends the message five times, then runs 0.32 s of engine time so the level-ending scene
        // load has happened before the caller checks it.
        for (int i = 0; i < 5; i++)
        {
            Play.Plane.SendMessage("Kapija");
        }
        Engine.Run(0.32f);
    }

    [Fact]
    public void GatePassedInOrderMovesOnSwitchesTextsAndHintsAndShrinksAway()
    {
        Play.Fly("Level1");
        Pass(1);
        // After gate 1 of Level1's five, the index is 1 and the info text counts down from 5 to 4.
        Assert.Equal(1, AvionCheckpoint.currentCheckpoint);
        Assert.Contains("Checkpoints left: <color=red>4</color>", Play.Info);
        Assert.Equal(Color.red, Play.Get<Renderer>("CheckPintTrigger2").material.color);
        Assert.False(Play.Get<Renderer>("Text_0").enabled);
        Assert.True(Play.Get<Renderer>("Text_1").enabled);
        Assert.False(Play.Get<Renderer>("hit1").enabled);
        Assert.True(Play.Get<Renderer>("hit2").enabled);
        // The passed gate starts shrinking at once, and 0.5 s later it is gone from the scene.
        Assert.True(GameObject.Find("CheckPintTrigger1").transform.localScale.y < 1);
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("CheckPintTrigger1"));
    }

    [Fact]
    public void GatePassedOutOfOrderDoesNothing()
    {
        Play.Fly("Level1");
        // Gate 3 is not next, so the index, the countdown and the gate's scale all stay as they
        // were.
        Pass(3);
        Assert.Equal(0, AvionCheckpoint.currentCheckpoint);
        Assert.Contains("Checkpoints left: <color=red>5</color>", Play.Info);
        Assert.Equal(1, GameObject.Find("CheckPintTrigger3").transform.localScale.y);
    }

    [Fact]
    public void AllGatesInOrderSwitchTheLightsWrapTheIndexAndEndTheLevel()
    {
        Play.Fly("Level7");
        Pass(1);
        Assert.False(Play.Get<Light>("L0").enabled);
        Assert.True(Play.Get<Light>("L1").enabled);
        for (int gate = 2; gate <= 4; gate++)
        {
            Pass(gate);
        }
        // Time is run before the last gate so the level-end checks start from a settled scene.
        Engine.Run(0.5f);
        Pass(5);
        // Passing the fifth gate wraps the index back to 0, and completing Level7 saves 8 as the
        // next level.
        Assert.Equal(0, AvionCheckpoint.currentCheckpoint);
        Assert.False(Play.Get<Renderer>("Text_4").enabled);
        Assert.False(Play.Get<Light>("L4").enabled);
        Engine.Run(0.3f);
        Assert.Equal("1-2", Application.loadedLevelName);
        Assert.Equal(8, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void LastGateSavesTheTimeWithBonusesAndProgress()
    {
        Play.Fly("Level2", ("Life", 4), ("bestLevel", 1), ("score2", 100f));
        // Run adds 0.7 s and Complete adds 0.32 s, yet the saved time must fall between 0.2 and
        // 0.3, which the test expects once the message with 1 has counted against it.
        Engine.Run(0.7f);
        Play.Plane.SendMessage("Paket", 1);
        Complete();
        Assert.Equal("1-2", Application.loadedLevelName);
        float time = PlayerPrefs.GetFloat("currentTime");
        Assert.InRange(time, 0.2f, 0.3f);
        // The new time is below the saved 100, so it replaces it; best level rises from 1 to 3,
        // and Life rises from 4 to 5.
        Assert.Equal(time, PlayerPrefs.GetFloat("score2"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Equal(2, PlayerPrefs.GetInt("LastLevel"));
        Assert.Equal(3, PlayerPrefs.GetInt("bestLevel"));
        Assert.Equal(5, PlayerPrefs.GetInt("Life"));
    }

    [Fact]
    public void LowerBestTimeIsKeptAndLevelTwelveEndsInTheClosingScene()
    {
        Play.Fly("Level12", ("score12", 0.001f));
        Complete();
        Assert.Equal("ClosingLevel", Application.loadedLevelName);
        // The saved 0.001 is lower than any flown time, so it is kept.
        Assert.Equal(0.001f, PlayerPrefs.GetFloat("score12"));
        Assert.Equal(12, PlayerPrefs.GetInt("bestLevel"));
    }

    [Fact]
    public void MovingGatesSwingRoundTheirStartUpAndDownOrDiagonally()
    {
        Play.Fly("Level4");
        upDownCheckpoint mover = Play.Get<upDownCheckpoint>("CheckPintTrigger1");
        Transform gate = mover.transform;
        float lastY = gate.position.y;
        Engine.Frame();
        Assert.NotEqual(lastY, gate.position.y);
        // The mover keeps its start position in offset, and y may swing at most 2 either way from
        // it while x stays put.
        Assert.InRange(gate.position.y - mover.offset.y, -2, 2);
        Assert.Equal(mover.offset.x, gate.position.x);
        mover.xTranslate = true;
        Engine.Frame();
        // With xTranslate set, x moves by the same amount as y, compared to 4 decimals.
        Assert.Equal(gate.position.y - mover.offset.y, gate.position.x - mover.offset.x, 4);
    }

    [Fact]
    public void SwingOpenTurnsAboutZAndFindChildWithTagSearchesTheHierarchy()
    {
        Play.Fly("Level1");
        checkpoints gate = Play.Get<checkpoints>("CheckPintTrigger1");
        gate.SwingOpen();
        Assert.Equal(0.4f, Play.Angle(gate.gameObject), 3);
        // The search counts the gate object itself, searches under the plane when that is passed,
        // and returns null when no match exists.
        Assert.Same(gate.gameObject, gate.findChildWithTag("CheckPoint"));
        Assert.Same(GameObject.Find("Wing"), gate.findChildWithTag("DeoAviona", Play.Plane));
        Assert.Null(gate.findChildWithTag("Top"));
    }
}

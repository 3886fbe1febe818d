using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelStartSetsHudLivesRocketsBoundsAndGates()
    {
        Play.Load("Level3", ("Life", 2));
        Engine.Frame();
        Assert.Equal(23 + 18 * (768 - 480) / 720, Play.Get<GUIText>("Score").fontSize);
        Assert.Equal(2, avion.life);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Contains("Checkpoints left: <color=red>5</color>", Play.Info);
        Assert.Contains("Rockets: <color=red>13</color>", Play.Info);
        Assert.Contains("Speed: <color=red>160</color>", Play.Info);
    }
}

/*
 * Tests how enemies behave in play. Each test flies a level through Play and places enemies,
 * rocks, turret parts or missiles. It then steps the engine with Engine.Frame and Engine.Run and
 * asserts on positions, turn angles, destroyed objects and explosion counts. Enemy copies the
 * Spawn object's Enemy prefab to a chosen place. EnemyMissiles gathers the objects whose
 * MoverMissile has nasaRaketa false, so that the launcher's shots can be counted on their own.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    static GameObject Enemy(Vector3 position)
    {
        return Play.Copy(Play.Get<spawn>("Spawn").Enemy, position);
    }

    static GameObject[] EnemyMissiles()
    {
        return Engine.objects.Where(o => o.GetComponent(typeof(MoverMissile)) is MoverMissile m && !m.nasaRaketa).ToArray();
    }

    [Fact]
    public void SpawnerCopiesItsEnemyWithAPushAndDestroysItLater()
    {
        Play.Fly("Level1");
        Object.Destroy(GameObject.Find("SpawnBack"));
        spawn spawner = Play.Get<spawn>("Spawn");
        spawner.destroyAfter = 1;
        spawner.minSpawnTime = spawner.maxSpawnTime = 100;
        GameObject copy = null;
        for (int i = 0; i < 160 && copy == null; i++)
        {
            Engine.Frame();
            copy = GameObject.FindGameObjectWithTag("Neprijatelj");
        }
        Assert.InRange(copy.constantForce.relativeForce.x, 20, 200);
        Assert.InRange(copy.transform.position.y, 30, 31);
        // After 0.96 s the copy is still under its destroyAfter of 1, so it must be alive. The
        // next 0.06 s takes it to 1.02, past that limit, so it must be gone.
        Engine.Run(0.96f);
        Assert.True(copy);
        Engine.Run(0.06f);
        Assert.False(copy);
    }

    [Fact]
    public void SpawnedCopyIsRaisedWhenNothingIsAboveOrBelow()
    {
        Play.Fly("Level1");
        Object.Destroy(GameObject.Find("Spawn"));
        // At x 5000 nothing stands above or below the spawner. The copy made at the spawner's
        // height of 40 is expected to end up at 50.
        GameObject.Find("SpawnBack").transform.position = new Vector3(5000, 40, 0);
        Engine.Run(1.1f);
        Assert.Equal(50, GameObject.FindGameObjectWithTag("Neprijatelj").transform.position.y);
    }

    [Fact]
    public void HoverTurnsAwayFromTerrainAheadAndDownWhenClear()
    {
        Play.Fly("Level1");
        GameObject blocked = Enemy(new Vector3(0, 50, 500));
        var rock = new GameObject("Rock");
        rock.tag = "Planina";
        // This Planina-tagged collider sits 1.5 along x from the enemy at z 500 and stands for
        // terrain ahead of it. The enemy at z -500 has nothing near it.
        rock.transform.position = new Vector3(1.5f, 50, 500);
        rock.AddComponent<Collider>();
        GameObject clear = Enemy(new Vector3(0, 50, -500));
        Engine.Run(0.06f);
        Assert.InRange(Play.Angle(blocked), 1, 10);
        // The range 350 to 359.9 means a turn of up to 10 degrees the other way, read on the 0 to
        // 360 scale.
        Assert.InRange(Play.Angle(clear), 350, 359.9f);
    }

    [Fact]
    public void HoverDiesOutOfHeightRangeOnTerrainAndOnEnemies()
    {
        Play.Fly("Level1");
        // Heights 65 and -16 lie outside the range, while 60 stays inside it. The enemy at 0 is on
        // the terrain. The two at (0, 30, 300) share one spot, so they hit each other.
        GameObject[] doomed =
        {
            Enemy(new Vector3(0, 65, 500)), Enemy(new Vector3(0, -16, 500)), Enemy(new Vector3(0, 0, 500)),
            Enemy(new Vector3(0, 30, 300)), Enemy(new Vector3(0, 30, 300))
        };
        GameObject alive = Enemy(new Vector3(0, 60, 500));
        Engine.Run(0.04f);
        Assert.All(doomed, enemy => Assert.False(enemy));
        Assert.True(alive);
        Assert.Equal(2, Play.Count("Explosion(Clone)"));
    }

    [Fact]
    public void LauncherFiresAtThePlaneInRangeAndAheadOncePerReload()
    {
        Play.Fly("Level8");
        GameObject plane = Play.Plane;
        Engine.Run(1);
        // With the plane at x -10 the launcher must fire nothing. At x 5 it must fire one shot
        // within a single frame, with the plane as its target.
        plane.transform.position = new Vector3(-10, 10, 0);
        Engine.Run(0.1f);
        Assert.Empty(EnemyMissiles());
        plane.transform.position = new Vector3(5, 10, 0);
        Engine.Frame();
        GameObject missile = Assert.Single(EnemyMissiles());
        Assert.Same(plane, ((MoverMissile) missile.GetComponent(typeof(MoverMissile))).target);
        // 1.5 s after the first shot there is still only one missile, and by 2.5 s there are two,
        // so the reload ends somewhere in between.
        Engine.Run(1.5f);
        Assert.Single(EnemyMissiles());
        Engine.Run(1);
        Assert.Equal(2, EnemyMissiles().Length);
    }

    [Fact]
    public void MissilesFlyForwardAtTheLevelSpeedTripledForThePlayers()
    {
        Play.Fly("Level4");
        Engine.Press(KeyCode.D);
        Engine.Run(0.04f);
        Transform rocket = GameObject.Find("Missile(Clone)").transform;
        float z = rocket.position.z;
        Engine.Frame();
        // The expected z step is 21 per second over one 0.02 s frame, which is 0.42, checked to
        // four places. Per the test name, 21 is the level speed tripled for the player's missile.
        Assert.Equal(21 * 0.02f, rocket.position.z - z, 4);

        Play.Fly("Level8");
        Transform missile = Play.Copy(Play.Get<WeaponLauncherAvion>("Launcher").missile, new Vector3(0, 40, 0)).transform;
        Engine.Run(0.04f);
        z = missile.position.z;
        Engine.Frame();
        // The launcher's missile is not tripled: 8 per second over 0.02 s gives 0.16.
        Assert.Equal(8 * 0.02f, missile.position.z - z, 4);
    }

    [Fact]
    public void MissileContactSoundsRemovesATopsParentExplodesOnTerrainElseDies()
    {
        Play.Fly("Level1");
        MoverMissile prefab = (MoverMissile) ((avion) Play.Plane.GetComponent(typeof(avion))).missile.GetComponent(typeof(MoverMissile));
        var turret = new GameObject("Turret");
        var top = new GameObject("Top");
        top.tag = "Top";
        top.transform.parent = turret.transform;
        top.AddComponent<Collider>();
        top.transform.position = new Vector3(0, 30, 300);
        var box = new GameObject("Box");
        box.transform.position = new Vector3(0, 30, -300);
        box.AddComponent<Collider>();
        GameObject onTop = Play.Copy(prefab.gameObject, top.transform.position);
        GameObject onGround = Play.Copy(prefab.gameObject, new Vector3(0, 0, 300));
        GameObject onBox = Play.Copy(prefab.gameObject, box.transform.position);
        GameObject free = Play.Copy(prefab.gameObject, new Vector3(0, 50, -100));
        ((MoverMissile) free.GetComponent(typeof(MoverMissile))).LifeTime = 0.4f;
        Engine.Frame();
        Assert.Same(prefab.crashSound, onGround.audio.lastOneShot);
        Assert.Equal(1, Play.Count("Explosion(Clone)"));
        // After about 0.5 s the turret is gone together with its Top child. The free missile has
        // outlived its 0.4 s LifeTime and is gone too.
        Engine.Run(0.5f);
        Assert.False(turret);
        Assert.False(free);
        Engine.Run(0.45f);
        // By about 0.97 s the missile on the plain box is gone, while the one on the ground
        // remains. By about 1.07 s the ground one is gone as well, and the one on Top is still
        // there.
        Assert.False(onBox);
        Assert.True(onGround);
        Engine.Run(0.1f);
        Assert.False(onGround);
        Assert.True(onTop);
    }
}

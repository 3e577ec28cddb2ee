using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>One test for each part of the game, from level 0 through the example's levels.</summary>
public class Features
{
    [Fact]
    public void Menu_title_volume_buttons_logo_and_quit_keys()
    {
        Start("mission\ti\t2", "volume\tf\t0.5");
        // A stored mission of 2 shows the finished title, and the stored volume goes straight to
        // the listener.
        Assert.Equal("ALL MISSIONS COMPLETE!", Text("Title"));
        Assert.Equal(0.5f, AudioListener.volume);
        Click(560, 48);
        Click(640, 48);
        Click(720, 48);
        Assert.Equal(new[] { "open http://www.gamestudio.example", "open http://facebook.com/examplegamestudio",
            "open http://play.google.com/store/apps/details?id=com.example.starmission1" }, said.Where(l => l.StartsWith("open")));
        Screen.width = 480;
        Screen.height = 800;
        Screen.orientation = ScreenOrientation.Portrait;
        Levels.Wait(0);
        // The logo is centred on its point: half of 288 by 72 gives -144, -36.
        Assert.Equal(new Rect(-144, -36, 288, 72), One<Menu>().guiLogo.pixelInset);
        Click(451, 720);
        Levels.Wait(0);
        Assert.Equal("level 3", said.Last());
        foreach (KeyCode key in new[] { KeyCode.Escape, KeyCode.Home })
        {
            Start();
            Input.keysDown.Add(key);
            Levels.Wait(0);
            // Skip(2) passes the first two lines said after Start, so each quit key must add
            // exactly these two.
            Assert.Equal(new[] { "log QUIT", "quit" }, said.Skip(2));
        }
        Start();
        Click(48, 48);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Briefing_types_the_brief_plays_the_scene_and_starts_the_mission()
    {
        Start();
        Click(400, 216);
        Levels.Wait(2);
        Transform craft = UnityEngine.Object.FindObjectsOfType<Transform>().Single(t => t.name == "Craft");
        Assert.Equal(30, craft.rotation.eulerAngles.y, 1);
        Assert.Equal(2, craft.position.z, 0);
        Levels.Wait(6);
        string brief = starData.mTexts[0];
        Assert.Equal(brief, Text("Brief"));
        // One Type sound for each printable character of the brief; spaces and control characters
        // make none.
        Assert.Equal(brief.Count(c => c > ' '), said.Count(l => l == "sound Type at volume 1"));
        Assert.Contains("sound vYourMission at volume 1", said);
        // 13 is the length of "log Process: ".
        Assert.Equal(new[] { "ADDCraft", "ROTCraft", "MOVCraft", "DELCraft", "RST", "ADDCraft" }, said.Where(l => l.StartsWith("log Process: ")).Select(l => l.Substring(13)).Take(6));
        Click(100, 100);
        Assert.Equal("level 2", said.Last());
    }

    [Fact]
    public void Settings_save_each_value_at_once_and_back_returns_to_the_menu()
    {
        Start();
        Click(752, 432);
        Levels.Wait(0.1f);
        Click(600, 450);
        Input.inputString = "Ace";
        Levels.Wait(0);
        Click(500, 340);
        Click(415, 220);
        Click(415, 150);
        Click(300, 80);
        Click(60, 450);
        Assert.Equal("level 1", said.Last());
        // Reading the file back means each value must already have been written to disk.
        PlayerPrefs.Load(prefs);
        Assert.Equal("StarPilotAce", PlayerPrefs.GetString("playername"));
        Assert.Equal(1, PlayerPrefs.GetInt("ctrl"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("volume"), 2);
        Assert.Equal(0.35f, PlayerPrefs.GetFloat("difficulty"), 2);
        Assert.Equal("Deutsch", PlayerPrefs.GetString("language"));
        Assert.StartsWith("Pilot, fliegen", starData.mTexts[0]);
    }

    [Fact]
    public void Mission0_rings_score_once_each_then_complete_unlocks_and_ends()
    {
        Start();
        Launch();
        Fly(20, c => c.gameObject.GetComponent<rotate>() != null);
        rotate[] rings = UnityEngine.Object.FindObjectsOfType<rotate>();
        // After 20 seconds some rings are gone but not all six, and every ring left has turned
        // about z.
        Assert.True(rings.Length < 6 && rings.All(r => r.transform.rotation.eulerAngles.z > 0));
        Fly(21, c => c.gameObject.GetComponent<rotate>() != null);
        Assert.Equal("SCORE: 10", Text("Score"));
        Assert.Equal("MISSION COMPLETE", Text("Status"));
        // Ten ring sounds for a score of ten, so no ring counts twice.
        Assert.Equal(10, said.Count(l => l == "sound Ring at volume 1"));
        Assert.Equal(1, PlayerPrefs.GetInt("mission"));
        Levels.Wait(3);
        Assert.Equal(new[] { "sound vGoodLuck at volume 1", "sound vMissionComplete at volume 1", "ad: interstitial shown", "level 1" },
            said.Where(l => l.StartsWith("sound v") || l.StartsWith("ad") || l.StartsWith("level")).Skip(4));
        Assert.Equal(1, starData.levelmission);
    }

    [Fact]
    public void Mission1_commands_and_collisions_score_and_hurt_until_the_ship_is_destroyed()
    {
        Start("mission\ti\t1");
        Launch();
        // Only colliders named by a number and under x-scale 2, so those of scale 3 and 5 are
        // never steered at.
        Fly(13, c => int.TryParse(c.name, out _) && c.transform.localScale.x < 2);
        Assert.Equal("SCORE: 10", Text("Score"));
        Assert.Equal("65", Text("Hull"));
        Assert.Equal(new[] { 1f, 3, 5 }, UnityEngine.Object.FindObjectsOfType<rotateRandom>().Select(a => a.transform.localScale.x));
        // Index 1 is the rock of scale 3 in the order asserted above.
        Transform pickup = One<throb>().transform, rock = UnityEngine.Object.FindObjectsOfType<rotateRandom>()[1].transform;
        float scale = pickup.localScale.x;
        Quaternion spin = rock.rotation;
        Levels.Wait(0.2f);
        Assert.NotEqual(scale, pickup.localScale.x);
        Assert.NotEqual(spin, rock.rotation);
        Fly(35, c => int.TryParse(c.name, out _) && c.transform.localScale.x < 2);
        string[] heard = said.Where(l => l.StartsWith("sound v") || l.StartsWith("level")).Skip(5).ToArray();
        Assert.Equal(new[] { "sound vCollectTarget at volume 1", "sound vEnemyDetected at volume 1" }, heard.Take(2));
        Assert.Equal(new[] { "sound vEject at volume 1", "level 1" }, heard.TakeLast(2));
    }

    [Fact]
    public void Mission_old_reads_its_own_key_lays_out_T1_steps_its_script_and_saves_the_next_mission()
    {
        Start("mission\ti\t1");
        Mission_old old = new GameObject("Old").AddComponent<Mission_old>();
        old.fTarget = (GameObject)Resources.Load("Ring");
        old.Main();
        old.startMission();
        old.Start();
        old.doCommand();
        old.doCommand();
        Assert.Equal(new[] { 60f, 80, 100, 115, 130, 145, 160, 175, 190, 200, 60, 80 }, UnityEngine.Object.FindObjectsOfType<rotate>().Select(r => r.transform.position.z));
        old.endMission();
        Assert.Equal("T1", PlayerPrefs.GetString("Mission"));
    }

    [Fact]
    public void Battle_posts_the_score_when_the_ship_is_destroyed_then_ends()
    {
        Start();
        Click(400, 134);
        Levels.Wait(2);
        Fly(120, c => c.gameObject.GetComponent<enemyFlight>() != null);
        Levels.Wait(10);
        // The last three lines are the posted score, the ad, then the menu level.
        Assert.Matches("^score posted to table 0: StarPilot [0-9]+$", said[said.Count - 3]);
        Assert.Equal("ad: interstitial shown", said[said.Count - 2]);
        Assert.Equal("level 1", said.Last());
    }

    [Fact]
    public void Ship_hands_over_at_launch_then_tilt_keys_soft_walls_and_mouse_steer()
    {
        Start();
        Click(400, 216);
        Levels.Wait(8);
        Click(400, 216);
        Levels.Wait(0.5f);
        Assert.False(shipFlight.incontrol);
        Levels.Wait(1.5f);
        Assert.True(shipFlight.incontrol && shipFlight.camfollow);
        // Once following, the camera sits 2 units behind the ship in z.
        Assert.Equal(Ship.position.z - 2, Camera.main.transform.position.z, 1);
        Assert.Contains("sound Launch at volume 1", said);
        Input.acceleration = new Vector3(0.3f, -1, 0);
        Levels.Wait(1);
        Assert.Equal(13.1f, Ship.rotation.eulerAngles.y, 0);
        Input.acceleration = Vector3.zero;
        Input.axes["Horizontal"] = 1;
        Levels.Wait(0.5f);
        Assert.Equal(30, Ship.rotation.eulerAngles.y, 0);
        Levels.Wait(2.5f);
        // Held full right, the yaw first reaches 30, then the soft wall past x 3 turns it back
        // below 25.
        Assert.True(Ship.position.x > 3 && Ship.rotation.eulerAngles.y < 25);
        Start("ctrl\ti\t1");
        Launch();
        Input.acceleration = new Vector3(0.3f, -1, 0);
        Input.mousePosition = new Vector3(800, 240, 0);
        Levels.Wait(1);
        Assert.Equal(14.4f, Ship.rotation.eulerAngles.y, 0);
    }

    [Fact]
    public void Fire_spawns_a_shot_that_flies_then_expires()
    {
        Start();
        Launch();
        Input.buttons.Add("Fire1");
        Levels.Wait(0.1f);
        Input.buttons.Clear();
        Levels.Wait(0.1f);
        Transform shot = One<shotFlight>().transform;
        float z = shot.position.z;
        Levels.Wait(1);
        // The shot covers 20 units in the one second.
        Assert.Equal(z + 20, shot.position.z, 0);
        Levels.Wait(4.5f);
        // Gone about 5.6 seconds after firing; a destroyed object compares equal to null.
        Assert.True(shot == null);
    }

    [Fact]
    public void Enemies_fire_hunt_swerve_and_drop_their_flight_far_behind()
    {
        Start();
        Click(400, 134);
        Levels.Wait(4);
        enemyFlight[] enemies = UnityEngine.Object.FindObjectsOfType<enemyFlight>();
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<shotFlight>(), s => s.gameObject.layer == 11);
        enemyFlight hunter = enemies.First(e => e.phunter), other = enemies.First(e => !e.phunter);
        Vector3 to = Ship.position - hunter.transform.position, f = hunter.transform.forward;
        // The cosine between the hunter's forward and the way to the ship is above 0.999, so it
        // aims at the ship.
        Assert.True((f.x * to.x + f.y * to.y + f.z * to.z) / System.MathF.Sqrt(to.x * to.x + to.y * to.y + to.z * to.z) > 0.999f);
        Vector3 start = other.transform.position;
        UnityEngine.Object.Instantiate(Resources.Load("Tunnel"), start + other.transform.forward * 15, other.transform.rotation);
        ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Tunnel"), start - other.transform.forward * 5, other.transform.rotation)).transform.localScale = new Vector3(3, 3, 3);
        Levels.Wait(1);
        Assert.True(Mathf.Abs(other.transform.position.x - start.x) + Mathf.Abs(other.transform.position.y - start.y) > 0.01f);
        other.transform.position = new Vector3(50, 0, Ship.position.z - 100);
        Levels.Wait(0);
        // Left 100 units behind the ship, the enemy loses its flight component but the object
        // stays.
        Assert.Null(other.gameObject.GetComponent<enemyFlight>());
        Assert.True(other.gameObject != null);
    }
}

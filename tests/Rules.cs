using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules that the parts of the game rest on.</summary>
public class Rules
{
    /// <summary>
    /// Writes the three parallel arrays at one index; only the last write moves triggerCount on, so
    /// they stay in step.
    /// </summary>
    static void Queue(string type, GameObject source, GameObject target)
    {
        Mission.triggerTyp[Mission.triggerCount] = type;
        Mission.triggerSrc[Mission.triggerCount] = source;
        Mission.triggerTgt[Mission.triggerCount++] = target;
    }

    [Fact]
    public void Trigger_queue_drains_at_once_scores_a_ring_once_spawns_on_F_past_5000_objects_and_destroys_on_D()
    {
        Start();
        Launch();
        Levels.Wait(1);
        GameObject ring = One<rotate>().gameObject;
        Queue("C", Ship.gameObject, ring);
        // A second hit on the same ring must not score again, and a plain object scores nothing,
        // so the score is 1.
        Queue("C", Ship.gameObject, ring);
        Queue("C", Ship.gameObject, new GameObject("Rock"));
        Queue("Fshot", Ship.gameObject, null);
        Levels.Wait(0);
        Assert.Equal(0, Mission.triggerCount);
        Assert.Equal("SCORE: 1", Text("Score"));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<shotFlight>());
        Queue("D", ring, null);
        Levels.Wait(0);
        Assert.True(ring == null);
        // 5010 spawns, five per frame, pass 5000 live objects while the queue still drains to
        // zero.
        for (int i = 0; i < 5010; i++)
        {
            Queue("FExplosions/ExplosionA", Ship.gameObject, null);
            if (i % 5 == 4) Levels.Wait(0);
        }
        Assert.Equal(0, Mission.triggerCount);
    }

    [Fact]
    public void Destroyed_ship_fails_the_mission_ends_it_20_on_and_the_data_is_read_again()
    {
        Start("mission\ti\t1");
        Launch();
        Levels.Wait(8.5f);
        GameObject wall = UnityEngine.Object.FindObjectsOfType<Collider>().First(c => c.radius == 1).gameObject;
        for (int i = 0; i < 3; i++) Queue("C", Ship.gameObject, wall);
        Levels.Wait(0);
        Assert.Equal("MISSION FAILED", Text("Status"));
        Assert.False(shipFlight.incontrol || shipFlight.camfollow);
        int step = Enumerable.Range(0, starData.mDetails.GetLength(1)).First(s => starData.mDetails[1, s].cmd == "END");
        // A failed mission moves its END step to 20 units past the ship's z; once the mission ends
        // the data is read again, so that step loses END.
        Assert.Equal(Ship.position.z + 20, starData.mDetails[1, step].t, 1);
        Levels.Wait(4.5f);
        Assert.Equal(new[] { "sound vEject at volume 1", "ad: interstitial shown", "level 1" }, said.TakeLast(3));
        Assert.NotEqual("END", starData.mDetails[1, step].cmd);
    }

    [Fact]
    public void Settings_fall_back_to_the_first_language_and_save_no_value_left_alone()
    {
        Start("language\ts\tKlingon");
        Click(752, 432);
        Levels.Wait(0.1f);
        // Leaving at once saves nothing; the unknown language stays stored but the texts come from
        // the first one.
        Click(100, 80);
        Assert.Equal("Klingon", PlayerPrefs.GetString("language"));
        Assert.False(PlayerPrefs.HasKey("ctrl") || PlayerPrefs.HasKey("volume") || PlayerPrefs.HasKey("difficulty"));
        Assert.StartsWith("Pilot, fly", starData.mTexts[0]);
    }

    [Fact]
    public void Data_loads_as_Mission_and_Menu_index_it_and_reset_undoes_an_edit()
    {
        Start("language\ts\tDeutsch");
        starData.MEntry first = starData.mDetails[0, 0];
        Assert.Equal((10f, "ADD", "Ring", 60f, "WAY1"), (first.t, first.cmd, first.obj, first.z, first.action));
        Assert.Equal("RST", starData.mBriefs[0, 4].cmd);
        Assert.Equal(float.MaxValue, starData.mDetails[49, starData.mDetails.GetLength(1) - 1].t);
        Assert.Equal(1, starData.maxmission);
        Assert.StartsWith("Pilot, fliegen", starData.mTexts[0]);
        first.cmd = "END";
        starData.resetMissions();
        Assert.Equal("ADD", starData.mDetails[0, 0].cmd);
    }

    [Fact]
    public void TinyXmlReader_reads_closing_tags_and_stops_at_the_ending_tag()
    {
        TinyXmlReader reader = new TinyXmlReader("<a><b> 5 </b></a><c>x</c>");
        Assert.True(reader.Read("a") && reader.Read("a"));
        Assert.Equal(("b", "5", true), (reader.tagName, reader.content, reader.isOpeningTag));
        Assert.True(reader.Read("a"));
        Assert.Equal(("b", false), (reader.tagName, reader.isOpeningTag));
        // Reading stops with false at </a>, so <c> is never reached.
        Assert.False(reader.Read("a"));
        Assert.Equal("a", reader.tagName);
    }
}

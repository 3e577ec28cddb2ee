// Plain stand-ins for two outside services that cannot be had here: the interstitial ad network and
// the online high-score server. No network: each prints what it does.
using System.Collections.Generic;
using UnityEngine;

public static class AdService
{
    public static void ShowInterstitial()
    {
        Engine.output("ad: interstitial shown");
    }
}

/// <summary>Keeps the posted entries in memory, a list a table.</summary>
public static class HighScoreServer
{
    public static readonly Dictionary<int, List<KeyValuePair<string, int>>> tables = new Dictionary<int, List<KeyValuePair<string, int>>>();

    public static void Post(int table, string name, int score, bool showTable)
    {
        if (!tables.ContainsKey(table)) tables[table] = new List<KeyValuePair<string, int>>();
        tables[table].Add(new KeyValuePair<string, int>(name, score));
        Engine.output("score posted to table " + table + ": " + name + " " + score);
        if (showTable) foreach (KeyValuePair<string, int> entry in tables[table]) Engine.output("  " + entry.Key + " " + entry.Value);
    }
}

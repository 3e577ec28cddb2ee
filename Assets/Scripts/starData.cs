using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The game's shared state: the mission data read from Resources/missions with TinyXmlReader, the
/// stored progress and the player's name. Lives on level 0 and is kept across levels.
/// </summary>
public class starData : MonoBehaviour {

	public class MBrief {
		public float t;
		public string cmd, obj;
		public float x, y, z;
	}

	/// <summary>
	/// A class, not a struct: Mission edits the entry it reads when the ship is destroyed.
	/// </summary>
	public class MEntry : MBrief {
		public string action;
	}

	public static starData Instance;
	public static MEntry[,] mDetails;
	public static MBrief[,] mBriefs;
	public static string[] mTexts;
	public static string[] langs;
	public static int numlangs;
	public static int mission = 0;
	public static int levelmission = 0;
	// The highest mission number in the data below the battle, 49.
	public static int maxmission = 0;
	public static string playername = "StarPilot";
	public static bool gameActive = false;
	public static bool showsettings = false;
	// The entry that fills the steps past a script's end: it never runs.
	static readonly string never = float.MaxValue.ToString(CultureInfo.InvariantCulture) + ",,,0,0,0";

	void Awake () {
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
		levelmission = PlayerPrefs.GetInt("mission");
		playername = PlayerPrefs.HasKey("playername") ? PlayerPrefs.GetString("playername") : "StarPilot";
		resetMissions();
		gameActive = true;
		Application.LoadLevel(1);
	}

	void Update () {
		if (showsettings) {
			showsettings = false;
			Application.LoadLevel(3);
		}
	}

	void OnLevelWasLoaded (int level) {
		resetMissions();
	}

	/// <summary>
	/// Reads the data again, undoing Mission's edits. Texts come in the stored language, else the first.
	/// Every step of the arrays holds an entry; those past a script's end never run.
	/// </summary>
	public static void resetMissions () {
		TinyXmlReader reader = new TinyXmlReader(((TextAsset)Resources.Load("missions")).text);
		string lang = PlayerPrefs.GetString("language");
		List<MEntry>[] briefs = new List<MEntry>[50], scripts = new List<MEntry>[50];
		mTexts = new string[50];
		int m = 0, steps = 0;
		maxmission = 0;
		while (reader.Read("missions")) {
			if (!reader.isOpeningTag) continue;
			switch (reader.tagName) {
			case "langs":
				langs = reader.content.Split(',');
				numlangs = langs.Length;
				if (System.Array.IndexOf(langs, lang) < 0) lang = langs[0];
				break;
			case "n":
				m = int.Parse(reader.content);
				if (m < 49 && m > maxmission) maxmission = m;
				break;
			case "brief":
			case "script":
				List<MEntry> rows = new List<MEntry>();
				foreach (string row in reader.content.Split('\n')) rows.Add(readEntry(row));
				if (reader.tagName == "brief") briefs[m] = rows; else scripts[m] = rows;
				if (rows.Count > steps) steps = rows.Count;
				break;
			default:
				if (reader.tagName == lang) mTexts[m] = reader.content;
				break;
			}
		}
		mBriefs = new MBrief[50, steps + 2];
		mDetails = new MEntry[50, steps + 2];
		for (m = 0; m < 50; m++) {
			if (mTexts[m] == null) mTexts[m] = string.Empty;
			for (int s = 0; s < steps + 2; s++) {
				mBriefs[m, s] = briefs[m] != null && s < briefs[m].Count ? briefs[m][s] : readEntry(never);
				mDetails[m, s] = scripts[m] != null && s < scripts[m].Count ? scripts[m][s] : readEntry(never);
			}
		}
	}

	// A row is "t,cmd,obj,x,y,z" and, in a mission script, the action.
	static MEntry readEntry (string row) {
		string[] f = row.Trim().Split(',');
		MEntry e = new MEntry();
		e.t = float.Parse(f[0], CultureInfo.InvariantCulture);
		e.cmd = f[1];
		e.obj = f[2];
		e.x = float.Parse(f[3], CultureInfo.InvariantCulture);
		e.y = float.Parse(f[4], CultureInfo.InvariantCulture);
		e.z = float.Parse(f[5], CultureInfo.InvariantCulture);
		e.action = f.Length > 6 ? f[6] : string.Empty;
		return e;
	}

	public void ShowInterAd () {
		AdService.ShowInterstitial();
	}

	/// <summary>
	/// Posts the player's name and score to the online high-score table.
	/// </summary>
	public static void PostScore (int score, int table, bool showTable) {
		HighScoreServer.Post(table, playername, score, showTable);
	}
}

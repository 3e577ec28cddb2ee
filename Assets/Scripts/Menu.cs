/*
 * Runs the main menu and the animated mission briefing. While no briefing is running, Update
 * checks each mouse click against the menu textures. A click can quit, open a web page, show
 * settings, start the briefing or load scene 2 for a battle. Update also lays out the logo again
 * when the screen orientation changes. Choosing the mission hides the menu and turns on briefing
 * mode. From then on, each frame advances a timer, runs the due commands from the starData.mBriefs
 * script, moves spawned objects and types the mission text until a click loads scene 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu : MonoBehaviour
{

    public GUIText titleText;
    public GUIText briefText;

    public GUIText startText;
    public GUITexture guiQuit;
    public GUITexture guiMore;
    public GUITexture guiFacebook;
    public GUITexture guiRate;
    public GUITexture guiLogo;
    public GUITexture guiSettings;
    public GUITexture guiMission;
    public GUITexture guiBattle;

    // TYPEER
    public AudioClip typeSound;

    /// <summary>
    /// Seconds per character: character n is typed once typetime exceeds n * typeSpeed.
    /// </summary>
    public float typeSpeed = 0.1f;


    // Menu vars
    private bool briefing;
    /// <summary>
    /// Seconds since the briefing began; doCommands compares it with each command's t, and RST sets
    /// it back to zero.
    /// </summary>
    private float bTimer;
    /// <summary>
    /// Index of the next unprocessed command in the current mission's row of starData.mBriefs.
    /// </summary>
    private int sPos;

    /// <summary>
    /// Number of characters of the mission text typed so far.
    /// </summary>
    private int curchar;
    private float typetime;
    /// <summary>
    /// A value below 50 is written to the saved "mission" preference in Start; the default of 99
    /// leaves that preference alone.
    /// </summary>
    public int forcemission = 99;
    /// <summary>
    /// Maps a spawned GameObject to its velocity per second, which doMoves applies each frame.
    /// </summary>
    private Hashtable mVels = new Hashtable();
    /// <summary>
    /// Maps a resource name to its spawned instance, so each name tracks one object; a second ADD
    /// of the same name replaces the entry and leaves the old object untracked.
    /// </summary>
    private Hashtable mObjs = new Hashtable();
    /// <summary>
    /// Orientation used for the last layout; Update redoes the layout when the screen's orientation
    /// no longer matches it.
    /// </summary>
    private ScreenOrientation myOrientation;

    // Use this for initialization
    void Start()
    {
        menuArrange();
        // disable this in release!
        if (forcemission < 50)
        {
            PlayerPrefs.SetInt("mission", forcemission);
            PlayerPrefs.Save();
        }

        if (starData.levelmission > starData.maxmission)
        {
            titleText.text = "ALL MISSIONS COMPLETE!";
        }

        if (PlayerPrefs.HasKey("volume"))
        {
            AudioListener.volume = PlayerPrefs.GetFloat("volume");
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Define exit key for Android
        if (briefing)
        {
            // The timer advances before doCommands so that commands due this frame run in this
            // frame.
            bTimer += Time.deltaTime;
            doCommands();
            doMoves();
            doTyping();
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
            {
                Debug.Log("QUIT");
                Application.Quit();
            }

            // Mouse Pressed
            if (Input.GetMouseButtonDown(0) && starData.gameActive)
            {

                if (guiQuit.GetScreenRect().Contains(Input.mousePosition))
                {
                    Application.Quit();
                }
                else if (guiMore.GetScreenRect().Contains(Input.mousePosition))
                {
                    Application.OpenURL("http://www.gamestudio.example");
                }
                else if (guiFacebook.GetScreenRect().Contains(Input.mousePosition))
                {
                    Application.OpenURL("http://facebook.com/examplegamestudio");
                }
                else if (guiRate.GetScreenRect().Contains(Input.mousePosition))
                {
                    Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.starmission1");
                }
                else if (guiSettings.GetScreenRect().Contains(Input.mousePosition))
                {
                    starData.showsettings = true;
                }
                else if (guiMission.GetScreenRect().Contains(Input.mousePosition))
                {
                    // The Mission button briefs the current level mission; the clamp in
                    // setupBriefing keeps it within range.
                    starData.mission = starData.levelmission;
                    setupBriefing();
                }
                else if (guiBattle.GetScreenRect().Contains(Input.mousePosition))
                {
                    // The Battle button stores mission 49 and loads scene 2 directly, with no
                    // briefing.
                    starData.mission = 49;
                    Application.LoadLevel(2);
                }

            }
            if (Screen.orientation != myOrientation)
            {
                menuArrange();
            }
        }
    }

    void menuArrange()
    {
        myOrientation = Screen.orientation;

        // arrange logo
        float ratio = (float)guiLogo.texture.width / guiLogo.texture.height;
        int logoWidth = (int)(Screen.width * 0.6); // original logo width as BASE!!
        int logoHeight = (int)(logoWidth / ratio);
        // An 800-pixel screen gives a 480-wide logo, and a 4:1 texture makes it 120 high, centred
        // by an inset at (-240, -60).
        if (logoWidth < 670)
        { // Original width
            // The inset is set only when the computed width is under 670 pixels; on wider screens
            // the logo keeps its existing inset.
            guiLogo.pixelInset = new Rect(logoWidth / 2 * -1, logoHeight / 2 * -1, logoWidth, logoHeight);
        }

    }
    // Briefing stuff


    void setupBriefing()
    {
        guiLogo.enabled = false;
        guiQuit.enabled = false;
        guiMore.enabled = false;
        guiFacebook.enabled = false;
        guiRate.enabled = false;
        guiSettings.enabled = false;
        guiMission.enabled = false;
        guiBattle.enabled = false;

        titleText.text = "MISSION BRIEF";

        Camera.mainCamera.transform.LookAt(new Vector3(0, 0, 0));

        startText.text = string.Empty;
        briefing = true;
        Voice.speak = "YourMission";

        // Clamps the mission so that the later lookups in mTexts and mBriefs stay within the last
        // mission.
        if (starData.mission > starData.maxmission)
        {
            starData.mission = starData.maxmission;
        }

    }
    // Typer exclusive
    void doTyping()
    {

        if (curchar < starData.mTexts[starData.mission].Length)
        { // include idle after typed (save time)
            // With typeSpeed 0.1, the fourth character (curchar 3) appears once typetime passes
            // 0.3; at most one character is typed per frame.
            if (curchar * typeSpeed < typetime)
            {
                briefText.text += starData.mTexts[starData.mission].Substring(curchar, 1);

                // play type sound
                // Spaces and control characters are typed silently.
                if (starData.mTexts[starData.mission][curchar] > 32) AudioSource.PlayClipAtPoint(typeSound, Camera.main.transform.position);

                curchar++;
            }
            typetime += Time.deltaTime;
        }
        else
        {
            // Shown only after the whole text has been typed; from then on, a click loads scene 2.
            startText.text = "<color=#ffffff >START</color>";
            if (Input.GetMouseButtonDown(0))
            {
                Application.LoadLevel(2);
            }

        }
    }
    void doMoves()
    {
        foreach (DictionaryEntry move in mVels)
        {
            ((GameObject)move.Key).transform.position += ((Vector3)move.Value) * Time.deltaTime;
        }

    }
    void doCommands()
    {

        // Runs every command whose time has passed, possibly several in one frame, so the commands
        // in a row must be ordered by t.
        while (starData.mBriefs[starData.mission, sPos].t < bTimer)
        {

            starData.MBrief m = starData.mBriefs[starData.mission, sPos];
            Debug.Log("Process: " + m.cmd + m.obj);

            switch (m.cmd)
            {
                case "ADD":
                    // Spawns the named resource at (x, y, z) with no rotation and stores the
                    // instance under that name.
                    mObjs[m.obj] = Instantiate(Resources.Load(m.obj), new Vector3(m.x, m.y, m.z), Quaternion.Euler(0, 0, 0)) as GameObject;

                    break;
                case "ROT":
                    ((GameObject)mObjs[m.obj]).transform.rotation = Quaternion.Euler(m.x, m.y, m.z);

                    break;
                case "MOV":
                    // Sets the object's velocity; a later MOV for the same object replaces it.
                    mVels[mObjs[m.obj]] = new Vector3(m.x, m.y, m.z);
                    break;
                case "DEL":
                    // Stops the movement, destroys the object and drops its name, so later
                    // commands can ADD it again.
                    if (mVels.ContainsKey(mObjs[m.obj]))
                    {
                        mVels.Remove(mObjs[m.obj]);
                    }
                    Destroy((GameObject)mObjs[m.obj]);

                    mObjs.Remove(m.obj);
                    break;
                case "RST":
                    bTimer = 0;
                    // Set to -1 so the increment below brings it to 0; with bTimer also at 0, the
                    // script starts again from its first command.
                    sPos = -1;
                    break;
                default:
                    break;
            }
            sPos++;
        }

    }

}

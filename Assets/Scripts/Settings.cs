/*
 * Settings screen. Start loads saved volume, difficulty, language, control scheme and player name,
 * with defaults of 1, 0.3, the first language and 0. OnGUI draws immediate-mode controls and
 * writes each changed value to PlayerPrefs at once, and Update returns to scene 1 when the back
 * texture is clicked. Mission.Awake reads "volume" and enemyFlight reads "difficulty".
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    private float volume;
    private float difficulty;
    private int myLang;
    private int ctrl;
    private int toolbarInt = 0;
    private Vector2 scrollViewVector = Vector2.zero;
    private int guiWidth = 300;

    public GUITexture guiBack;
    public Texture[] toolbarControl = new Texture[2];
    public Texture guiVolume;
    public Texture guiDifficulty;
    public Texture guiLanguage;
    private string myName = "StarPilot";

    // Use this for initialization
    void Start()
    {
        // x is an integer aspect ratio: a 256×128 texture gives 2. On a 400-pixel-wide screen, y1
        // = 120 and y2 = 60, so the inset becomes (0,−60,120,60); from 427 pixels up, y1 ≥ 128 and
        // the inset is kept.
        int x = (guiBack.texture.width / guiBack.texture.height);
        int y1 = (int)(Screen.width * 0.3f);
        int y2 = y1 / x;

        if (y1 < 128)
        {
            guiBack.pixelInset = new Rect(0, (y2 * -1), y1, y2);
        }

        if (PlayerPrefs.HasKey("volume"))
        {
            volume = PlayerPrefs.GetFloat("volume");
        }else
        {
            volume = 1;
        }

        if(PlayerPrefs.HasKey("difficulty"))
        {
            difficulty = PlayerPrefs.GetFloat("difficulty");
        }else
        {
            difficulty = 0.3f;
        }

        if(PlayerPrefs.HasKey("language"))
        {
            string m = PlayerPrefs.GetString("language");
            myLang = 0;
            int l=0;
            while(l<starData.numlangs)
            {
                // l is post-incremented, so l−1 is the matching index. The last match wins, and an
                // unknown name leaves 0.
                if(starData.langs[l++]==m)
                {
                    myLang = l - 1;
                }
            }
        }else
        {
            myLang = 0;
        }

        if(PlayerPrefs.HasKey("ctrl"))
        {
            // ctrl keeps its default of 0 when no key is saved, so the toolbar starts on the first
            // control.
            ctrl = PlayerPrefs.GetInt("ctrl");
            toolbarInt = ctrl;
        }else
        {
            toolbarInt = 0;
        }
        myName = starData.playername;

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (guiBack.GetScreenRect().Contains(Input.mousePosition))
            {
                Application.LoadLevel(1);
            }
        }
    }

    void OnGUI()
    {
        guiWidth = Screen.width - 60;
        // Any edit is saved right away and copied to starData.playername.
        string name = GUI.TextField(new Rect((int)(Screen.width*0.6), 20, (int)(Screen.width*0.35), 25), myName);
        if (name != myName)
        {
            myName = name;
            PlayerPrefs.SetString("playername", name);
            PlayerPrefs.Save();
            starData.playername = name;
        }

        // The content is 400 pixels tall, so the view scrolls on short screens.
        scrollViewVector = GUI.BeginScrollView(new Rect(10, 74, Screen.width - 20, Screen.height - 84), scrollViewVector, new Rect(0, 0, Screen.width - 50, 400));
        toolbarInt = GUI.Toolbar(new Rect(0, 0, guiWidth, 128), toolbarInt, toolbarControl);
        if (toolbarInt != ctrl)
        {
            ctrl = toolbarInt;
            PlayerPrefs.SetInt("ctrl",ctrl);
            PlayerPrefs.Save();
        }

        GUI.Label(new Rect(0, 140, 64, 64), guiVolume);
        float n = GUI.HorizontalSlider(new Rect(70, 170, guiWidth-70, 32), volume, 0.0f, 1.0f);
        if(n!=volume)
        {
            volume = n;
            PlayerPrefs.SetFloat("volume",volume);
            PlayerPrefs.Save();
        }

        GUI.Label(new Rect(0, 210, 64, 64), guiDifficulty);
        // The range is 0.2 to 0.5; enemyFlight uses this value as the chance that an enemy hunts
        // the player.
        float d = GUI.HorizontalSlider(new Rect(70, 240, guiWidth-70, 32), difficulty, 0.2f, 0.5f);
        if (d != difficulty)
        {
            difficulty = d;
            PlayerPrefs.SetFloat("difficulty", difficulty);
            PlayerPrefs.Save();
        }

        GUI.Label(new Rect(0, 280, 64, 64), guiLanguage);
        string[] gString = new string[starData.numlangs];
        for(int l=0;l<starData.numlangs;l++)
        {
            gString[l]=starData.langs[l];
        }
        // Four languages per row; a new choice is stored by its name, not its index.
        int lang=GUI.SelectionGrid(new Rect(70,280,guiWidth-70,128),myLang,gString,4);
        if(lang!=myLang)
        {
            myLang=lang;
            PlayerPrefs.SetString("language",starData.langs[myLang]);
            PlayerPrefs.Save();
        }

        GUI.EndScrollView();
    }
}

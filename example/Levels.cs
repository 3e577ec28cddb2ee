// The host's part that a Unity scene would hold: the objects of each level with the fields that the
// scenes give them, and the prefabs. Textures and clips are blank placeholders.
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Length of every frame that Wait runs: Wait(1) gives 50 frames, and Wait(0.03) gives 2, since
    /// 0.03 / 0.02 is 1.5 and the loop runs while i is below it.
    /// </summary>
    public const float step = 0.02f;
    /// <summary>
    /// Layer numbers for the player, its shots, enemies and their shots; Prefabs tells Physics to
    /// skip the pairs that must not hit each other.
    /// </summary>
    const int ship = 8, shipShots = 9, enemies = 10, enemyShots = 11;

    /// <summary>Reads the stored prefs and starts at level 0, as the game does.</summary>
    public static void Start(string prefsFile)
    {
        // Load clears the prefs and reads the file only if it exists, so with no file starData
        // starts from mission 0 under the name StarPilot.
        PlayerPrefs.Load(prefsFile);
        // Builds level 0 at once, but starData's Awake and Start run only on the first Tick, so
        // level 1 appears after the first Wait.
        Engine.Start(Build);
    }

    /// <summary>Runs frames at the fixed step for the given seconds, at least one.</summary>
    public static void Wait(float seconds)
    {
        // The i == 0 test makes Wait(0) run exactly one frame, which is how a click, key or typed
        // text from the host gets seen; after a quit the loop still counts but runs no frame.
        for (int i = 0; i == 0 || i < seconds / step; i++) if (!Engine.quit) Engine.Tick(step);
    }

    /// <summary>
    /// Called by Engine with the level number, after SwitchLevel has taken out every object not
    /// kept; levels other than 0 to 3 build nothing.
    /// </summary>
    static void Build(int level)
    {
        switch (level)
        {
            case 0:
                // starData is made only here: its Awake keeps it across levels and its Start loads
                // level 1.
                new GameObject("starData").AddComponent<starData>();
                // Prefabs are registered once; Resources.Add takes each out of the scene without
                // marking it destroyed, so they neither tick nor collide and a level switch does
                // not remove them.
                Prefabs();
                break;
            case 1:
                Camera(new Vector3(0, 1, -8));
                Menu menu = new GameObject("Menu").AddComponent<Menu>();
                menu.titleText = Text("Title", 0.5f, 0.95f, "MAIN MENU");
                menu.briefText = Text("Brief", 0.1f, 0.7f, "");
                menu.startText = Text("Start", 0.5f, 0.2f, "");
                menu.guiLogo = Button("Logo", 0.5f, 0.75f, 512, 128);
                menu.guiMission = Button("Mission", 0.5f, 0.45f, 256, 64);
                menu.guiBattle = Button("Battle", 0.5f, 0.28f, 256, 64);
                menu.guiQuit = Button("Quit", 0.06f, 0.1f, 64, 64);
                menu.guiMore = Button("More", 0.7f, 0.1f, 64, 64);
                menu.guiFacebook = Button("Facebook", 0.8f, 0.1f, 64, 64);
                menu.guiRate = Button("Rate", 0.9f, 0.1f, 64, 64);
                menu.guiSettings = Button("Settings", 0.94f, 0.9f, 64, 64);
                menu.typeSound = new AudioClip("Type");
                Voice();
                break;
            case 2:
                Camera(new Vector3(0, 2, -6));
                // On the ship layer, so the player's own shots pass through it.
                GameObject player = new GameObject("Player") { layer = ship };
                player.AddComponent<Collider>();
                shipFlight flight = player.AddComponent<shipFlight>();
                flight.turnSpeed = 30;
                flight.camLook = new GameObject("CamLook").transform;
                flight.camLook.position = new Vector3(0, 0, 5);
                flight.camLook.parent = player.transform;
                flight.cleanup = new GameObject("Cleanup");
                // A trigger far behind the start; being a trigger, whatever touches it gets the
                // trigger messages rather than OnCollisionEnter.
                flight.cleanup.transform.position = new Vector3(0, 0, -100);
                flight.cleanup.AddComponent<Collider>().radius = 8;
                flight.cleanup.GetComponent<Collider>().isTrigger = true;
                flight.cleanup.AddComponent<cleanup>();
                GameObject zone = new GameObject("LaunchZone") { tag = "stopcamctl" };
                zone.AddComponent<Collider>().radius = 6;
                zone.GetComponent<Collider>().isTrigger = true;
                zone.AddComponent<AudioSource>().clip = new AudioClip("Launch");
                zone.AddComponent<LaunchSec>();
                Mission mission = new GameObject("Mission").AddComponent<Mission>();
                mission.playerTrans = player.transform;
                mission.debugText = Text("Score", 0.05f, 0.95f, "");
                mission.statusText = Text("Status", 0.5f, 0.6f, "");
                mission.hudHull = Text("Hull", 0.9f, 0.95f, "");
                mission.hudX = Button("PitchMarker", 1, 0.5f, 16, 16);
                mission.hudY = Button("YawMarker", 0.5f, 0, 16, 16);
                // The markers start at 2,2, past the 0..1 screen range, so they lie off screen as
                // built.
                mission.hudTarget = Button("TargetMarker", 2, 2, 32, 32);
                mission.hudWaypoint = Button("WaypointMarker", 2, 2, 32, 32);
                Voice();
                break;
            case 3:
                Settings settings = new GameObject("Settings").AddComponent<Settings>();
                settings.guiBack = Button("Back", 0, 1, 256, 128);
                // Replaces the centred inset that Button gave: a 128 by 64 area reaching right and
                // down from the top-left corner, smaller than the 256 by 128 texture.
                settings.guiBack.pixelInset = new Rect(0, -64, 128, 64);
                // Two images, so Toolbar's grid has two cells in one row.
                settings.toolbarControl = new[] { new Texture(256, 128), new Texture(256, 128) };
                settings.guiVolume = settings.guiDifficulty = settings.guiLanguage = new Texture(64, 64);
                break;
        }
    }

    static void Prefabs()
    {
        Prefab("shot", shipShots, 0.2f).AddComponent<shotFlight>();
        Prefab("eshot", enemyShots, 0.2f).AddComponent<shotFlight>();
        Prefab("Enemy", enemies, 0.5f).AddComponent<enemyFlight>();
        Prefab("Asteroid", 0, 0.5f).AddComponent<rotateRandom>();
        Prefab("Tunnel", 0, 1);
        GameObject ring = Prefab("Ring", 0, 1.5f);
        ring.GetComponent<Collider>().isTrigger = true;
        ring.AddComponent<rotate>();
        ring.AddComponent<AudioSource>().clip = new AudioClip("Ring");
        GameObject pickup = Prefab("Pickup", 0, 0.5f);
        pickup.GetComponent<Collider>().isTrigger = true;
        pickup.AddComponent<throb>();
        // Empty objects under the remaining paths the game loads, so Resources.Load finds them
        // before it searches the Resources folder.
        foreach (string path in new[] { "Explosions/ExplosionA", "Explosions/Shockwave", "Explosions/ShockFlame", "Craft" }) Resources.Add(path, new GameObject(path));
        // The ignored pairs: ship with its own shots, shots with shots, enemies with enemy shots,
        // and enemy shots with each other.
        Physics.IgnoreLayerCollision(ship, shipShots);
        Physics.IgnoreLayerCollision(shipShots, shipShots);
        Physics.IgnoreLayerCollision(enemies, enemyShots);
        Physics.IgnoreLayerCollision(enemyShots, enemyShots);
    }

    static GameObject Prefab(string path, int layer, float radius)
    {
        GameObject prefab = new GameObject(path) { layer = layer };
        prefab.AddComponent<Collider>().radius = radius;
        Resources.Add(path, prefab);
        return prefab;
    }

    static void Camera(Vector3 position)
    {
        new GameObject("Camera").AddComponent<Camera>().transform.position = position;
    }

    static void Voice()
    {
        GameObject voice = new GameObject("Voice");
        voice.AddComponent<AudioSource>();
        voice.AddComponent<Voice>();
    }

    static GUIText Text(string name, float x, float y, string text)
    {
        GUIText guiText = new GameObject(name).AddComponent<GUIText>();
        guiText.transform.position = new Vector3(x, y, 0);
        guiText.text = text;
        return guiText;
    }

    /// <summary>A GUITexture centred on a screen place (0..1) with a blank texture of the given size.</summary>
    static GUITexture Button(string name, float x, float y, int width, int height)
    {
        GUITexture texture = new GameObject(name).AddComponent<GUITexture>();
        texture.transform.position = new Vector3(x, y, 0);
        texture.texture = new Texture(width, height);
        // Centres the image on the position: a 256 by 64 button gets an inset from -128,-32, and
        // integer division makes an odd width of 65 start at -32.
        texture.pixelInset = new Rect(-width / 2, -height / 2, width, height);
        return texture;
    }
}

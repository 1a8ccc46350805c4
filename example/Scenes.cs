// The game's three scenes, built from the project's own components as the scene files would hold
// them, and registered by build index: 0 splash, 1 menu, 2 game.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnitySampleAssets._2D;

/// <summary>
/// Builds each scene by hand. Register places these builders in SceneManager.scenes at the indexes
/// that LoadScene and the checks use, and it must run before any scene loads.
/// </summary>
public static class Scenes
{
    /// <summary>The layer of the platforms, the player's ground.</summary>
    public const int Ground = 8;
    /// <summary>
    /// Each entry gives one platform prefab its ground width, in order, so Platform i gets
    /// PlatformLengths[i].
    /// </summary>
    public static readonly float[] PlatformLengths = { 21, 7, 4, 10, 7, 21, 7 };

    public static void Register()
    {
        SceneManager.scenes[0] = Splash;
        SceneManager.scenes[1] = Menu;
        SceneManager.scenes[2] = Game;
    }

    /// <summary>
    /// With no parent the object stays at the root; with one, x and y are offsets from the parent,
    /// and z is always 0.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// A trigger box makes Coin and DeathZone receive OnTriggerEnter2D instead of blocking the
    /// player.
    /// </summary>
    static void Box(GameObject go, float width, float height, bool trigger = false)
    {
        var box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    /// <summary>A private serialized field, set as a scene file sets it.</summary>
    static void Serialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// The coin's trigger box is 0.5 square, and the Coin keeps its default value of 1.
    /// </summary>
    static GameObject NewCoin(string name, float x, float y, GameObject parent)
    {
        var coin = Obj(name, x, y, parent);
        Box(coin, 0.5f, 0.5f, true);
        coin.AddComponent<Coin>();
        return coin;
    }

    static void Splash()
    {
        Obj("GlobalGameSettings").AddComponent<GlobalGameSettings>();
        Obj("InitGame").AddComponent<InitGame>();
        Obj("InvokeScene").AddComponent<InvokeScene>();
    }

    static void Menu()
    {
        var manager = Obj("PageManager").AddComponent<PageManager>();
        // There are five pages because the menu slides in page 1 or page 4. Page 0 starts at x 0
        // and the rest wait one screen width to the right.
        var pages = new Page[5];
        for (int i = 0; i < pages.Length; i++)
            pages[i] = new Page { objPage = Obj("Page" + i, i == 0 ? 0 : Screen.width, 0, manager.gameObject), xFromCamera = 100, xSpeed = 50 };
        // Pages is private, so it is set by reflection. If the field is renamed, GetField returns
        // null and SetValue throws.
        Serialized(manager, "Pages", pages);
        manager.animPage = Obj("AnimPage").AddComponent<Animator>();
    }

    static void Game()
    {
        var help = Obj("HelpImage");
        // The help image starts hidden with AddForse off; the "help" click is what enables
        // AddForse.
        help.SetActive(false);
        help.AddComponent<AddForse>().enabled = false;

        var death = Obj("DeathEffect");
        // Marked as a prefab because it is only copied, as DeathPrefab, when the player dies.
        death.isPrefab = true;
        death.AddComponent<Rigidbody2D>();
        death.AddComponent<ParticleSystemRenderer>();
        var order = death.AddComponent<ParticleSortingOrder>();
        order.layer = "Effects";
        order.order = 5;

        var settings = Obj("GlobalSceneSettings").AddComponent<GlobalSceneSettings>();
        settings.GamePlayCanvas = Obj("GamePlayCanvas");
        settings.GameOverCanvas = Obj("GameOverCanvas");
        settings.objHelpImage = help;
        settings.DeathPrefab = death;
        settings.Admob = Obj("AdMob").AddComponent<GoogleMobileAdsDemoScript>();

        var audio = Obj("AudioManager");
        // PlaySound matches sounds by object name, so these names must stay "Jump" and "boost".
        audio.AddComponent<AudioManager>().sounds = new[]
        {
            Obj("Jump", 0, 0, audio).AddComponent<AudioSource>(), Obj("boost", 0, 0, audio).AddComponent<AudioSource>()
        };

        // The player's box is 2 tall and centred at y 1, so its feet are at 0, level with the top
        // of the first platform (centre -0.5, height 1).
        var player = Obj("Player", 0, 1);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        Box(player, 1, 2);
        // The mask 1 << 8 selects layer 8 only, so every ground object must be on that layer.
        Serialized(player.AddComponent<PlatformerCharacter2D>(), "whatIsGround", (LayerMask)(1 << Ground));
        player.AddComponent<Platformer2DUserControl>();
        Obj("GroundCheck", 0, -1, player);
        Obj("CeilingCheck", 0, 1, player);
        // Centred at x 10 and 30 wide, the first platform runs from -5 to 25.
        var first = Obj("FirstPlatform", 10, -0.5f);
        first.layer = Ground;
        Box(first, 30, 1);

        // Platforms start at the spawn point and reach as far as their row's length.
        var spawnByDist = Obj("SpawnByDist", 20, -1, player).AddComponent<SpawnByDist>();
        spawnByDist.obj = new GameObject[PlatformLengths.Length];
        for (int i = 0; i < PlatformLengths.Length; i++)
        {
            var platform = spawnByDist.obj[i] = Obj("Platform" + i);
            platform.isPrefab = true;
            // Centring the ground at half the length makes it start at the platform's origin; for
            // length 21 the centre is 10.5 and it spans 0 to 21. Each platform's coin sits
            // mid-platform, 1 above.
            var ground = Obj("Ground", PlatformLengths[i] / 2, -0.5f, platform);
            ground.layer = Ground;
            Box(ground, PlatformLengths[i], 1);
            NewCoin("Coin", PlatformLengths[i] / 2, 1, platform);
        }

        var coin = NewCoin("CoinPrefab", 0, 0, null);
        coin.isPrefab = true;
        // The coin spawner rides 12 ahead of and 1 above the player, and copies the coin prefab.
        Obj("Spawn", 12, 1, player).AddComponent<Spawn>().obj = new[] { coin };

        var zone = Obj("DeathZone", 0, -10);
        // The zone spans y -11 to -9, and 1000000 wide so the whole run lies above it.
        Box(zone, 1000000, 2, true);
        zone.AddComponent<DeathZone>();

        for (int league = 1; league <= 3; league++)
        {
            // Each league object gets exactly one flag, matching its number.
            var byLeague = Obj("League" + league).AddComponent<SetActiveByLeage>();
            byLeague._1_ = league == 1;
            byLeague._2_ = league == 2;
            byLeague._3_ = league == 3;
        }
    }
}

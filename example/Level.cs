/*
 * Builds the objects of one jump level in code and wires the game scripts' public fields to one
 * another, so that a host can run frames over them. The constructor creates everything in a fixed
 * order: a hidden map with three respawn points, nine skins, the UI labels and screens, two
 * players that share one splash-particle prefab, a coin prefab and its spawner, the camera with
 * its swipe and follow scripts, and the main menu's play button. Character reads fields that the
 * constructor sets before calling it, so that order must hold. Nothing here runs Awake or Start;
 * Host.Frame does that later.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the part of a level scene: builds the objects of one jump level and sets their fields as
/// the scene sets them. The scripts do the rest once the host runs frames.
/// </summary>
public class Level
{
    public Transform[] respawnPoints = new Transform[3];
    public GameObject normalCharacter;
    public GameObject epicCharacter;
    public Material[] skins = new Material[9];
    public Renderer cube;
    public GameObject mainCamera;
    public Swipe swipe;
    public SmoothFollow follow;
    public CharacterType characterType;
    public CoinSpawner coinSpawner;
    public Text flipsLabel;
    public Text roundLabel;
    public Text coinLabel;
    public GameObject finishScreen;
    public GameObject adPrompt;
    public GameObject mainMenu;
    public GameObject homeButton;
    public GameObject touchTrigger;
    public UIactions playButton;
    public AudioClip splashSound = new AudioClip { name = "Splash" };
    public AudioClip coinSound = new AudioClip { name = "Coin" };
    /// <summary>
    /// Field initializers run before the constructor body, so these two colliders exist before any
    /// constructor object. Each sits on an object whose name and tag are the given string, ready to
    /// be handed to OnTriggerEnter.
    /// </summary>
    public Collider water = Tagged("Water");
    public Collider flipTrigger = Tagged("FlipTrigger");

    public Level()
    {
        GameObject map = new GameObject("Map0");
        // The map is switched off before anything is added, so its MapPlayerRespawn gets no Awake
        // until something activates the map.
        map.SetActive(false);
        for (int i = 0; i < respawnPoints.Length; i++)
        {
            respawnPoints[i] = new GameObject("Respawn" + i).transform;
            respawnPoints[i].parent = map.transform;
            // The map sits at the origin with no rotation, so local and world positions match:
            // Respawn0 is at y 20, Respawn1 at 21 and Respawn2 at 22.
            respawnPoints[i].position = new Vector3(0, 20 + i, 0);
        }
        // The array itself is handed over, not a copy, so later writes to respawnPoints are seen
        // by the map's script as well.
        map.AddComponent<MapPlayerRespawn>().thisMapRespawnPositions = respawnPoints;
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i] = new Material { name = "Skin" + i };
        }
        // The cube must exist before the players are built, because Character puts its object into
        // each MapSkinLoader.
        cube = new GameObject("Cube").AddComponent<Renderer>();

        finishScreen = Inactive("GameFinished");
        adPrompt = Inactive("PlayAd");
        flipsLabel = new GameObject("Flips").AddComponent<Text>();
        flipsLabel.transform.parent = new GameObject("FlipsPanel").transform;
        roundLabel = new GameObject("Round").AddComponent<Text>();
        // MakePrefab takes SplashParticles out of the scene list, so Host never awakens or updates
        // the DestroyParticle on it. The components added on the next lines are still copied into
        // every Instantiate clone.
        GameObject particles = Host.MakePrefab(new GameObject("SplashParticles"));
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<DestroyParticle>();
        // Character reads skins, cube, flipsLabel, roundLabel, finishScreen, adPrompt and both
        // sounds, which are all set above this line. The two players share that one particle
        // prefab.
        normalCharacter = Character("NormalPlayer", map, particles);
        epicCharacter = Character("EpicPlayer", map, particles);

        GameObject coin = Host.MakePrefab(Tagged("Coin").gameObject);
        // Instantiate keeps the original's active state, so every coin cloned from this prefab
        // also starts inactive.
        coin.SetActive(false);
        coin.AddComponent<DestroyCoin>();
        coinSpawner = new GameObject("CoinSpawner").AddComponent<CoinSpawner>();
        coinSpawner.CoinPrefab = coin;
        coinSpawner.coinSpawnLimit = 5;
        coinSpawner.normalMap = true;
        coinSpawner.space = 1;
        // Each limit is its own root object named Point at (x, y, 0); for example, leftStart is at
        // (-5, 5, 0).
        coinSpawner.leftStart = Point(-5, 5);
        coinSpawner.leftLimit = Point(5, 5);
        coinSpawner.lowerLimit = Point(0, 2);
        coinSpawner.heightLimit = Point(0, 15);

        characterType = new GameObject("CharacterType").AddComponent<CharacterType>();
        // The MainCamera tag is what lets Camera.main find this object's Camera. With the stub's
        // 100 pixels per unit, a screen point of (100, 100, 0) maps to (1, 26, -10) from this
        // position.
        mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        mainCamera.transform.position = new Vector3(0, 25, -10);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<Collider>();
        mainCamera.AddComponent<AudioSource>().clip = new AudioClip { name = "Jump" };
        swipe = mainCamera.AddComponent<Swipe>();
        swipe.force = 1000;
        swipe.NewX = 1;
        swipe.NewY = 1;
        swipe.lineR = mainCamera.AddComponent<LineRenderer>();
        swipe.spiderWebLimit = Point(0, 40);
        swipe.smokeExp = new AudioClip { name = "Smoke" };
        swipe.particleEffects = new[] { mainCamera.AddComponent<ParticleSystem>() };
        follow = mainCamera.AddComponent<SmoothFollow>();
        follow.difference = new Vector3(0, 5, -10);
        follow.startingRotation = new Vector3(10, 0, 0);
        follow.MIN_X = follow.MIN_Y = follow.MIN_Z = -100;
        follow.MAX_X = follow.MAX_Y = follow.MAX_Z = 100;
        characterType.camSwipe = mainCamera;
        characterType.smScript = follow;
        characterType.coinScript = new[] { coinSpawner };
        characterType.normalCharacter = normalCharacter;
        // The Animator comes from the one added in Character, so the players must be built before
        // this line.
        characterType.normalController = normalCharacter.GetComponent<Animator>();
        characterType.epicCharacter = epicCharacter;
        characterType.epicController = epicCharacter.GetComponent<Animator>();

        coinLabel = new GameObject("Coins").AddComponent<Text>();
        coinLabel.gameObject.AddComponent<CoinLoader>();
        mainMenu = new GameObject("MainMenu");
        homeButton = Inactive("HomeButton");
        touchTrigger = Inactive("TouchTrigger");
        playButton = new GameObject("PlayButton").AddComponent<UIactions>();
        // Setting parent keeps the world position, so the button stays at the origin under the
        // menu object.
        playButton.transform.parent = mainMenu.transform;
        playButton.mainMenu = mainMenu;
        playButton.homeButton = homeButton;
        playButton.touchTrigger = touchTrigger;
        playButton.smoothFollowScript = follow;
    }

    /// <summary>
    /// Builds one inactive player from the level's shared fields and gives it two CheckFlips
    /// triggers. The static trigger is a separate root object that only holds the player's
    /// transform. The rotating trigger is parented to the player, which makes it the player's child
    /// 0, and it writes to the flips label. NoRagColCheck is linked to the rotating trigger, not
    /// the static one.
    /// </summary>
    GameObject Character(string name, GameObject map, GameObject particles)
    {
        GameObject character = new GameObject(name);
        // While the player is inactive, its own components and its rotating-trigger child get no
        // Awake or Start, and SendMessage to any of them returns without calling anything.
        character.SetActive(false);
        character.AddComponent<Rigidbody>();
        character.AddComponent<Collider>();
        character.AddComponent<Animator>();
        MapSkinLoader skinLoader = character.AddComponent<MapSkinLoader>();
        skinLoader.allMaps = new[] { map };
        skinLoader.allMaterials = skins;
        skinLoader.allCubeObjects = new[] { cube.gameObject };

        CheckFlips staticTrigger = new GameObject(name + "StaticTrigger").AddComponent<CheckFlips>();
        staticTrigger.isStaticTrigger = true;
        staticTrigger.playerTransform = character.transform;
        CheckFlips rotatingTrigger = new GameObject(name + "RotatingTrigger").AddComponent<CheckFlips>();
        rotatingTrigger.transform.parent = character.transform;
        rotatingTrigger.flipsText = new[] { flipsLabel };

        NoRagColCheck noRag = character.AddComponent<NoRagColCheck>();
        noRag.audSource = character.AddComponent<AudioSource>();
        noRag.splashSound = splashSound;
        noRag.coinSound = coinSound;
        noRag.checkFlipsScript = rotatingTrigger;
        noRag.gameFinishedUI = finishScreen;
        noRag.playAdUI = adPrompt;
        noRag.particles = particles;
        noRag.roundTxt = roundLabel;
        return character;
    }

    /// <summary>
    /// The object is deactivated before any frame runs, so its behaviours get no Awake until
    /// something activates it.
    /// </summary>
    static GameObject Inactive(string name)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Each call adds a new active root object named Point that holds only a Transform.
    /// </summary>
    static Transform Point(float x, float y)
    {
        Transform point = new GameObject("Point").transform;
        point.position = new Vector3(x, y, 0);
        return point;
    }

    /// <summary>
    /// The object is named after its tag, and the collider is returned rather than the object.
    /// </summary>
    static Collider Tagged(string tag)
    {
        return new GameObject(tag) { tag = tag }.AddComponent<Collider>();
    }
}

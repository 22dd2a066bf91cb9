/*
 * Drives a Unity soccer management game from one scene component. Update runs a state machine over
 * Football.Game_State: each *_INIT state does its setup in one frame and posts the next state
 * through Game_NotificationsManager, while the plain states poll every frame until the GUI or the
 * player lets them move on. Startup runs Awake, then Start (scene lookups), then BEGIN, BEGIN_END
 * and START, which resolve save paths, restore damaged files from backups and load or build the
 * career. Play then cycles through practice, match, ratings, results and ads back to practice,
 * with season end and multiplayer branches. Nearly all state is static and shared, so the
 * singleton, teams, ball and matchCurrent must exist before the positioning and passing-choice
 * helpers at the bottom run; those helpers treat the UP team as defending negative z and attacking
 * positive z.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

using Random = UnityEngine.Random;

using Ionic.Zip;

public partial class Soccer : MonoBehaviour
{
    /// <summary>
    /// Singleton assigned in Awake. Static members such as SpawnBall and Start reach the
    /// inspector-assigned prefabs and materials through it, so nothing may use it before Awake has
    /// run.
    /// </summary>
    public static Soccer soccer;
    public Player Prefab_Player;
    public Player_Text_Script Prefab_Player_Text;
    public Shape_Script Prefab_Shape;
    public ShapeDashed_Script Prefab_ShapeDashed;

    public TextAsset strings;
    public TextAsset clubData_2017;
    public TextAsset clubData_2018;
    public TextAsset clubData_2019;
    public TextAsset clubData_2020;
    public TextAsset playerNames;
    public TextAsset buildDateFile;
    public TextAsset creditsFile;

    public Ball Prefab_Ball;
    public MP_Match Prefab_Match_MP;
    public MP_Object Prefab_Object_MP;

    public Material mat_NoTexture;
    public Material mat_NoLight;

    public Sprite Pitch_Low;
    public Sprite Pitch_High;

    public UnityAds AdsUnity;
    public UnityAnalytics AnalyticsUnity;
    public UnityIAP IAPUnity;
    public Rate_App Rate_App;

    public AudioManager audioManager;

    /// <summary>
    /// Main camera seen on the previous frame. Update compares Camera.main against it to re-fetch
    /// the image-effect components only on the frame the main camera changes.
    /// </summary>
    public static Camera Camera_Main_prev = null;
    public static Camera Object_Soccer_Camera;
    /// <summary>
    /// Orthographic size read from the main camera in Start; the next field holds that size plus
    /// 4.25 as an alternative size.
    /// </summary>
    public static float Object_Soccer_Camera_OrthoSize = 0;
    public static float Object_Soccer_Camera_OrthoSize_iPhoneX = 0;
    public static Camera Object_GUI_World_Camera;
    public static Camera Object_GUI_Overlay_Camera;
    public static Camera Camera_Follow_Isometric;
    public static Camera Camera_Follow_Overhead;
    public static Camera Camera_Follow_Side;
    public static Quaternion Camera_Follow_Stands_angle;
    public static Camera Camera_Follow_Behind;
    public static Camera Camera_Follow_Behind_High;
    public static Camera Camera_Isometric;
    public static Camera Camera_Side;
    public static Camera Camera_Behind;
    public static Camera Camera_Corner;
    public static Camera Camera_World;
    public static Camera Camera_Follow_Retro;
    public static int MainCamera_prev = -1;
    /// <summary>
    /// Limits for the ball offset that follow cameras add to their start positions. The default is
    /// a zero-size rect at the origin, so until it is set both clamps yield 0 and every follow
    /// camera stays at its start position.
    /// </summary>
    public static Rect Camera_Follow_Bounds = default(Rect);
    /// <summary>
    /// When false, the next CameraFollow_InBounds call snaps the camera to its target and sets this
    /// back to true, so a false lasts for exactly one follow update.
    /// </summary>
    public static bool Camera_Lerp = true;
    public static Camera Camera_Cutscene;
    public static Animator Camera_Cutscene_Animator;
    public static Camera Camera_Background;
    public static Camera_GradientBackground Camera_Background_Gradient;

    // Start positions of the cameras (the follow cameras frame the centre spot from there)
    public static Vector3 Camera_Follow_Isometric_pos_init;
    public static Vector3 Camera_Follow_Overhead_pos_init;
    public static Vector3 Camera_Follow_Side_pos_init;
    /// <summary>
    /// Euler angles of the side follow camera at Start; CameraFollow restores them every frame
    /// while that camera follows the ball.
    /// </summary>
    public static Vector3 Camera_Follow_Stands_angle_init;
    public static Vector3 Camera_Follow_Behind_pos_init;
    public static Vector3 Camera_Follow_Behind_High_pos_init;
    public static Vector3 Camera_Corner_pos_init;
    public static Vector3 Camera_Follow_Retro_pos_init;
    // Where each follow camera is heading (see CameraFollow_InBounds)
    public static Vector3 Camera_Follow_Isometric_target;
    public static Vector3 Camera_Follow_Overhead_target;
    public static Vector3 Camera_Follow_Side_target;
    public static Vector3 Camera_Follow_Behind_target;
    public static Vector3 Camera_Follow_Behind_High_target;
    public static Vector3 Camera_Follow_Retro_target;

    public static Light Sun;
    public static Light Moon;
    public static DayNightCycle dayNightCycle;
    /// <summary>
    /// Ambient colour and intensity captured in Start, before anything else in the game changes
    /// RenderSettings, so they can serve as the baseline.
    /// </summary>
    public static Color Light_Ambient_init;
    public static float Light_AmbientIntensity_init;
    
    public static GameObject Soccer_Objects;
    public static SpriteRenderer Soccer_Grass_Sprite;
    public static SpriteRenderer Soccer_Lines_Sprite;
    /// <summary>
    /// Local scale of the pitch-lines sprite as placed in the scene, captured once in Start.
    /// </summary>
    public static Vector3 Soccer_Lines_Sprite_Scale;
    public static GameObject surroundings_01;
    public static MeshRenderer surroundings_01_renderer;
    /// <summary>
    /// Each surroundings mesh gets three arrays of the same length: its own materials, all-NoLight
    /// and all-NoTexture. Equal lengths let a whole array be assigned to the renderer at once.
    /// </summary>
    public static Material[] surroundings_01_mat_defaultArray;
    public static Material[] surroundings_01_mat_NoLight;
    public static Material[] surroundings_01_mat_NoTexture;
    public static GameObject surroundings_02;
    public static MeshRenderer surroundings_02_renderer;
    public static Material[] surroundings_02_mat_defaultArray;
    public static Material[] surroundings_02_mat_NoLight;
    public static Material[] surroundings_02_mat_NoTexture;
    public static GameObject moving;
    /// <summary>
    /// Parallel lists: moving_mat_default[i] is the material captured from moving_renderers[i] in
    /// Start. The terrain lists below follow the same pairing.
    /// </summary>
    public static List<MeshRenderer> moving_renderers = new List<MeshRenderer>();
    public static List<Material> moving_mat_default = new List<Material>();
    public static GameObject terrain;
    public static List<MeshRenderer> terrain_renderers = new List<MeshRenderer>();
    public static List<Material> terrain_mat_default = new List<Material>();
    public static GameObject Stadium_East_Seating;
    public static GameObject Stadium_North_Seating;
    public static GameObject Stadium_West_Seating;
    public static GameObject Stadium_South_Seating;
    public static GameObject Stadium_East_Seats;
    public static GameObject Stadium_North_Seats;
    public static GameObject Stadium_West_Seats;
    public static GameObject Stadium_South_Seats;
    public static GameObject Stadium_East_Roof;
    public static GameObject Stadium_North_Roof;
    public static GameObject Stadium_West_Roof;
    public static GameObject Stadium_South_Roof;
    public static GameObject Stadium_East_Lights;
    public static GameObject Stadium_North_Lights;
    public static GameObject Stadium_West_Lights;
    public static GameObject Stadium_South_Lights;
    public static GameObject Water_LowPoly;
    public static GameObject Water_LowPoly_Static;
    public static GameObject Stadium_LowPoly_East_Seating;
    public static GameObject Stadium_LowPoly_North_Seating;
    public static GameObject Stadium_LowPoly_West_Seating;
    public static GameObject Stadium_LowPoly_South_Seating;
    public static GameObject Stadium_LowPoly_East_Seats;
    public static GameObject Stadium_LowPoly_North_Seats;
    public static GameObject Stadium_LowPoly_West_Seats;
    public static GameObject Stadium_LowPoly_South_Seats;
    public static GameObject Stadium_LowPoly_East_Roof;
    public static GameObject Stadium_LowPoly_North_Roof;
    public static GameObject Stadium_LowPoly_West_Roof;
    public static GameObject Stadium_LowPoly_South_Roof;
    public static GameObject Stadium_LowPoly_East_Lights;
    public static GameObject Stadium_LowPoly_North_Lights;
    public static GameObject Stadium_LowPoly_West_Lights;
    public static GameObject Stadium_LowPoly_South_Lights;
    public static GameObject Goal_01;
    public static GameObject Goal_02;
    public static BoxCollider goalUp_Net;
    public static BoxCollider goalDown_Net;

    public static GUIColorMaterial Goal_01_Posts;
    public static GUIColorMaterial Goal_01_Netting;
    public static GUIColorMaterial Goal_02_Posts;
    public static GUIColorMaterial Goal_02_Netting;

    /// <summary>
    /// Current game state. Update switches on it every frame; it starts at BEGIN so the first
    /// Update runs OnBegin.
    /// </summary>
    public static Football.Game_State State = Football.Game_State.BEGIN;
    /// <summary>
    /// Pending restart kind. MATCH_INIT and MP_MATCH_INIT set FIRST_HALF, KICK_OFF and WaitKickOff
    /// clear it to NONE, PracticeInit reads the goal values to choose its message, and OnInProgress
    /// waits for SECOND_HALF.
    /// </summary>
    public static Football.KickOff_State KickOff = Football.KickOff_State.NONE;
    /// <summary>
    /// Update sets this to PRACTICE, MATCH_INIT or IN_PROGRESS as those states run.
    /// </summary>
    public static g_DayNightCycle dayNightCycleTime = g_DayNightCycle.NONE;
    /// <summary>
    /// Players are instantiated only once per run. Restart does not clear this flag, so later
    /// OnStart calls reuse the Player objects spawned the first time.
    /// </summary>
    public static bool spawnInit = false;
    /// <summary>
    /// Guards MatchInit's one-time match setup. ShowAds clears it after a match and Restart clears
    /// it when a career is thrown away.
    /// </summary>
    public static bool kickOffInit = false;
    
    /// <summary>
    /// Replaced with a new Match by PracticeInit, MatchInit and MP_MatchSpawn. Most helpers below
    /// read it without a null check, so they need one of those to have run first.
    /// </summary>
    public static Match matchCurrent = null;

    /// <summary>
    /// teamOpponent points at teamPractice outside matches, at the fixture opponent after
    /// MatchInit, and at teamClient in multiplayer. ShowAds points it back at teamPractice once a
    /// match ends.
    /// </summary>
    public static Team teamPlayer;
    public static Team teamOpponent;
    public static Team teamClient;
    public static Team teamPractice;
    /// <summary>
    /// Visibility masks, one entry per slot 0 to 10, filled by GetPlayersForPractice and read by
    /// ShowPlayers.
    /// </summary>
    public static bool[] teamPlayer_visible = new bool[11];
    public static bool[] teamOpponent_visible = new bool[11];
    public static League currentLeague;

    public static Ball ball;
    /// <summary>
    /// Ball position on the ground plane, with world x in x and world z in y. CameraFollow moves
    /// cameras only while Football.pitchBounds contains it.
    /// </summary>
    public static Vector2 ballPosRect;
    public static Vector2 ballPosRect_prev;
    public static float ballDistance;
    public static float ballDistanceForward;
    public static Football.Pitch_Half ballKickerDirection;
    public static Shape_Script ball_marker;
    public static Shape_Script circle_Possession;
    public static ShapeDashed_Script circle_TacklerDashed;
    public static float ball_InPossession_Timer = 0;
    public static float kick_Check_Timer = 0;
    public static Player teammateToPassTo;
    public static bool kickLong = true;
    public static Vector3 ballPos_init;   // ball position when last kicked or held
    public static Vector3 longKick;       // target of an AI long kick or cross (zero = none)
    public static Vector3 kickAt;         // target of an AI shot (zero = none)

    public static List<Fixture> currentFixtureList = new List<Fixture>();
    public static Fixture nextFixture = new Fixture();

    public static Member selectedPlayer;
    public static bool selectedPlayer_init = false;

    /// <summary>
    /// Timestamps on the Sprints_Timer clock. UpdateSprintTimers drops them as they age;
    /// PracticeInit and MatchInit empty the list.
    /// </summary>
    public static List<float> Sprints_Player = new List<float>();
    public static float Sprints_Timer = 0;
    public static float Sprints_Timer_LastSprint = 0;

    /// <summary>
    /// When true, playerPos_target takes the opponent's tactic from match_MP.Tactic_Client instead
    /// of leaving it null.
    /// </summary>
    public static bool isServer = false;

    public static MP_Match match_MP;
    public static MP_Player player_MP;

    /// <summary>
    /// Set in OnBeginEnd. True means OnStart loads the career from files; false means OnStart
    /// builds a new career and writes its first files.
    /// </summary>
    public static bool loadSave = false;

    public static List<League> allLeagues = new List<League>();
    public static Save_Data saveData = new Save_Data();
    public static Save_Settings saveSettings = new Save_Settings();
    public static List<Save_Changes> saveChanges = new List<Save_Changes>();
    public static Fixtures fixtures = new Fixtures();
    public static List<Member> transferList = new List<Member>();
    /// <summary>
    /// Tactics keyed by formation, built from tacticsList by Tactic.convertListToDict; OnStart
    /// looks up the current tactic here by saveData.formation.
    /// </summary>
    public static Dictionary<Football.Formation, Tactic> tactics = new Dictionary<Football.Formation, Tactic>();
    public static List<Tactic> tacticsList = new List<Tactic>();
    public static List<Position> positionsList = new List<Position>();
    public static List<History> historyList = new List<History>();
    public static List<Save_EditClubName> edit_ClubNameList = new List<Save_EditClubName>();

    public static Analytics analytics = new Analytics();
    /// <summary>
    /// Stays false until OnStart has loaded the analytics, so the pause and quit handlers do not
    /// write analytics before they have been read.
    /// </summary>
    public bool analytics_allowSave;

    public static Achievement_Manager achievements = new Achievement_Manager();
    
    public static List<Position> positionsList_MatchOnly = new List<Position>();
    /// <summary>
    /// Substitutions left in the current match; MatchInit and MP_MatchInit set it back to 3.
    /// </summary>
    public static int SubsRemaining = 3;

    /// <summary>
    /// Forces MatchOver's season-over achievement checks even before the last fixture week is
    /// passed; EndSeasonInit clears it.
    /// </summary>
    public static bool endSeason = false;
    /// <summary>
    /// Prize and TV money; EndSeasonInit zeroes the prize and StartSeasonInit zeroes the TV money.
    /// </summary>
    public static int moneyPrize = 0;
    public static int moneyTV = 0;

    public static s_IAP selectedIAP = s_IAP.NONE;
    
    public static Football.Player_SortBy sort_Squad = Football.Player_SortBy.POSITION;
    public static Football.Player_SortBy sort_TransferList = Football.Player_SortBy.WEEK;

    public static bool fakePlayerShadows = false;
    public static bool debugPlayerShadows = true;
    public static bool debugAffectShadows = true;

    /// <summary>
    /// Static and never cleared, so it outlives Restart; OnStart uses it to count one app start per
    /// run.
    /// </summary>
    public static bool justLoaded = false;

    public static UnityStandardAssets.ImageEffects.BlurOptimized effectBlur;
    public static Camera_Shake cameraShake;
    public static UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration effectVignette;
    public static UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration effectChromaticAberration;
    public static UnityStandardAssets.ImageEffects.SunShafts effectSunShafts;
    public static UnityStandardAssets.ImageEffects.TiltShift effectTiltShift;
    public static UnityStandardAssets.ImageEffects.DepthOfField effectDOF;
    public static UnityStandardAssets.ImageEffects.DepthOfFieldDeprecated effectDOF_deprecated;
    public static UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion effectSSAO;

    public static List<GUIMessage_Bottom_Script> messageBottom_Queue = new List<GUIMessage_Bottom_Script>();

    /// <summary>
    /// League-zone flags that MatchOver recomputes before each result is applied, for the
    /// six-pointer check.
    /// </summary>
    static bool isInTopThree = false;
    static bool isOppoInTopThree = false;
    static bool isInBottomThree = false;
    static bool isOppoInBottomThree = false;
    
    /// <summary>
    /// MatchOver sets this true, and the win-from-behind, goals-galore and season-end achievements
    /// set it false, so the tutorial tip shows only after matches without one of those awards.
    /// </summary>
    public static bool showTip = true;
    /// <summary>
    /// League positions of both sides read before and after the match result is applied; MatchOver
    /// passes all four to the analytics call.
    /// </summary>
    static int leaguePosition_BeforeMatch_Player = 0;
    static int leaguePosition_BeforeMatch_Opponent = 0;
    static int leaguePosition_AfterMatch_Player = 0;
    static int leaguePosition_AfterMatch_Opponent = 0;

    /// <summary>
    /// One-shot guard so ShowResults starts the ads-screen fade only once; ShowRatings and ShowAds
    /// reset it.
    /// </summary>
    static bool hideScreenOnAd = false;
    
    
    
    /// <summary>
    /// Runs before any Start callback of this object. The singleton has to be assigned before
    /// SpawnBall, which instantiates soccer.Prefab_Ball, and the strings are loaded here so they
    /// are ready by the time Start and the first Update run.
    /// </summary>
    void Awake()
    {
        soccer = this;

        SpawnBall();

        Strings.LoadAllStrings();
    }

    /// <summary>
    /// Caches scene objects by their hierarchy names. GameObject.Find returns null for missing or
    /// inactive objects, so renaming or disabling any of them makes this method fail with a null
    /// reference.
    /// </summary>
    void Start()
    {
        // The pitch objects live under the child "Objects" of the root "Soccer".
        Soccer_Objects = GameObject.Find("Soccer").transform.Find("Objects").gameObject;
        Soccer_Grass_Sprite = GameObject.Find("Grass_Sprite").GetComponent<SpriteRenderer>();
        Soccer_Lines_Sprite = GameObject.Find("Lines_Sprite").GetComponent<SpriteRenderer>();
        Soccer_Lines_Sprite_Scale = Soccer_Lines_Sprite.transform.localScale;
        Goal_01 = GameObject.Find("Goal_01");
        Goal_02 = GameObject.Find("Goal_02");
        // The nets are crossed over: the up net comes from Goal_02 and the down net from Goal_01.
        goalUp_Net = Goal_02.transform.Find("Net").GetComponent<BoxCollider>();
        goalDown_Net = Goal_01.transform.Find("Net").GetComponent<BoxCollider>();
        Goal_01_Posts = Goal_01.transform.Find("Posts").GetComponent<GUIColorMaterial>();
        Goal_01_Netting = Goal_01.transform.Find("Netting").GetComponent<GUIColorMaterial>();
        Goal_02_Posts = Goal_02.transform.Find("Posts").GetComponent<GUIColorMaterial>();
        Goal_02_Netting = Goal_02.transform.Find("Netting").GetComponent<GUIColorMaterial>();

        surroundings_01 = GameObject.Find("Combined_Surroundings_01");
        surroundings_01_renderer = surroundings_01.GetComponent<MeshRenderer>();
        // All three arrays are sized from the renderer's current material count so they line up
        // slot for slot.
        surroundings_01_mat_defaultArray = new Material[surroundings_01_renderer.materials.Length];
        surroundings_01_mat_NoLight = new Material[surroundings_01_renderer.materials.Length];
        surroundings_01_mat_NoTexture = new Material[surroundings_01_renderer.materials.Length];

        // Slot i keeps the mesh's own material in the default array and the shared NoLight or
        // NoTexture material in the other two.
        for(int i = 0; i < surroundings_01_renderer.materials.Length; i++)
        {
            surroundings_01_mat_defaultArray[i] = surroundings_01_renderer.materials[i];
            surroundings_01_mat_NoLight[i] = soccer.mat_NoLight;
            surroundings_01_mat_NoTexture[i] = soccer.mat_NoTexture;
        }

        surroundings_02 = GameObject.Find("Combined_Surroundings_02");
        surroundings_02_renderer = surroundings_02.GetComponent<MeshRenderer>();
        surroundings_02_mat_defaultArray = new Material[surroundings_02_renderer.materials.Length];
        surroundings_02_mat_NoLight = new Material[surroundings_02_renderer.materials.Length];
        surroundings_02_mat_NoTexture = new Material[surroundings_02_renderer.materials.Length];

        for(int i = 0; i < surroundings_02_renderer.materials.Length; i++)
        {
            surroundings_02_mat_defaultArray[i] = surroundings_02_renderer.materials[i];
            surroundings_02_mat_NoLight[i] = soccer.mat_NoLight;
            surroundings_02_mat_NoTexture[i] = soccer.mat_NoTexture;
        }

        // One material is recorded per child renderer, in the order GetComponentsInChildren
        // returns them, so the index matches moving_renderers.
        moving = GameObject.Find("Heroic_Stadium_Moving");
        moving_renderers = new List<MeshRenderer>(moving.GetComponentsInChildren<MeshRenderer>());
        for(int i = 0; i < moving_renderers.Count; i++)
        {
            moving_mat_default.Add(moving_renderers[i].material);
        }

        terrain = GameObject.Find("Terrain");
        terrain_renderers = new List<MeshRenderer>(terrain.GetComponentsInChildren<MeshRenderer>());
        for(int i = 0; i < terrain_renderers.Count; i++)
        {
            terrain_mat_default.Add(terrain_renderers[i].material);
        }

        // Low-poly stadium parts are found under "Heroic_Stadium" by child name; the four light
        // objects are assigned East, North, West and South in their numeric order.
        Stadium_LowPoly_East_Seating = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Seating_East").gameObject;
        Stadium_LowPoly_North_Seating = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Seating_North").gameObject;
        Stadium_LowPoly_West_Seating = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Seating_West").gameObject;
        Stadium_LowPoly_South_Seating = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Seating_South").gameObject;
        Stadium_LowPoly_East_Seats = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Seats_East").gameObject;
        Stadium_LowPoly_North_Seats = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Seats_North").gameObject;
        Stadium_LowPoly_West_Seats = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Seats_West").gameObject;
        Stadium_LowPoly_South_Seats = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Seats_South").gameObject;
        Stadium_LowPoly_East_Roof = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Roof_East").gameObject;
        Stadium_LowPoly_North_Roof = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Roof_North").gameObject;
        Stadium_LowPoly_West_Roof = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Roof_West").gameObject;
        Stadium_LowPoly_South_Roof = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Roof_South").gameObject;
        Stadium_LowPoly_East_Lights = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Light_01").gameObject;
        Stadium_LowPoly_North_Lights = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Light_02").gameObject;
        Stadium_LowPoly_West_Lights = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Light_03").gameObject;
        Stadium_LowPoly_South_Lights = GameObject.Find("Heroic_Stadium").transform.Find("Stadium_Light_04").gameObject;
        Water_LowPoly = GameObject.Find("Water_LowPoly").gameObject;
        Water_LowPoly_Static = GameObject.Find("Water_LowPoly_Static").gameObject;

        // Ads, analytics, purchases and app rating are components on the same "UNITY" object.
        AdsUnity = GameObject.Find("UNITY").GetComponent<UnityAds>();
        AnalyticsUnity = GameObject.Find("UNITY").GetComponent<UnityAnalytics>();
        IAPUnity = GameObject.Find("UNITY").GetComponent<UnityIAP>();
        Rate_App = GameObject.Find("UNITY").GetComponent<Rate_App>();

        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();

        // Each follow camera's start position is recorded here; CameraFollow_InBounds adds the
        // clamped ball offset to it, so the scene placement of these cameras defines what they
        // frame.
        Object_Soccer_Camera = GameObject.Find("Main Camera").GetComponent<Camera>();
        Object_Soccer_Camera_OrthoSize = Object_Soccer_Camera.orthographicSize;
        // The alternative orthographic size is the scene value plus 4.25.
        Object_Soccer_Camera_OrthoSize_iPhoneX = Object_Soccer_Camera_OrthoSize + 4.25f;
        Object_GUI_World_Camera = GameObject.Find("GUI World Camera").GetComponent<Camera>();
        Object_GUI_Overlay_Camera = GameObject.Find("GUI Overlay Camera").GetComponent<Camera>();
        Camera_Follow_Isometric = GameObject.Find("Camera Follow Isometric").GetComponent<Camera>();
        Camera_Follow_Isometric_pos_init = Camera_Follow_Isometric.transform.position;
        Camera_Follow_Overhead = GameObject.Find("Camera Follow Overhead").GetComponent<Camera>();
        Camera_Follow_Overhead_pos_init = Camera_Follow_Overhead.transform.position;
        Camera_Follow_Side = GameObject.Find("Camera Follow Side").GetComponent<Camera>();
        Camera_Follow_Side_pos_init = Camera_Follow_Side.transform.position;
        // Only the side camera's rotation is recorded; CameraFollow puts it back before following
        // because that camera is otherwise turned towards the ball.
        Camera_Follow_Stands_angle_init = Camera_Follow_Side.transform.rotation.eulerAngles;
        Camera_Follow_Behind = GameObject.Find("Camera Follow Behind").GetComponent<Camera>();
        Camera_Follow_Behind_pos_init = Camera_Follow_Behind.transform.position;
        Camera_Follow_Behind_High = GameObject.Find("Camera Follow Behind High").GetComponent<Camera>();
        Camera_Follow_Behind_High_pos_init = Camera_Follow_Behind_High.transform.position;
        Camera_Isometric = GameObject.Find("Camera Isometric").GetComponent<Camera>();
        Camera_Side = GameObject.Find("Camera Side").GetComponent<Camera>();
        Camera_Behind = GameObject.Find("Camera Behind").GetComponent<Camera>();
        Camera_Corner = GameObject.Find("Camera Corner").GetComponent<Camera>();
        Camera_Corner_pos_init = Camera_Corner.transform.position;
        Camera_World = GameObject.Find("Camera World").GetComponent<Camera>();
        Camera_Follow_Retro = GameObject.Find("Camera Follow Retro").GetComponent<Camera>();
        Camera_Follow_Retro_pos_init = Camera_Follow_Retro.transform.position;
        Camera_Cutscene = GameObject.Find("Camera Cutscene").GetComponent<Camera>();
        Camera_Cutscene_Animator = Camera_Cutscene.GetComponent<Animator>();
        Camera_Background = GameObject.Find("Camera_Background").GetComponent<Camera>();
        Camera_Background_Gradient = Camera_Background.GetComponent<Camera_GradientBackground>();

        Sun = GameObject.Find("Sun").GetComponent<Light>();
        Moon = GameObject.Find("Moon").GetComponent<Light>();
        dayNightCycle = GameObject.Find("DayNightCycle").GetComponent<DayNightCycle>();
        Light_Ambient_init = RenderSettings.ambientLight;
        Light_AmbientIntensity_init = RenderSettings.ambientIntensity;

        // Both GUI cameras are forced on, both the component and its GameObject, whatever state
        // the scene was saved in.
        Object_GUI_World_Camera.enabled = true;
        Object_GUI_Overlay_Camera.enabled = true;
        Object_GUI_World_Camera.gameObject.SetActive(true);
        Object_GUI_Overlay_Camera.gameObject.SetActive(true);

        // The vignette on the overlay camera starts disabled. Update fetches the same component
        // type from whichever camera is main into effectChromaticAberration.
        effectVignette = Object_GUI_Overlay_Camera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
        effectVignette.enabled = false;

        // Ball marker: a circle of radius 1 at half alpha in the default colour.
        ball_marker = (Shape_Script)Instantiate(Prefab_Shape, Vector3.zero, Quaternion.identity);
        ball_marker.type = Shape_Script.shapeType.CIRCLE;
        ball_marker.radiusOfCircle = 1.0f;
        ball_marker.name = "Ball_Marker";
        ball_marker.setAlpha(0.5f);
        ball_marker.setColor(Game_GlobalVar.ColorDefault, Game_GlobalVar.ColorDefault, "Ball");

        // Possession and tackler circles both use radius 2; ShowOnPitchPlayers shows and hides
        // them with the players.
        circle_Possession = (Shape_Script)Instantiate(Prefab_Shape, Vector3.zero, Quaternion.identity);
        circle_Possession.type = Shape_Script.shapeType.CIRCLE;
        circle_Possession.radiusOfCircle = 2.0f;
        circle_Possession.name = "Shape_Player_InPossession";

        circle_TacklerDashed = (ShapeDashed_Script)Instantiate(soccer.Prefab_ShapeDashed, Vector3.zero, Quaternion.identity);
        circle_TacklerDashed.type = ShapeDashed_Script.shapeType.DASHED_CIRCLE;
        circle_TacklerDashed.radiusOfCircle = 2.0f;
        circle_TacklerDashed.name = "ShapeDashed_Player_Tackler";

        // The name arrays' lengths serve as column and row counts in ResetPlayerPositions and
        // playerPos_target, so no player positioning may run before Start has filled them.
        Football.PitchAcross_Array = Enum.GetNames(typeof(Football.Pitch_Across));
        Football.PitchLength_Array = Enum.GetNames(typeof(Football.Pitch_Length));
    }

    /// <summary>
    /// Each frame runs the handler for the current State, then the work shared by every state:
    /// play-time counting, player markers, tutorials, camera following, image-effect lookup after a
    /// main-camera change, cutscene and purchase polling, pause blur and the depth-texture mode.
    /// </summary>
    void Update()
    {
        switch (State)
        {
            // BEGIN resolves files and settings in one frame, then moves straight on to BEGIN_END.
            case Football.Game_State.BEGIN:
                {
                    OnBegin();
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.BEGIN_END);
                    break;
                }
            case Football.Game_State.BEGIN_END:
                {
                    OnBeginEnd();
                    break;
                }

            // The three choice states wait for gameContinue and a chosen value; country uses
            // s_Country.NONE and league and team use 0 for nothing chosen. gameContinue is cleared
            // so one press advances only one step.
            case Football.Game_State.CHOOSE_COUNTRY:
                {
                    if(Game_GlobalVar.gameContinue)
                    {
                        if(GUI_Manager.ChosenCountry != s_Country.NONE)
                        {
                            Game_GlobalVar.gameContinue = false;
                            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.CHOOSE_LEAGUE);
                            GUI_Manager.screen_ChooseTeam();
                        }
                    }
                    break;
                }
            case Football.Game_State.CHOOSE_LEAGUE:
                {
                    if(Game_GlobalVar.gameContinue)
                    {
                        if(GUI_Manager.ChosenLeague != 0)
                        {
                            Game_GlobalVar.gameContinue = false;
                            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.CHOOSE_TEAM);
                            GUI_Manager.screen_ChooseTeam();
                        }
                    }
                    break;
                }
            case Football.Game_State.CHOOSE_TEAM:
                {
                    if(Game_GlobalVar.gameContinue)
                    {
                        if(GUI_Manager.ChosenTeam != 0)
                        {
                            Game_GlobalVar.gameContinue = false;

                            // The tactics are written before START so OnStart finds a tactics file
                            // for the new career.
                            GUI_Manager.message_PleaseWait("S_GUI_Init");
                            Tactic.Save(Tactic.path);
                            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.START);
                        }
                    }
                    break;
                }

            case Football.Game_State.START:
                {
                    // OnStart may call Restart, which posts BEGIN; the State check lets that
                    // restart stand instead of following it with another post.
                    OnStart();

                    if(State == Football.Game_State.START)
                    {
                        // restart_SeasonInit is set by EndSeasonInit and cleared by
                        // StartSeasonInit, so a career saved between the two resumes at the
                        // start-of-season step.
                        if(saveData.restart_SeasonInit == true)
                        {
                            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.START_SEASON_INIT);
                        }
                        else
                        {
                            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.PRACTICE_INIT);
                        }
                    }
                    break;
                }

            case Football.Game_State.PRACTICE_INIT:
                {
                    // Each entry into practice, kick-off and replay starts with the same
                    // half-second fade of the inner screen.
                    GUI_Manager.gui_Screen_Inner_Fade.FadeOutIn(0.5f, 0, true, Game_GlobalFunc.Lerp_Type.EASE_IN);

                    PracticeInit();
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.PRACTICE_TYPE_INIT);
                    break;
                }
            case Football.Game_State.PRACTICE_TYPE_INIT:
                {
                    PracticeTypeInit();
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.PRACTICE);
                    dayNightCycleTime = g_DayNightCycle.PRACTICE;
                    break;
                }
            case Football.Game_State.PRACTICE:
                {
                    OnPracticeInProgress();
                    break;
                }
            // Leaving practice always leads straight into match setup.
            case Football.Game_State.PRACTICE_OVER:
                {
                    PracticeOver();
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.MATCH_INIT);
                    break;
                }

            // A new match starts with the first-half kick-off.
            case Football.Game_State.MATCH_INIT:
                {
                    MatchInit();
                    KickOff = Football.KickOff_State.FIRST_HALF;
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.KICK_OFF);
                    dayNightCycleTime = g_DayNightCycle.MATCH_INIT;
                    break;
                }
            // KICK_OFF_WAIT polls until the scorer message is gone.
            case Football.Game_State.KICK_OFF_WAIT:
                {
                    WaitKickOff();
                    break;
                }
            // KICK_OFF lines up both teams, then play starts on the next frame and the pending
            // kick-off is cleared.
            case Football.Game_State.KICK_OFF:
                {
                    GUI_Manager.gui_Screen_Inner_Fade.FadeOutIn(0.5f, 0, true, Game_GlobalFunc.Lerp_Type.EASE_IN);

                    PrepareForKickOff();
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.IN_PROGRESS);
                    KickOff = Football.KickOff_State.NONE;
                    break;
                }
            case Football.Game_State.IN_PROGRESS:
                {
                    OnInProgress();
                    dayNightCycleTime = g_DayNightCycle.IN_PROGRESS;
                    break;
                }

            // The replay fades in one frame and REPLAY then runs the playback each frame.
            case Football.Game_State.REPLAY_INIT:
                {
                    GUI_Manager.gui_Screen_Inner_Fade.FadeOutIn(0.5f, 0, true, Game_GlobalFunc.Lerp_Type.EASE_IN);

                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.REPLAY);
                    break;
                }
            case Football.Game_State.REPLAY:
                {
                    Replay();
                    break;
                }

            // MATCH_OVER_INIT runs once; MATCH_OVER then waits for the match message to leave
            // before applying the result.
            case Football.Game_State.MATCH_OVER_INIT:
                {
                    MatchOverInit();
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.MATCH_OVER);
                    break;
                }
            case Football.Game_State.MATCH_OVER:
                {
                    MatchOver();
                    break;
                }
            // The ratings, results and ads screens each poll their own exit condition.
            case Football.Game_State.SHOW_RATINGS:
                {
                    ShowRatings();
                    break;
                }
            case Football.Game_State.SHOW_RESULTS:
                {
                    ShowResults();
                    break;
                }
            case Football.Game_State.SHOW_ADS:
                {
                    ShowAds();
                    break;
                }

            // Season end runs its bookkeeping once, then END_SEASON waits for the unlock message
            // before the new season starts.
            case Football.Game_State.END_SEASON_INIT:
                {
                    EndSeasonInit();
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.END_SEASON);
                    break;
                }
            case Football.Game_State.END_SEASON:
                {
                    EndSeason();
                    break;
                }
            case Football.Game_State.START_SEASON_INIT:
                {
                    StartSeasonInit();
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.START_SEASON);
                    break;
                }
            case Football.Game_State.START_SEASON:
                {
                    StartSeason();
                    break;
                }

            // Multiplayer host and join each have a one-frame init followed by a polling state.
            case Football.Game_State.MP_HOST_INIT:
                {
                    MP_Manager.MP_HostInit();
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.MP_HOST);
                    break;
                }
            case Football.Game_State.MP_HOST:
                {
                    MP_Manager.MP_Host();
                    break;
                }
            case Football.Game_State.MP_JOIN_INIT:
                {
                    MP_Manager.MP_JoinInit();
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.MP_JOIN);
                    break;
                }
            case Football.Game_State.MP_JOIN:
                {
                    MP_Manager.MP_Join();
                    break;
                }

            // Spawn and data exchange poll until both ends report ready.
            case Football.Game_State.MP_MATCH_SPAWN:
                {
                    MP_MatchSpawn();
                    break;
                }
            case Football.Game_State.MP_MATCH_GET_DATA:
                {
                    MP_MatchGetData();
                    break;
                }
            // Multiplayer matches start with a first-half kick-off just like league matches.
            case Football.Game_State.MP_MATCH_INIT:
                {
                    MP_MatchInit();
                    KickOff = Football.KickOff_State.FIRST_HALF;
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.KICK_OFF);
                    dayNightCycleTime = g_DayNightCycle.MATCH_INIT;
                    break;
                }

            // Leaving multiplayer returns to practice.
            case Football.Game_State.MP_QUIT:
                {
                    MP_Manager.MP_Quit();
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.PRACTICE_INIT);
                    break;
                }

            default:
                {
                    break;
                }
        }
        
        // Play time adds up in every state.
        analytics.timePlayed += Time.deltaTime;

        if(State == Football.Game_State.MP_JOIN)
        {
            Match.updatePlayerMarkers(true);
        }
        else
        {
            Match.updatePlayerMarkers(false);
        }

        // Tutorials and camera following run in every state, paused or not.
        DoScreenTutorials();
        CameraFollow();

        // The components are fetched again from the new main camera; GetComponent yields null for
        // any effect that camera does not carry.
        if (Camera.main != Camera_Main_prev)
        {
            effectBlur = Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
            cameraShake = Camera.main.gameObject.GetComponent<Camera_Shake>();
            effectChromaticAberration = Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
            effectSunShafts = Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.SunShafts>();
            effectTiltShift = Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.TiltShift>();
            effectDOF = Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>();
            effectDOF_deprecated = Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.DepthOfFieldDeprecated>();
            effectSSAO = Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>();

            // The slider settings are reapplied to the freshly fetched effects.
            GUI_OnSlider.SetCameraEffects();
        }

        Cutscene_Manager.CheckEndCutscene();
        UnityIAP.ResponseWait();

        // Unpausing clears the blur and the GUI-move flag. While paused, the blur is on unless a
        // GUI move or a pause override is active, or the tactics screen or a replay is showing.
        if(!Game_GlobalVar.gamePaused)
        {
            if(Game_GlobalVar.screenBlur)
            {
                Game_GlobalVar.screenBlur = false;
                Game_GlobalVar.gamePaused_GUIMove = false;
            }
        }
        else
        {
            if(!Game_GlobalVar.gamePaused_GUIMove && !Game_GlobalVar.gamePaused_Override)
            {
                if(GUI_Manager.gui_Screen_Tactics.isActiveAndEnabled || 
                   State == Football.Game_State.REPLAY || State == Football.Game_State.REPLAY_INIT)
                {
                    if(Game_GlobalVar.screenBlur)
                    {
                        Game_GlobalVar.screenBlur = false;
                    }
                }
                else
                {
                    if(!Game_GlobalVar.screenBlur)
                    {
                        Game_GlobalVar.screenBlur = true;
                    }
                }
            }
        }

        // The previous camera is recorded only after both change checks, so the effect lookup
        // above still sees the change on the same frame.
        if(Camera.main != Camera_Main_prev)
        {
            Camera_Main_prev = Camera.main;
        }

        // Any depth-texture mode other than Depth or None is forced back to None.
        if(Camera.main.depthTextureMode != DepthTextureMode.Depth &&
           Camera.main.depthTextureMode != DepthTextureMode.None)
        {
            Camera.main.depthTextureMode = DepthTextureMode.None;
        }

        // Cleared at the end of every frame, so the flag lasts one frame at most.
        Game_GlobalVar.FakeEvent_GUIMoveExit = false;
    }

    /// <summary>
    /// Runs after every Update, so the sorts and the controlled-player choice use positions moved
    /// this frame. During kick-off the distance sort runs even while paused; in play it runs only
    /// unpaused, followed by the forward sort and the controlled-player assignment.
    /// </summary>
    void LateUpdate()
    {
        if(State == Football.Game_State.KICK_OFF || State == Football.Game_State.KICK_OFF_WAIT)
        {
            teamPlayer.sortPlayerByDistance();
            teamOpponent.sortPlayerByDistance();
        }
        
        if(!Game_GlobalVar.gamePaused)
        {
            if(State == Football.Game_State.IN_PROGRESS ||
               State == Football.Game_State.PRACTICE)
            {
                teamPlayer.sortPlayerByDistance();
                teamOpponent.sortPlayerByDistance();

                teamPlayer.sortPlayerByFurthestForward();
                teamOpponent.sortPlayerByFurthestForward();

                teamPlayer.assignControlledPlayer();
                teamOpponent.assignControlledPlayer();
            }
        }
    }

    /// <summary>
    /// Only runs while the ball is inside the pitch bounds, and only the first enabled camera in
    /// the order below is moved. The corner camera and the side camera without following stay at
    /// their start positions and turn towards the ball; the fixed cameras are never moved here.
    /// </summary>
    public static void CameraFollow()
    {
        if (Football.pitchBounds.Contains(ballPosRect))
        {
            if (Camera_Follow_Isometric.enabled)
            {
                CameraFollow_InBounds(Camera_Follow_Isometric, ref Camera_Follow_Isometric_target, Camera_Follow_Isometric_pos_init);
            }
            else if (Camera_Follow_Overhead.enabled)
            {
                CameraFollow_InBounds(Camera_Follow_Overhead, ref Camera_Follow_Overhead_target, Camera_Follow_Overhead_pos_init);
            }
            else if (Camera_Follow_Side.enabled)
            {
                if (Game_GlobalVar.Camera_Follow)
                {
                    // With following on, the side camera's start rotation is restored before it
                    // moves, undoing the look-at turn used when following is off.
                    Camera_Follow_Side.transform.rotation = Quaternion.Euler(Camera_Follow_Stands_angle_init);
                    CameraFollow_InBounds(Camera_Follow_Side, ref Camera_Follow_Side_target, Camera_Follow_Side_pos_init);
                }
                else
                {
                    Camera_Follow_Side.transform.position = Camera_Follow_Side_pos_init;
                    Game_GlobalFunc.CameraLookAt(Camera_Follow_Side.transform, ball.transform, 5.0f);
                }
            }
            else if (Camera_Follow_Behind.enabled)
            {
                CameraFollow_InBounds(Camera_Follow_Behind, ref Camera_Follow_Behind_target, Camera_Follow_Behind_pos_init);
            }
            else if (Camera_Follow_Behind_High.enabled)
            {
                CameraFollow_InBounds(Camera_Follow_Behind_High, ref Camera_Follow_Behind_High_target, Camera_Follow_Behind_High_pos_init);
            }
            else if (Camera_Corner.enabled)
            {
                Camera_Corner.transform.position = Camera_Corner_pos_init;
                Game_GlobalFunc.CameraLookAt(Camera_Corner.transform, ball.transform, 5.0f);
            }
            else if (Camera_Follow_Retro.enabled)
            {
                CameraFollow_InBounds(Camera_Follow_Retro, ref Camera_Follow_Retro_target, Camera_Follow_Retro_pos_init);
            }
        }
    }

    /// <summary>
    /// Moves a follow camera after the ball: its start position frames the centre spot, so the
    /// target is that position shifted by the ball's ground position, kept inside
    /// Camera_Follow_Bounds. The camera eases towards the target, or jumps there once when
    /// Camera_Lerp is off (a camera change during a replay).
    /// </summary>
    public static void CameraFollow_InBounds(Camera cam, ref Vector3 target, Vector3 posInit)
    {
        // Example: ball at (12, -40) with bounds from -10 to 10 and -30 to 30 gives x = 10 and z =
        // -30, so the target is posInit + (10, 0, -30).
        float x = Mathf.Clamp(ballPosRect.x, Camera_Follow_Bounds.xMin, Camera_Follow_Bounds.xMax);
        float z = Mathf.Clamp(ballPosRect.y, Camera_Follow_Bounds.yMin, Camera_Follow_Bounds.yMax);
        target = posInit + new Vector3(x, 0f, z);

        if (Camera_Lerp)
        {
            // Moves a fraction deltaTime times 5 of the remaining gap each frame; at 60 frames a
            // second that is about 8 percent, so the camera trails the ball smoothly.
            cam.transform.position = Vector3.Lerp(cam.transform.position, target, Time.deltaTime * 5.0f);
        }
        else
        {
            cam.transform.position = target;
            Camera_Lerp = true;
        }
    }

    /// <summary>
    /// Makes the music, sound-effect and alternative-colour buttons match the saved settings. Each
    /// button is only touched when it disagrees with its setting.
    /// </summary>
    public static void Init_GUI()
    {
        GUI_Manager.guiScript.colorScheme();

        if(saveSettings.setting_Music == true && GUI_Manager.guiBarSettings_Music.state == g_ButtonState.OFF)
        {
            GUI_Manager.guiBarSettings_Music.state = g_ButtonState.ON;
        }
        else if(saveSettings.setting_Music == false && GUI_Manager.guiBarSettings_Music.state == g_ButtonState.ON)
        {
            GUI_Manager.guiBarSettings_Music.state = g_ButtonState.OFF;
        }

        if(saveSettings.setting_SoundFX == true && GUI_Manager.guiBarSettings_SFX.state == g_ButtonState.OFF)
        {
            GUI_Manager.guiBarSettings_SFX.state = g_ButtonState.ON;
        }
        else if(saveSettings.setting_SoundFX == false && GUI_Manager.guiBarSettings_SFX.state == g_ButtonState.ON)
        {
            GUI_Manager.guiBarSettings_SFX.state = g_ButtonState.OFF;
        }

        if(saveSettings.setting_AltPlayerColors == true && GUI_Manager.guiBarSettings_AltPlayerColors.state == g_ButtonState.OFF)
        {
            GUI_Manager.guiBarSettings_AltPlayerColors.state = g_ButtonState.ON;
        }
        else if(saveSettings.setting_AltPlayerColors == false && GUI_Manager.guiBarSettings_AltPlayerColors.state == g_ButtonState.ON)
        {
            GUI_Manager.guiBarSettings_AltPlayerColors.state = g_ButtonState.OFF;
        }
    }

    /// <summary>
    /// Throws the career away and returns to BEGIN. A non-empty reason is logged first; with import
    /// true the combined save zip is kept and only the per-type data files are deleted.
    /// </summary>
    public static void Restart(string reason = "", bool import = false)
    {
        if(reason != string.Empty) Debug_Log.Out(reason, 4, null, Debug_Log_Color.RED);

        GUI_OnClick.gui_onClick.OnClick_SettingsMenu(false);

        GUI_Manager.ChosenCountry = s_Country.NONE;
        GUI_Manager.ChosenLeague = 0;
        GUI_Manager.ChosenTeam = 0;

        // Pending club changes and season history are dropped with the career.
        if(saveChanges.Count > 0)
        {
            saveChanges.Clear();
        }

        if(historyList.Count > 0)
        {
            historyList.Clear();
        }

        // reset all lerps...
        GUI_Manager.CostsValue_lerp = new Game_GlobalFunc.Lerp();
        GUI_Manager.FeesOutValue_lerp = new Game_GlobalFunc.Lerp();
        GUI_Manager.IncomeValue_lerp = new Game_GlobalFunc.Lerp();
        GUI_Manager.MatchBonusValue_lerp = new Game_GlobalFunc.Lerp();
        GUI_Manager.AdBonusValue_lerp = new Game_GlobalFunc.Lerp();
        GUI_Manager.FeesInValue_lerp = new Game_GlobalFunc.Lerp();
        GUI_Manager.Profit_Value_lerp = new Game_GlobalFunc.Lerp();
        GUI_Manager.Total_Value_lerp = new Game_GlobalFunc.Lerp();
        
        // Files are removed before BEGIN is posted, so the OnBegin that runs next finds no career
        // and BEGIN_END goes to country choice.
        ClearFiles(import);
        teamPlayer = null;
        Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.BEGIN);
        // Cleared so the next MatchInit creates a new match.
        kickOffInit = false;
    }

    /// <summary>
    /// Deletes the main and backup file for each career data type. With keepImportSaveOnRestart
    /// true the combined save zip stays. Settings are left to ClearSettings, and neither method
    /// touches the analytics, achievement or club-name files, so those persist across Restart.
    /// </summary>
    public static void ClearFiles(bool keepImportSaveOnRestart = false)
    {
        // The zip is only deleted when present; File.Delete itself ignores a missing file, but the
        // check keeps the log message honest.
        if(!keepImportSaveOnRestart &&
           File.Exists(Game_GlobalVar.saveFile_path))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save file at path = " + Game_GlobalVar.saveFile_path, 3);
            File.Delete(Game_GlobalVar.saveFile_path);
        }

        if(File.Exists(Save_Data.path))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Save_Data.path, 3);
            File.Delete(Save_Data.path);
        }

        if(File.Exists(Save_Data.path_backup))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Save_Data.path_backup, 3);
            File.Delete(Save_Data.path_backup);
        }

        // The backup flags are reset with the files so the next load does not act on flags left by
        // the old career.
        Save_Data.usingBackup = false;
        Save_Data.corruptBackup = false;

        if(File.Exists(Save_Changes.path))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Save_Changes.path, 3);
            File.Delete(Save_Changes.path);
        }

        if(File.Exists(Save_Changes.path_backup))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Save_Changes.path_backup, 3);
            File.Delete(Save_Changes.path_backup);
        }

        Save_Changes.usingBackup = false;
        Save_Changes.corruptBackup = false;

        if(File.Exists(Team.path))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Team.path, 3);
            File.Delete(Team.path);
        }

        if(File.Exists(Team.path_backup))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Team.path_backup, 3);
            File.Delete(Team.path_backup);
        }

        Team.usingBackup = false;

        if(File.Exists(League.path))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + League.path, 3);
            File.Delete(League.path);
        }

        if(File.Exists(League.path_backup))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + League.path_backup, 3);
            File.Delete(League.path_backup);
        }

        League.usingBackup = false;

        if(File.Exists(Fixtures.path))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Fixtures.path, 3);
            File.Delete(Fixtures.path);
        }

        if(File.Exists(Fixtures.path_backup))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Fixtures.path_backup, 3);
            File.Delete(Fixtures.path_backup);
        }

        Fixtures.usingBackup = false;

        if(File.Exists(Transfers.path))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Transfers.path, 3);
            File.Delete(Transfers.path);
        }

        if(File.Exists(Transfers.path_backup))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Transfers.path_backup, 3);
            File.Delete(Transfers.path_backup);
        }

        Transfers.usingBackup = false;

        if(File.Exists(Position.path))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Position.path, 3);
            File.Delete(Position.path);
        }

        if(File.Exists(Position.path_backup))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Position.path_backup, 3);
            File.Delete(Position.path_backup);
        }

        Position.usingBackup = false;

        if(File.Exists(Tactic.path))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Tactic.path, 3);
            File.Delete(Tactic.path);
        }

        if(File.Exists(Tactic.path_backup))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + Tactic.path_backup, 3);
            File.Delete(Tactic.path_backup);
        }

        Tactic.usingBackup = false;

        if(File.Exists(History.path))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + History.path, 3);
            File.Delete(History.path);
        }

        if(File.Exists(History.path_backup))
        {
            Debug_Log.Out("Soccer.ClearFiles: delete save game file at path = " + History.path_backup, 3);
            File.Delete(History.path_backup);
        }

        History.usingBackup = false;
        History.corruptBackup = false;
    }

    /// <summary>
    /// Deletes the settings zip and the settings data file with its backup, then resets the
    /// settings backup flags.
    /// </summary>
    public static void ClearSettings()
    {
        if(File.Exists(Game_GlobalVar.saveSettingsFile_path))
        {
            Debug_Log.Out("Soccer.ClearSettings: delete save settings at path = " + Game_GlobalVar.saveSettingsFile_path, 3);
            File.Delete(Game_GlobalVar.saveSettingsFile_path);
        }

        if(File.Exists(Save_Settings.path))
        {
            Debug_Log.Out("Soccer.ClearSettings: delete save settings at path = " + Save_Settings.path, 3);
            File.Delete(Save_Settings.path);
        }

        if(File.Exists(Save_Settings.path_backup))
        {
            Debug_Log.Out("Soccer.ClearSettings: delete save settings at path = " + Save_Settings.path_backup, 3);
            File.Delete(Save_Settings.path_backup);
        }

        Save_Settings.usingBackup = false;
        Save_Settings.corruptBackup = false;
    }

    /// <summary>
    /// File.Copy with overwrite replaces any older backup and throws if the source is missing;
    /// OnBegin and MatchOver call this only after validating the zip.
    /// </summary>
    public static void BackupSave()
    {
        Debug_Log.Out("Soccer.BackupSave: making backup: " + Game_GlobalVar.saveFile_path_backup, 3);
        File.Copy(Game_GlobalVar.saveFile_path, Game_GlobalVar.saveFile_path_backup, true);
    }

    /// <summary>
    /// Same backup step for the settings zip.
    /// </summary>
    public static void BackupSaveSettings()
    {
        Debug_Log.Out("Soccer.BackupSaveSettings: making backup: " + Game_GlobalVar.saveSettingsFile_path_backup, 3);
        File.Copy(Game_GlobalVar.saveSettingsFile_path, Game_GlobalVar.saveSettingsFile_path_backup, true);
    }

    /// <summary>
    /// Prepares all storage before anything is loaded: it checks or repairs the save zip and the
    /// settings zip, creates the Keep and download folders, sets every data type's main and backup
    /// path, then loads names, leagues, club-name edits and settings and applies them to the GUI.
    /// </summary>
    void OnBegin()
    {
        GUI_Manager.gui_Screen_Fade.FadeIn(1.0f, 0, true, Game_GlobalFunc.Lerp_Type.EASE_IN);

        Game_GlobalFunc.showStadium(false);

        // Every path below is built from the platform's persistent data folder.
        Game_GlobalVar.save_path = Application.persistentDataPath;

        Game_GlobalVar.saveFile_path = Path.Combine(Game_GlobalVar.save_path, Game_GlobalVar.saveFileName);
        Game_GlobalVar.saveFile_path_backup = Path.Combine(Game_GlobalVar.save_path, Game_GlobalVar.saveFileName_backup);

        // No zip means a fresh empty one. A valid zip is backed up before use, so the backup is
        // always a copy that passed validation. A damaged zip is replaced from the backup if there
        // is one, or the career files are cleared.
        if(!File.Exists(Game_GlobalVar.saveFile_path))
        {
            Game_GlobalVar.saveFile = new ZipFile();
        }
        else
        {
            if(Game_GlobalFunc.ValidateZip(Game_GlobalVar.saveFile_path))
            {
                BackupSave();
                Game_GlobalVar.saveFile = Ionic.Zip.ZipFile.Read(Game_GlobalVar.saveFile_path);
            }
            else
            {
                if(File.Exists(Game_GlobalVar.saveFile_path_backup))
                {
                    Debug_Log.Out("Soccer.OnBegin: corrupt save game!!! replacing with backup: " + Game_GlobalVar.saveFile_path_backup, 5, null, Debug_Log_Color.RED);
                    File.Copy(Game_GlobalVar.saveFile_path_backup, Game_GlobalVar.saveFile_path, true);
                    Game_GlobalVar.saveFile = Ionic.Zip.ZipFile.Read(Game_GlobalVar.saveFile_path);
                }
                else
                {
                    Debug_Log.Out("Soccer.OnBegin: corrupt save game!!! no backup, starting new game!", 5, null, Debug_Log_Color.RED);
                    ClearFiles();
                    Game_GlobalVar.saveFile = new ZipFile();
                }
            }
        }
        // The zip is only opened here to check or repair it and is released straight away.
        Game_GlobalVar.saveFile.Dispose();

        // The Keep folder holds the settings, analytics, achievement and club-name files, which
        // ClearFiles never deletes.
        Game_GlobalVar.save_path_keep = Game_GlobalVar.save_path + "/Keep";
        DirectoryInfo Game_GlobalVar_save_path_keep = new DirectoryInfo(Game_GlobalVar.save_path_keep);
        if(!(Game_GlobalVar_save_path_keep).Exists)
        {
            Debug_Log.Out("Soccer.OnBegin: Creating keep folder subdirectory: " + Game_GlobalVar.save_path_keep, 3);
            // A failure to create the folder is only logged; startup goes on.
            try
            {
                Game_GlobalVar_save_path_keep.Create();
            }
            catch (Exception Error)
            {
                Debug_Log.Out("Soccer.OnBegin: Creating subdirectory error! =  " + Error.Message, 4, null, Debug_Log_Color.RED);
            }
        }

        // The settings zip lives in the Keep folder and goes through the same check, back up,
        // restore or recreate sequence as the save zip.
        Game_GlobalVar.saveSettingsFile_path = Path.Combine(Game_GlobalVar.save_path_keep, Game_GlobalVar.saveSettingsFileName);
        Game_GlobalVar.saveSettingsFile_path_backup = Path.Combine(Game_GlobalVar.save_path_keep, Game_GlobalVar.saveSettingsFileName_backup);

        if(!File.Exists(Game_GlobalVar.saveSettingsFile_path))
        {
            Game_GlobalVar.saveSettingsFile = new ZipFile();
        }
        else
        {
            if(Game_GlobalFunc.ValidateZipSettings(Game_GlobalVar.saveSettingsFile_path))
            {
                BackupSaveSettings();
                Game_GlobalVar.saveSettingsFile = Ionic.Zip.ZipFile.Read(Game_GlobalVar.saveSettingsFile_path);
            }
            else
            {
                if(File.Exists(Game_GlobalVar.saveSettingsFile_path_backup))
                {
                    Debug_Log.Out("Soccer.OnBegin: corrupt save settings!!! replacing with backup: " + Game_GlobalVar.saveSettingsFile_path_backup, 5, null, Debug_Log_Color.RED);
                    File.Copy(Game_GlobalVar.saveSettingsFile_path_backup, Game_GlobalVar.saveSettingsFile_path, true);
                    Game_GlobalVar.saveSettingsFile = Ionic.Zip.ZipFile.Read(Game_GlobalVar.saveSettingsFile_path);
                }
                else
                {
                    Debug_Log.Out("Soccer.OnBegin: corrupt save settings!!! no backup, create new save settings!", 5, null, Debug_Log_Color.RED);
                    ClearSettings();
                    Game_GlobalVar.saveSettingsFile = new ZipFile();
                }
            }
        }
        Game_GlobalVar.saveSettingsFile.Dispose();

        // check android download folder...
        Game_GlobalVar.download_path = Game_GlobalFunc.GetAndroidDownloadFolder();
        Debug_Log.Out("Soccer.OnBegin: Game_GlobalVar.download_path = " + Game_GlobalVar.download_path, 3, null, Debug_Log_Color.GREEN);
        // The folder is created only when a non-empty path comes back; a null or empty path skips
        // it.
        if(Game_GlobalVar.download_path != null && Game_GlobalVar.download_path != string.Empty)
        {   
            DirectoryInfo Game_GlobalVar_download_path = new DirectoryInfo(Game_GlobalVar.download_path);
            if(!(Game_GlobalVar_download_path).Exists)
            {
                Debug_Log.Out("Soccer.OnBegin: Creating download folder subdirectory: " + Game_GlobalVar.download_path, 3);
                try
                {
                    Game_GlobalVar_download_path.Create();
                }
                catch (Exception Error)
                {
                    Debug_Log.Out("Soccer.OnBegin: Creating subdirectory error! =  " + Error.Message, 4, null, Debug_Log_Color.RED);
                }
            }
        }

        // All data types must get their paths here, before any Load or Save call below or in
        // OnStart.
        Save_Data.path = Path.Combine(Game_GlobalVar.save_path, Save_Data.saveFile);
        Save_Data.path_backup = Path.Combine(Game_GlobalVar.save_path, Save_Data.saveFile_backup);
        
        Save_Changes.path = Path.Combine(Game_GlobalVar.save_path, Save_Changes.saveFile);
        Save_Changes.path_backup = Path.Combine(Game_GlobalVar.save_path, Save_Changes.saveFile_backup);
        
        Team.path = Path.Combine(Game_GlobalVar.save_path, Team.saveFile);
        Team.path_backup = Path.Combine(Game_GlobalVar.save_path, Team.saveFile_backup);
        
        League.path = Path.Combine(Game_GlobalVar.save_path, League.saveFile);
        League.path_backup = Path.Combine(Game_GlobalVar.save_path, League.saveFile_backup);
        
        Fixtures.path = Path.Combine(Game_GlobalVar.save_path, Fixtures.saveFile);
        Fixtures.path_backup = Path.Combine(Game_GlobalVar.save_path, Fixtures.saveFile_backup);
        
        Transfers.path = Path.Combine(Game_GlobalVar.save_path, Transfers.saveFile);
        Transfers.path_backup = Path.Combine(Game_GlobalVar.save_path, Transfers.saveFile_backup);
        
        Position.path = Path.Combine(Game_GlobalVar.save_path, Position.saveFile);
        Position.path_backup = Path.Combine(Game_GlobalVar.save_path, Position.saveFile_backup);
        
        Tactic.path = Path.Combine(Game_GlobalVar.save_path, Tactic.saveFile);
        Tactic.path_backup = Path.Combine(Game_GlobalVar.save_path, Tactic.saveFile_backup);
        
        History.path = Path.Combine(Game_GlobalVar.save_path, History.saveFile);
        History.path_backup = Path.Combine(Game_GlobalVar.save_path, History.saveFile_backup);
        
        Save_Settings.path = Path.Combine(Game_GlobalVar.save_path_keep, Save_Settings.saveZip);
        Save_Settings.path_backup = Path.Combine(Game_GlobalVar.save_path_keep, Save_Settings.saveFile_backup);
        
        Analytics.path = Path.Combine(Game_GlobalVar.save_path_keep, Analytics.saveFile);
        Analytics.path_backup = Path.Combine(Game_GlobalVar.save_path_keep, Analytics.saveFile_backup);
        
        Achievement_Manager.path = Path.Combine(Game_GlobalVar.save_path_keep, Achievement_Manager.saveFile);
        Achievement_Manager.path_backup = Path.Combine(Game_GlobalVar.save_path_keep, Achievement_Manager.saveFile_backup);
        
        Save_EditClubName.path = Path.Combine(Game_GlobalVar.save_path_keep, Save_EditClubName.saveFile);
        Save_EditClubName.path_backup = Path.Combine(Game_GlobalVar.save_path_keep, Save_EditClubName.saveFile_backup);

        // Player names and leagues are loaded before the club-name edits so the edits have clubs
        // to apply to.
        Strings_Name.LoadPlayerNames();
        League.LoadAllLeagues();

        // With neither file present the list keeps its empty default.
        if(!File.Exists(Save_EditClubName.path) && !File.Exists(Save_EditClubName.path_backup))
        {
        }
        else
        {
            edit_ClubNameList = Save_EditClubName.Load(Save_EditClubName.path);
        }
        
        // corruptBackup makes the current in-memory list be written out again; otherwise, when the
        // load left usingBackup set, the backup file is copied over the main one.
        if(Save_EditClubName.corruptBackup == true)
        {
            Debug_Log.Out("Soccer.OnBegin: Save_EditClubName is missing! Recreating file!" + Save_EditClubName.path_backup, 4, null, Debug_Log_Color.ORANGE);
            Save_EditClubName.Save(Save_EditClubName.path);
        }
        else
        {
            if(Save_EditClubName.usingBackup == true)
            {
                File.Copy(Save_EditClubName.path_backup, Save_EditClubName.path, true);
            }
        }
        
        // Applied after every load path, including the empty list.
        Save_EditClubName.use_EditClubName();

        // With no settings files at all, the defaults are written first; otherwise they are
        // loaded.
        if(!File.Exists(Save_Settings.path) && !File.Exists(Save_Settings.path_backup))
        {
            saveSettings.Save(Save_Settings.path);
        }
        else
        {
            saveSettings = Save_Settings.Load(Save_Settings.path);
        }

        // Same repair rule as for the club names: rewrite on corruptBackup, copy backup over main
        // on usingBackup.
        if(Save_Settings.corruptBackup == true)
        {
            Debug_Log.Out("Soccer.OnBegin: save settings is missing! Recreating file!" + Save_Settings.path_backup, 4, null, Debug_Log_Color.ORANGE);
            saveSettings.Save(Save_Settings.path);
        }
        else
        {
            if(Save_Settings.usingBackup == true)
            {
                File.Copy(Save_Settings.path_backup, Save_Settings.path, true);
            }
        }

        // The device language is recorded alongside the saved language choice.
        Game_GlobalVar.language_system = Application.systemLanguage;
        Debug_Log.Out("Soccer.OnBegin: Device Language = " + Game_GlobalVar.language_system + ", language in settings = " + saveSettings.setting_Language, 3);
        
        // Init_GUI runs after the settings load so the buttons show the saved values.
        Init_GUI();
        
        // The sliders are initialised before draw quality, camera and stadium are applied from
        // them.
        GUI_OnSlider.Init();
        GUI_OnSlider.SetDrawQuality();
        GUI_OnSlider.SetCamera(true);
        GUI_OnSlider.SetStadium();

        GUI_Manager.ShowPitchAndPlayers(false);
    }

    /// <summary>
    /// Hides every message and screen, then decides new or loaded career by whether Save_Data.Read
    /// succeeds, and prepares the tactics to match.
    /// </summary>
    void OnBeginEnd()
    {
        GUI_Manager.Message_Tip.gameObject.SetActive(false);
        GUI_Manager.Message_Achievement.gameObject.SetActive(false);
        GUI_Manager.Message_Match.gameObject.SetActive(false);
        GUI_Manager.Message_HalfTime.gameObject.SetActive(false);
        GUI_Manager.Message_NoClear.gameObject.SetActive(false);
        GUI_Manager.Message_NoClear_Cash.gameObject.SetActive(false);

        GUI_Manager.screens_Off();
        GUI_Manager.bars_Off();
        Game_GlobalFunc.GameState(g_GameState.NONE);

        // A failed read means no usable career: the country choice starts and any leftover career
        // files are removed.
        if(!Save_Data.Read(Save_Data.path))
        {
            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.CHOOSE_COUNTRY);
            GUI_Manager.screen_ChooseTeam();
            loadSave = false;
            ClearFiles();
        }
        else
        {
            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.START);
            loadSave = true;
        }
        
        // A new career gets default tactics. A loaded one reads the list first, because
        // convertListToDict builds the dictionary from tacticsList before InitTactic uses it.
        if(!loadSave)
        {
            Tactic.Init();
        }
        else
        {
            tacticsList = Tactic.Load(Tactic.path);
            
            Tactic.convertListToDict();
            
            Tactic.InitTactic();
        }
    }

    /// <summary>
    /// Loads or builds every piece of the career in a fixed order: save data, club changes, league,
    /// fixtures, teams, tactics, squad, positions, transfers, history, analytics and achievements,
    /// then spawns players. Any fatal gap calls Restart and returns so nothing later runs on
    /// missing data; lesser gaps rebuild the file and carry on.
    /// </summary>
    void OnStart()
    {
        // A new career starts from InitSaveData; a loaded one reads the file.
        if(!loadSave)
        {
            Save_Data.InitSaveData();
        }
        else
        {
            saveData = Save_Data.Load(Save_Data.path);
        }

        // corruptBackup on the save data is fatal. Otherwise a load served from the backup is
        // copied over the main file, unless all data lives in one compressed file.
        if(Save_Data.corruptBackup == true)
        {
            Restart("Soccer.OnStart: save data load error! - RESTARTING");
            return;
        }
        else
        {
            if(Save_Data.usingBackup == true && !Game_GlobalVar.compressSaveSingleFile)
            {
                File.Copy(Save_Data.path_backup, Save_Data.path, true);
            }
        }

        // A new career writes an empty change list; a loaded one drops changes that no longer
        // differ and applies the rest to the clubs.
        if(!loadSave)
        {
            Save_Changes.Save(Save_Changes.path);
        }
        else
        {
            saveChanges = Save_Changes.Load(Save_Changes.path);
            Save_Changes.RemoveUnchanged();
            Save_Changes.InitChangesToClubs();
        }
        
        if(Save_Changes.corruptBackup == true)
        {
            Restart("Soccer.OnStart: save changes error! - RESTARTING");
            return;
        }
        else
        {
            if(Save_Changes.usingBackup == true && !Game_GlobalVar.compressSaveSingleFile)
            {
                File.Copy(Save_Changes.path_backup, Save_Changes.path, true);
            }
        }

        Build_Date.UpdateBuildDate();

        if(!loadSave)
        {
            // ChosenTeam counts from 1 with 0 meaning none, so choosing team 3 takes teams[2].
            currentLeague = League.getLeague(GUI_Manager.ChosenCountry, GUI_Manager.ChosenLeague);
            Team teamTemp = currentLeague.teams[GUI_Manager.ChosenTeam - 1];

            // The chosen team, its formation, country and league become the saved identity of the
            // career.
            saveData.playerTeam = teamTemp.team;
            saveData.formation = teamTemp.formation;
            saveData.country = GUI_Manager.ChosenCountry;
            saveData.league = GUI_Manager.ChosenLeague;
            
            Init_GUI();
        }
        else
        {
            // A loaded career finds its league by team; a league that cannot be found is fatal.
            currentLeague = League.findLeague(saveData.playerTeam);
            if(currentLeague == null)
            {
                Restart("Soccer.OnStart: league not found error! - RESTARTING");
                return;
            }

            currentLeague.teams = League.Load(League.path);
        }

        // An empty team list after loading is fatal; otherwise the usual backup copy applies.
        if(currentLeague != null && currentLeague.teams.Count > 0)
        {
            if(League.usingBackup == true && !Game_GlobalVar.compressSaveSingleFile)
            {
                File.Copy(League.path_backup, League.path, true);
            }
        }
        else
        {
            Restart("Soccer.OnStart: league load error! - RESTARTING");
            return;
        }
        
        // Club-name edits are applied again because the league's team data was just replaced.
        Save_EditClubName.use_EditClubName();

        if(!loadSave)
        {
            Fixtures.InitFixtureList();
        }
        else
        {
            fixtures = Fixtures.Load(Fixtures.path);
        }

        // No fixtures is fatal; the log text names InitFixtureList whichever path produced the
        // list.
        if(fixtures.fixtureList == null || fixtures.fixtureList.Count <= 0)
        {
            Restart("Fixtures.InitFixtureList: fixtures load error! - RESTARTING");
            return;
        }
        else
        {
            if(Fixtures.usingBackup == true && !Game_GlobalVar.compressSaveSingleFile)
            {
                File.Copy(Fixtures.path_backup, Fixtures.path, true);
            }
        }

        // The league is written back at once, so a new career has its league file from the start.
        currentLeague.Save(League.path);

        // teamClient and teamPractice are fresh teams each time; the opponent starts as the
        // practice team.
        teamPlayer = Team.findTeam(saveData.playerTeam, false);
        teamClient = new Team();
        teamPractice = new Team();

        teamPlayer.Init();
        teamClient.Init();
        teamPractice.Init();

        teamPractice.name = "Practice";
        teamOpponent = teamPractice;

        // An empty tactics list is rebuilt and written rather than treated as fatal.
        if(tacticsList.Count <= 0)
        {
            Debug_Log.Out("Soccer.OnStart: tactics load error! Recreating file!", 4, null, Debug_Log_Color.ORANGE);
            Tactic.Init();
            Tactic.Save(Tactic.path);
        }
        else
        {
            if(Tactic.usingBackup == true && !Game_GlobalVar.compressSaveSingleFile)
            {
                File.Copy(Tactic.path_backup, Tactic.path, true);
            }
        }

        // TryGetValue leaves currentPlayerTactic null when the formation has no tactic;
        // playerPos_target then uses the players' own pitch positions.
        if(tactics.TryGetValue(saveData.formation, out Tactic.currentPlayerTactic))
        {
            Debug_Log.Out("Soccer.OnStart: tactic = " + Tactic.currentPlayerTactic.name, 3);
        }

        // A new career creates the squad, sets quality, copies the team's cash into both cash
        // fields and the quality into the manager rating, sets wages, then writes save data and
        // squad.
        if(!loadSave)
        {
            teamPlayer.squad = new List<Member>();
            teamPlayer.CreateTeamSquad();

            teamPlayer.initQualityStart();
            saveData.cash = teamPlayer.cash;
            saveData.cash_startSeason = saveData.cash;
            saveData.managerRating = teamPlayer.quality;
            teamPlayer.initWagesStart();

            saveData.Save(Save_Data.path);
            teamPlayer.Save(Team.path);
        }
        else
        {
            teamPlayer.squad = Team.Load(Team.path);
        }

        // An empty squad is fatal whether it was created or loaded.
        if(teamPlayer.squad.Count <= 0)
        {
            Restart("Soccer.OnStart: squad load error! - RESTARTING");
            return;
        }
        else
        {
            if(Team.usingBackup == true && !Game_GlobalVar.compressSaveSingleFile)
            {
                File.Copy(Team.path_backup, Team.path, true);
            }
        }

        League.checkLeague();

        // A new career writes the position list as it stands; a loaded career reads it.
        if(!loadSave)
        {
            Position.Save(Position.path);
        }
        else
        {
            positionsList = Position.Load(Position.path);
        }

        if(positionsList.Count <= 0)
        {
            Debug_Log.Out("Soccer.OnStart: positions load error! Recreating file", 4, null, Debug_Log_Color.ORANGE);
            // The fallback builds 11 positions from the first 11 squad members and the formation's
            // default rows and columns, so it needs a squad of at least 11 and a tactic for
            // teamPlayer.formation.
            for (int i = 0; i < 11; i++)
            {
                Position tempPosition = new Position();

                Tactic tempTactic;
                tactics.TryGetValue(teamPlayer.formation, out tempTactic);

                tempPosition.memberID = teamPlayer.squad[i].ID;
                tempPosition.member = teamPlayer.squad[i];
                tempPosition.pitchPosition.lengthways = tempTactic.formation_length_default[i];
                tempPosition.pitchPosition.across = tempTactic.formation_across_default[i];

                positionsList.Add(tempPosition);
            }
            
            Position.Save(Position.path);
        }
        else
        {
            if(Position.usingBackup == true && !Game_GlobalVar.compressSaveSingleFile)
            {
                File.Copy(Position.path_backup, Position.path, true);
            }
        }
        // findMembers runs on every path so each position is linked to its squad member.
        Position.findMembers();

        // Both a new career and an empty loaded list create a transfer list, write it and write
        // the save data again.
        if(!loadSave)
        {
            Transfers.CreateTransferList();
            Transfers.Save(Transfers.path);
            saveData.Save(Save_Data.path);
        }
        else
        {
            transferList = Transfers.Load(Transfers.path);
        }

        if(transferList.Count <= 0)
        {
            Debug_Log.Out("Soccer.OnStart: transfer list is missing!" + Transfers.path_backup, 4, null, Debug_Log_Color.RED);
            Transfers.CreateTransferList();
            Transfers.Save(Transfers.path);
            saveData.Save(Save_Data.path);
        }
        else
        {
            if(Transfers.usingBackup == true && !Game_GlobalVar.compressSaveSingleFile)
            {
                File.Copy(Transfers.path_backup, Transfers.path, true);
            }
        }

        // A damaged history is rewritten from memory rather than treated as fatal; the backup flag
        // is cleared after copying.
        if(!loadSave)
        {
            History.Save(History.path);
        }
        else
        {
            historyList = History.Load(History.path);
        }

        if(History.corruptBackup == true)
        {
            Debug_Log.Out("Soccer.OnStart: history is corrupted!" + History.path_backup, 4, null, Debug_Log_Color.RED);
            History.Save(History.path);
        }
        else
        {
            if(History.usingBackup == true && !Game_GlobalVar.compressSaveSingleFile)
            {
                File.Copy(History.path_backup, History.path, true);
                History.usingBackup = false;
            }
        }

        // Analytics are created on first run and loaded afterwards.
        if(!File.Exists(Analytics.path) && !File.Exists(Analytics.path_backup))
        {
            Analytics.Save(Analytics.path, "New");
        }
        else
        {
            analytics = Analytics.Load(Analytics.path);
        }
        // The app-start count goes up once per launch, after the saved counters are loaded.
        if(!justLoaded)
        {
            justLoaded = true;
            analytics.numberAppStarted++;
        }
        
        // A loaded career with no play time means the analytics were lost, so the current counters
        // are written out with a "Missing" tag.
        if(analytics.timePlayed <= 0 && loadSave == true)
        {
            Debug_Log.OutPause("Soccer.OnStart: analytics is missing!" + Analytics.path_backup, 5, null, Debug_Log_Color.RED);
            Analytics.Save(Analytics.path, "Missing");
        }
        else
        {
            if(Analytics.usingBackup == true)
            {
                File.Copy(Analytics.path_backup, Analytics.path, true);
                Analytics.usingBackup = false;
            }
        }
        // From here on, pause and quit may write analytics.
        analytics_allowSave = true;

        // With no files the achievement list is built from scratch; after a load it is rebuilt
        // only when the loaded list is null.
        if(!File.Exists(Achievement_Manager.path) && !File.Exists(Achievement_Manager.path_backup))
        {
            Achievement_Manager.InitAchievementList(true);
        }
        else
        {
            achievements = Achievement_Manager.Load(Achievement_Manager.path);
            Achievement_Manager.InitAchievementList(achievements.achievementList == null);
        }

        if(achievements.achievementList == null)
        {
            Debug_Log.Out("Soccer.OnStart: achievements is missing! Recreating file!" + Achievement_Manager.path_backup, 4, null, Debug_Log_Color.ORANGE);
            Achievement_Manager.InitAchievementList(true);
        }
        else
        {
            if(Achievement_Manager.usingBackup == true)
            {
                File.Copy(Achievement_Manager.path_backup, Achievement_Manager.path, true);
                Achievement_Manager.usingBackup = false;
            }
        }

        // Players are spawned once per run; later OnStart calls reuse them.
        if(spawnInit == false)
        {
            spawnInit = true;
            SpawnPlayers(teamPlayer);
            SpawnPlayers(teamOpponent);
        }

        // Both teams point at the static spawned-player arrays, so a restarted career drives the
        // same Player objects.
        teamPlayer.match_Var.players = Team.TeamPlayer_list;
        teamOpponent.match_Var.players = Team.TeamOpponent_list;

        Game_GlobalFunc.GameState(g_GameState.GAME);
    }

    /// <summary>
    /// Sets up a practice session: chooses the message, creates a practice Match, scales the
    /// practice team to the player's team, places both teams in formation and shows them with the
    /// ball.
    /// </summary>
    void PracticeInit()
    {
        GUI_Manager.screens_Off();
        GUI_Manager.barsSetActive(true, false);

        // A goal scored in practice shows a different message; the pending kick-off is then
        // cleared.
        if(KickOff == Football.KickOff_State.GOAL_PLAYER ||
           KickOff == Football.KickOff_State.GOAL_OPPPONENT)
        {
            GUI_Manager.guiScript.message_Match_PracticeGoal();
        }
        else
        {
            GUI_Manager.guiScript.message_Match_Practice();
        }
        
        KickOff = Football.KickOff_State.NONE;
        matchCurrent = new Match();
        matchCurrent.PracticeInit();

        // Practice quality is three quarters of the player's quality, truncated: quality 10 gives
        // 7, and quality 1 gives 0, which the team then raises to 1.
        saveSettings.setting_AI_PracticeQuality = (int)(teamPlayer.quality * 0.75f);
        teamPractice.quality = (int)saveSettings.setting_AI_PracticeQuality;
        
        if(teamPractice.quality < 1)
        {
            teamPractice.quality = 1;
        }

        GUI_OnSlider.Set_AI_PracticeQuality_Auto();
        
        // Sprint history from earlier play is discarded.
        if(Sprints_Player.Count > 0)
        {
            Sprints_Player.Clear();
        }

        // Outside matches the player's team always takes the UP half and the practice team the
        // DOWN half.
        teamPlayer.initPlayers();
        teamOpponent.initPlayers();

        teamPlayer.AssignFormation(saveData.formation, Football.Pitch_Half.UP);
        teamOpponent.AssignFormation(teamOpponent.formation, Football.Pitch_Half.DOWN);

        // Positions are reset after formations are assigned because ResetPlayerPositions reads
        // each player's pitch position and half.
        ResetPlayerPositions(teamPlayer, matchCurrent.kickingOff);
        ResetPlayerPositions(teamOpponent, matchCurrent.kickingOff);

        ShowOnPitchPlayers(true);

        GUI_Manager.setGoalColor();

        // The ball is only reset when it exists and is active.
        if(ball != null && ball.isActiveAndEnabled)
        {
            ball.resetBall();
        }
    }

    /// <summary>
    /// Applies the set-up for the chosen practice type. Penalty practice and the saves test place
    /// the taker and keeper by hand and set a dead-ball penalty; the other types keep the formation
    /// positions from PracticeInit.
    /// </summary>
    void PracticeTypeInit()
    {
        if(matchCurrent.type == Football.Match_Type.PRACTICE_UNOPPOSED)
        {
            // standard params...
        }
        else if(matchCurrent.type == Football.Match_Type.PRACTICE_OPPOSED)
        {
            // standard params...
        }
        else if(matchCurrent.type == Football.Match_Type.PRACTICE_PENALTIES)
        {
            // Penalty practice: the player's slot 10 and the ball go to (0, 35) facing 0 degrees,
            // and the opponent's slot 0 stands at (0, 44) facing 180.
            SetPlayerCoords(teamPlayer.match_Var.players[10], 0, 35, 0);
            SetPlayerCoords(teamOpponent.match_Var.players[0], 0, 44, 180);

            SetBallCoords(0, 35);

            matchCurrent.ballInPlay = false;
            matchCurrent.restartTeam = teamPlayer;
            matchCurrent.restartPlayer = teamPlayer.match_Var.players[10];
            matchCurrent.deadBall = Football.DeadBall.PENALTY;
        }
        else if(matchCurrent.type == Football.Match_Type.PRACTICE_TACKLING)
        {
            // standard params...
        }
        else if(matchCurrent.type == Football.Match_Type.DEBUG_SAVES)
        {
            // The saves test mirrors it: the opponent's slot 10 and the ball at (0, -35), the
            // player's slot 0 at (0, -44).
            SetPlayerCoords(teamOpponent.match_Var.players[10], 0, -35, 180);
            SetPlayerCoords(teamPlayer.match_Var.players[0], 0, -44, 0);

            SetBallCoords(0, -35);

            matchCurrent.ballInPlay = false;
            matchCurrent.restartTeam = teamOpponent;
            matchCurrent.restartPlayer = teamOpponent.match_Var.players[10];
            matchCurrent.deadBall = Football.DeadBall.PENALTY;
        }
        else if(matchCurrent.type == Football.Match_Type.DEBUG_OPPOSITION)
        {
            // standard params...
        }

        // Squad members are bound to the player's team slots after any hand placement.
        teamPlayer.assignMemberToPlayers();
        teamPlayer.initPlayersForMatch();

        // A rating request flagged by MatchOver is shown once here and then cleared.
        if(Rate_App.showRateAppDialogBox == true)
        {
            Rate_App.showRateAppDialogBox = false;
            Rate_App.AskForRating(false);
        }
    }

    void PracticeOver()
    {
        // standard params...
    }

    /// <summary>
    /// Builds the league match once per kick-off cycle, then places both teams, binds members,
    /// resets the week's finances and restores three substitutions.
    /// </summary>
    void MatchInit()
    {
        if(kickOffInit == false)
        {
            kickOffInit = true;

            matchCurrent = new Match();
            
            // The home side kicks off and takes the UP half; when the player is away the roles
            // flip.
            if(nextFixture.teamHome == teamPlayer.team)
            {
                teamPlayer.Init();
                teamOpponent = Team.findTeam(nextFixture.teamAway, false);
                teamOpponent.Init();
                
                matchCurrent.homeTeam = teamPlayer;
                matchCurrent.awayTeam = teamOpponent;
                matchCurrent.kickingOff = teamPlayer;
            }
            else
            {
                teamPlayer.Init();
                teamOpponent = Team.findTeam(nextFixture.teamHome, false);
                teamOpponent.Init();
                
                matchCurrent.homeTeam = teamOpponent;
                matchCurrent.awayTeam = teamPlayer;
                matchCurrent.kickingOff = teamOpponent;
            }

            // The replay buffer is cleared with each new match.
            matchCurrent.Init();
            MP_Manager.ReplayClearAndInit();
        }

        if(Sprints_Player.Count > 0)
        {
            Sprints_Player.Clear();
        }

        teamPlayer.initPlayers();
        teamOpponent.initPlayers();

        // The home team always takes UP, so the player's half depends on the fixture.
        if(matchCurrent.homeTeam == teamPlayer)
        {
            teamPlayer.AssignFormation(saveData.formation, Football.Pitch_Half.UP);
            teamOpponent.AssignFormation(teamOpponent.formation, Football.Pitch_Half.DOWN);
        }
        else
        {
            teamPlayer.AssignFormation(saveData.formation, Football.Pitch_Half.DOWN);
            teamOpponent.AssignFormation(teamOpponent.formation, Football.Pitch_Half.UP);
        }
        
        // Positions reset after formations, with the kick-off team known.
        ResetPlayerPositions(teamPlayer, matchCurrent.kickingOff);
        ResetPlayerPositions(teamOpponent, matchCurrent.kickingOff);

        teamPlayer.assignMemberToPlayers();
        teamOpponent.assignMemberToPlayers();
        teamPlayer.initPlayersForMatch();

        // All weekly money figures start the match at zero.
        saveData.weekly_Costs = 0;
        saveData.weekly_FeesOut = 0;
        saveData.weekly_Income = 0;
        saveData.weekly_MatchBonus = 0;
        saveData.weekly_AdBonus = 0;
        saveData.weekly_FeesIn = 0;
        saveData.weekly_Profit = 0;

        teamPlayer.match_Var.bonus = 0;
        teamPlayer.match_Var.bonus_notAdjusted = 0;

        // The first-match event is sent only while the started count is still 0, before it is
        // incremented.
        if(analytics.matches_started == 0)
        {
            AnalyticsUnity.OnFirstMatchStarted();
        }
        analytics.matches_started++;

        SubsRemaining = 3;
    }

    /// <summary>
    /// Once the scorer message has gone, the pending kick-off is cleared and a replay is started.
    /// </summary>
    void WaitKickOff()
    {
        if(!GUI_Manager.Message_Scorer.isActiveAndEnabled)
        {
            KickOff = Football.KickOff_State.NONE;

            MP_Manager.ReplayStart(2.0f, 0.5f);
        }
    }

    /// <summary>
    /// Re-enables gravity on the ball, lines both teams up for the kick-off team, shows players and
    /// ball, and clears the half-time swap flag before the kick-off message.
    /// </summary>
    void PrepareForKickOff()
    {
        ball.rigid_body.useGravity = true;

        GUI_Manager.Button_Continue_Screen.SetActive(false);

        ResetPlayerPositions(teamPlayer, matchCurrent.kickingOff);
        ResetPlayerPositions(teamOpponent, matchCurrent.kickingOff);

        ShowOnPitchPlayers(true);

        GUI_Manager.setGoalColor();

        if(ball != null && ball.isActiveAndEnabled)
        {
            ball.resetBall();
        }

        matchCurrent.match_swap_halfTime = false;

        GUI_Manager.guiScript.message_Match_KickOff();
    }

    void Replay()
    {
        MP_Manager.ReplayUpdate();
    }

    /// <summary>
    /// Host side of multiplayer setup. Once a client name arrives and the server is not yet ready,
    /// it marks itself ready, makes the client team the away opponent with an empty squad, spawns
    /// networked objects and binds members; once ready it moves to data exchange.
    /// </summary>
    void MP_MatchSpawn()
    {
        if(!match_MP.IsReady_Server && match_MP.Name_Client != string.Empty)
        {
            match_MP.NetworkName_Server = teamPlayer.name;
            match_MP.NetworkIsReady_Server = true;

            matchCurrent = new Match();

            teamPlayer.Init();
            // The client's team replaces the opponent for the whole multiplayer match.
            teamOpponent = teamClient;
            teamOpponent.Init();

            if(teamOpponent.squad.Count > 0)
            {
                teamOpponent.squad.Clear();
            }

            matchCurrent.homeTeam = teamPlayer;
            matchCurrent.awayTeam = teamOpponent;
            matchCurrent.kickingOff = teamPlayer;
            matchCurrent.Init();
            MP_Manager.ReplayClearAndInit();
            
            // A placeholder fixture with week -1 and an empty scorer list stands in for the league
            // fixture.
            nextFixture = new Fixture();
            nextFixture.weekNum = -1;
            nextFixture.scorers = new List<Scorers>();

            teamPlayer.initPlayers();
            teamOpponent.initPlayers();
            MP_Spawner.SpawnObjects(teamPlayer);
            MP_Spawner.SpawnObjects(teamOpponent);
            MP_Spawner.SpawnBall();

            teamPlayer.assignMemberToPlayers();
            teamOpponent.assignMemberToPlayers();
        }

        if(match_MP.IsReady_Server && match_MP.Name_Client != string.Empty)
        {
            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.MP_MATCH_GET_DATA);
        }
    }

    /// <summary>
    /// Waits until both ends report ready before match initialisation.
    /// </summary>
    void MP_MatchGetData()
    {
        if(match_MP != null)
        {
            if(match_MP.IsReady_Server && match_MP.IsReady_Client)
            {
                Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.MP_MATCH_INIT);
            }
        }
    }

    /// <summary>
    /// Multiplayer counterpart of MatchInit: always a friendly, formations by home side, finances
    /// reset.
    /// </summary>
    void MP_MatchInit()
    {
        matchCurrent.type = Football.Match_Type.FRIENDLY;

        if(matchCurrent.homeTeam == teamPlayer)
        {
            teamPlayer.AssignFormation(saveData.formation, Football.Pitch_Half.UP);
            teamOpponent.AssignFormation(teamOpponent.formation, Football.Pitch_Half.DOWN);
        }
        else
        {
            teamPlayer.AssignFormation(saveData.formation, Football.Pitch_Half.DOWN);
            teamOpponent.AssignFormation(teamOpponent.formation, Football.Pitch_Half.UP);
        }

        // Unlike MatchInit, both teams are prepared for the match here.
        teamPlayer.initPlayersForMatch();
        teamOpponent.initPlayersForMatch();

        saveData.weekly_Costs = 0;
        saveData.weekly_FeesOut = 0;
        saveData.weekly_Income = 0;
        saveData.weekly_MatchBonus = 0;
        saveData.weekly_AdBonus = 0;
        saveData.weekly_FeesIn = 0;
        saveData.weekly_Profit = 0;

        teamPlayer.match_Var.bonus = 0;
        teamPlayer.match_Var.bonus_notAdjusted = 0;

        analytics.matches_MP_started++;

        SubsRemaining = 3;
    }
    
    void DoScreenTutorials()
    {
        // This relies on enum order: every state declared from PRACTICE_INIT onwards runs the
        // tutorials.
        if(State >= Football.Game_State.PRACTICE_INIT)
        {
            Tutorial_Manager.tutorialScript.tutorial_Start();
            Tutorial_Manager.tutorialScript.tutorialAuto_Swipe();
            Tutorial_Manager.tutorialScript.tutorialAuto_Sprint();
            Tutorial_Manager.tutorialScript.tutorialAuto_Tackle();
            Tutorial_Manager.tutorialScript.tutorialAuto_Practice();
            Tutorial_Manager.tutorialScript.tutorialAuto_Match();
            Tutorial_Manager.tutorialScript.tutorial_Tactics();
            Tutorial_Manager.tutorialScript.tutorial_Squad();
            Tutorial_Manager.tutorialScript.tutorial_Transfers();
            Tutorial_Manager.tutorialScript.tutorialMatch_Controls();
            Tutorial_Manager.tutorialScript.tutorialAuto_Settings();
            Tutorial_Manager.tutorialScript.tutorialAuto_Help();
            Tutorial_Manager.tutorialScript.tutorialAuto_NoFlick();

            // The tutorial timer only advances in those states.
            Tutorial_Manager.tutorial_timer += Time.deltaTime;
        }
    }

    /// <summary>
    /// Per-frame practice: handles the tutorial reset, gestures, sprint timers, match timers and
    /// AI, and both teams' movement. While paused, only a tutorial that allows testing the controls
    /// may process gestures.
    /// </summary>
    void OnPracticeInProgress()
    {
        if(saveSettings.reset_tutorial == true)
        {
            Tutorial_Manager.tutorialScript.reset();
        }

        if(!Game_GlobalVar.gamePaused)
        {
            // A tap takes precedence over a swipe in the same frame.
            if(Game_GlobalVar.gestureTap)
            {
                OnTap();
            }
            else if(Game_GlobalVar.gestureSwipe)
            {
                OnSwipe();
            }

            UpdateSprintTimers();
            matchCurrent.InProgressTimers();
            matchCurrent.InProgressAI();
            teamPlayer.InProgress();
            teamOpponent.InProgress();
        }
        else
        {
            if(Tutorial_Manager.tutorial_testControlsWhilstPaused == true)
            {
                if(Game_GlobalVar.gestureTap)
                {
                    OnTap();
                }
                else if(Game_GlobalVar.gestureSwipe)
                {
                    OnSwipe();
                }
            }
        }

        // Penalty practice needs its own update every frame, paused or not.
        if(matchCurrent.type == Football.Match_Type.PRACTICE_PENALTIES)
        {
            Match.updatePenalties();
        }
    }

    /// <summary>
    /// Per-frame match play: gestures, sprint timers, match logic and both teams while unpaused,
    /// then the half-time change, a recovery for a missed second-half state and the closing
    /// tick-tock sound.
    /// </summary>
    void OnInProgress()
    {
        if(!Game_GlobalVar.gamePaused)
        {
            if(Game_GlobalVar.gestureTap)
            {
                OnTap();
            }
            else if(Game_GlobalVar.gestureSwipe)
            {
                OnSwipe();
            }

            UpdateSprintTimers();
            // Match logic runs before its timers and AI, and the teams move after them.
            matchCurrent.InProgress();
            matchCurrent.InProgressTimers();
            matchCurrent.InProgressAI();
            teamPlayer.InProgress();
            teamOpponent.InProgress();
        }

        // The second half starts only once the half-time message is gone and players are not held
        // by the pause screen; the pause override is then released.
        if(GUI_Manager.Message_HalfTime.isActiveAndEnabled == false &&
           KickOff == Football.KickOff_State.SECOND_HALF &&
           !GUI_Manager.guiScreen_pausePlayers)
        {
            matchCurrent.HalfTimeChange();
            Game_GlobalVar.gamePaused_Override = false;
        }

        // At 45 minutes in the second half with the override still held, KickOff is forced to
        // SECOND_HALF so the change above can run.
        if(matchCurrent.match_time == 45 && matchCurrent.match_secondHalf == true &&
           KickOff != Football.KickOff_State.SECOND_HALF && 
           Game_GlobalVar.gamePaused_Override)
        {
            Debug_Log.Out("Soccer.OnInProgress: Warning!!! Soccer.KickOff = " + KickOff + ", should be = " + Football.KickOff_State.SECOND_HALF, 4, null, Debug_Log_Color.RED);
            KickOff = Football.KickOff_State.SECOND_HALF;
        }

        // sound fx for end of half, match over - must go after halftime check!
        if(matchCurrent.match_firstHalf == true && matchCurrent.match_secondHalf == false)
        {
            // The tick-tock loops during the last tenth of each half: from 40.5 minutes in the
            // first half and from 81 in the second, and stops while paused.
            float half = matchCurrent.match_timer / 45.0f;
            if(half >= 0.9f && !Game_GlobalVar.gamePaused)
            {
                AudioManager.playSoundLooping(AudioManager.soundFX_GUI_tickTock);
            }
            else
            {
                AudioManager.stopSoundLooping(AudioManager.soundFX_GUI_tickTock);
            }
        }
        else if(matchCurrent.match_secondHalf == true)
        {
            float half = matchCurrent.match_timer / 90.0f;
            if(half >= 0.9f && !Game_GlobalVar.gamePaused)
            {
                AudioManager.playSoundLooping(AudioManager.soundFX_GUI_tickTock);
            }
            else
            {
                AudioManager.stopSoundLooping(AudioManager.soundFX_GUI_tickTock);
            }
        }
    }

    /// <summary>
    /// Stops the tick-tock, shows the match-over message, clears queued bottom messages and starts
    /// the fade.
    /// </summary>
    void MatchOverInit()
    {
        AudioManager.stopSoundLooping(AudioManager.soundFX_GUI_tickTock);
        
        GUI_Manager.guiScript.message_Match_Over();
        GUIMessage_Bottom_Script.clearAllMessages();
        
        GUI_Manager.gui_Screen_Fade.FadeOut(0.5f, 1.5f, true, Game_GlobalFunc.Lerp_Type.EASE_IN);
    }

    /// <summary>
    /// Runs once the match-over message has left: records league positions, applies the result to
    /// fixtures, league, finances and squad, awards achievements, backs up validated saves and
    /// moves to the ratings screen. Posting SHOW_RATINGS at the end keeps it from running twice.
    /// </summary>
    void MatchOver()
    {
        if(!GUI_Manager.Message_Match_Move.isActiveAndEnabled)
        {
            isInTopThree = false;
            isOppoInTopThree = false;
            isInBottomThree = false;
            isOppoInBottomThree = false;

            showTip = true;
            // Positions are read before the result is applied, so they reflect the table going
            // into the match.
            leaguePosition_BeforeMatch_Player = League.getTeamPosition();
            leaguePosition_BeforeMatch_Opponent = League.getTeamPosition(teamOpponent);
            Debug_Log.Out("Soccer.MatchOver: League pos player = " + leaguePosition_BeforeMatch_Player + ", league pos opponent = " + leaguePosition_BeforeMatch_Opponent, 4, null, Debug_Log_Color.GREEN);

            // Zone flags are only worked out once weekNum is at least the team count minus one.
            if(saveData.weekNum >= currentLeague.teams.Count - 1)
            {
                // up the top...
                if(leaguePosition_BeforeMatch_Player <= 0)
                {
                    isInTopThree = false;
                    isInBottomThree = false;
                }
                else if(leaguePosition_BeforeMatch_Player <= 3)
                {
                    // A position of 0 or less marks an unranked team and sets no flag; positions 1
                    // to 3 are top three.
                    isInTopThree = true;
                }
                else if(leaguePosition_BeforeMatch_Player >= currentLeague.teams.Count - 2)
                {
                    isInBottomThree = true;
                }

                if(leaguePosition_BeforeMatch_Opponent <= 0)
                {
                    isOppoInTopThree = false;
                    isOppoInBottomThree = false;
                }
                else if(leaguePosition_BeforeMatch_Opponent <= 3)
                {
                    isOppoInTopThree = true;
                }
                else if(leaguePosition_BeforeMatch_Opponent >= currentLeague.teams.Count - 2)
                {
                    isOppoInBottomThree = true;
                }
                
                Debug_Log.Out("Soccer.MatchOver: isInTopThree = " + isInTopThree + ", isOppoInTopThree = " + isOppoInTopThree + ", player score = " + matchCurrent.score_teamPlayer + ", oppo score = " + matchCurrent.score_teamOpponent, 4, null, Debug_Log_Color.GREEN);
                // Beating a side in the same zone, both top three or both bottom three, completes
                // the six-pointer.
                if(isInTopThree == true && isOppoInTopThree == true && matchCurrent.score_teamPlayer > matchCurrent.score_teamOpponent)
                {
                    Achievement_Manager.CompleteAchievement(AchievementID.SIX_POINTER);
                }
                else if(isInBottomThree == true && isOppoInBottomThree == true && matchCurrent.score_teamPlayer > matchCurrent.score_teamOpponent)
                {
                    Achievement_Manager.CompleteAchievement(AchievementID.SIX_POINTER);
                }
            }

            ball.stopFire();

            // clear morale...
            Abilities_Manager.ClearMoraleAbilities(teamPlayer);
            Abilities_Manager.ClearMoraleAbilities(teamOpponent);

            // The other fixtures are simulated, fixtures and league updated and saved, and the
            // positions read again after the result.
            Match.simulateResults();
            Fixtures.updateFixtures();
            fixtures.Save(Fixtures.path);

            League.updateLeague();
            Tactic.Save(Tactic.path);
            
            leaguePosition_AfterMatch_Player = League.getTeamPosition();
            leaguePosition_AfterMatch_Opponent = League.getTeamPosition(teamOpponent);

            // Only league matches advance the transfer list, the cash and the calendar by one week
            // of seven days.
            if(matchCurrent.type == Football.Match_Type.DEFAULT)
            {
                Transfers.WeeklyTransferList();
                teamPlayer.WeeklyCash();
            }

            if(matchCurrent.type == Football.Match_Type.DEFAULT)
            {
                saveData.weekNum++;
                saveData.gameDate = saveData.gameDate.AddDays(7);
            }

            saveData.Save(Save_Data.path);
            saveSettings.Save(Save_Settings.path);

            // Uses the week number after the increment: a win that lands on a multiple of 4 flags
            // a rating request for the next practice.
            if(saveData.weekNum % 4 == 0 && matchCurrent.score_teamPlayer > matchCurrent.score_teamOpponent)
            {
                Rate_App.showRateAppDialogBox = true;
            }
            
            // Player progress and ages are updated and the squad written after the result.
            teamPlayer.updatePlayerProgress();
            teamPlayer.updatePlayerAge(false);
            teamPlayer.Save(Team.path);

            AnalyticsUnity.OnMatchComplete(leaguePosition_BeforeMatch_Player, leaguePosition_BeforeMatch_Opponent, leaguePosition_AfterMatch_Player, leaguePosition_AfterMatch_Opponent);
            AnalyticsUnity.OnMatchComplete_Other();

            // check achievements...
            if(matchCurrent.playerTeamComeback && matchCurrent.score_teamPlayer > matchCurrent.score_teamOpponent)
            {
                Achievement_Manager.CompleteAchievement(AchievementID.WIN_FROM_BEHIND);
                showTip = false;
            }

            if(matchCurrent.score_teamPlayer >= 2 && matchCurrent.score_teamOpponent >= 2)
            {
                Achievement_Manager.CompleteAchievement(AchievementID.GOALS_GALORE);
                showTip = false;
            }

            // A clean sheet advances the run counter; conceding resets it.
            if(matchCurrent.score_teamOpponent == 0)
            {
                Achievement_Manager.updateAchievementCounter(AchievementID.CLEAN_SHEETS);
            }
            else
            {
                Achievement_Manager.resetAchievementCounter(AchievementID.CLEAN_SHEETS);
            }

            // season over...
            if(saveData.weekNum > fixtures.fixtureList[fixtures.fixtureList.Count - 1].weekNum || endSeason == true)
            {
                // Season-end awards: finishing first, losing no match, and reaching 100 points
                // together with 100 goals scored.
                if(leaguePosition_AfterMatch_Player == 1)
                {
                    Achievement_Manager.CompleteAchievement(AchievementID.WIN_THE_LEAGUE);
                    showTip = false;
                }

                if(teamPlayer.lost <= 0)
                {
                    Achievement_Manager.CompleteAchievement(AchievementID.INVINCIBLES);
                    showTip = false;
                }

                if(teamPlayer.points >= 100 && teamPlayer.goalsScored >= 100)
                {
                    Achievement_Manager.CompleteAchievement(AchievementID.DOUBLE_CENTURY);
                    showTip = false;
                }
            }

            // squad age counters after a win...
            if(matchCurrent.score_teamPlayer > matchCurrent.score_teamOpponent)
            {
                // After a win, an average age under 24 or at least 30 among those who played
                // advances one of two counters.
                if(teamPlayer.AverageAgeOfPlayersWhoPlayed() < 24f)
                {
                    Achievement_Manager.updateAchievementCounter(AchievementID.CANT_WIN_ANYTHING_WITH_KIDS);
                }

                if(teamPlayer.AverageAgeOfPlayersWhoPlayed() >= 30f)
                {
                    Achievement_Manager.updateAchievementCounter(AchievementID.DADS_ARMY);
                }
            }

            if(showTip == true)
            {
                Tutorial_Manager.tutorialScript.showTip();
            }

            // Unsaved counters are reset before the achievements are written.
            Achievement_Manager.resetAchievementCounterUnsavedAll();
            Achievement_Manager.Save(Achievement_Manager.path);

            // make backups of save after match - validate first for corruption...
            if(Game_GlobalFunc.ValidateZip(Game_GlobalVar.saveFile_path))
            {
                BackupSave();
            }

            if(Game_GlobalFunc.ValidateZipSettings(Game_GlobalVar.saveSettingsFile_path))
            {
                BackupSaveSettings();
            }

            // The stadium is hidden and the ratings screen shown with its continue button.
            Game_GlobalFunc.showStadium(false);

            GUI_Manager.bars_Off();
            GUI_Manager.gui_Screen_Fade.FadeIn(0.1f, 0, true, Game_GlobalFunc.Lerp_Type.EASE_IN);
            
            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.SHOW_RATINGS);
            GUI_Manager.screen_Squad_Ratings(true);
            GUI_Manager.Button_Continue_Move.Move(true, 1.0f, 0.5f);
        }
    }

    /// <summary>
    /// Moves to the results once continue is pressed and the continue button has finished moving
    /// away; resets the ad-fade guard.
    /// </summary>
    void ShowRatings()
    {
        if(Game_GlobalVar.gameContinue && !GUI_Manager.Button_Continue_Move.isActiveAndEnabled)
        {
            Game_GlobalVar.gameContinue = false;

            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.SHOW_RESULTS);
            GUI_Manager.screen_Results();
            GUI_Manager.Button_Continue_Move.Move(true, 0.5f, 0.5f);
            
            hideScreenOnAd = false;
        }
    }

    /// <summary>
    /// The first continue press starts the ads-screen fade once; when the button has gone, the
    /// match is reset, the practice camera and bars restored, screens cleared and an ad requested.
    /// </summary>
    void ShowResults()
    {
        if(Game_GlobalVar.gameContinue && hideScreenOnAd == false)
        {
            GUI_Manager.gui_Screen_Ads_Fade.FadeOut(0.5f, 0, true, Game_GlobalFunc.Lerp_Type.EASE_IN);
            hideScreenOnAd = true;
        }

        if(Game_GlobalVar.gameContinue && !GUI_Manager.Button_Continue_Move.isActiveAndEnabled)
        {
            Game_GlobalVar.gameContinue = false;
            matchCurrent.resetMatch();

            GUI_OnSlider.SetCamera(true);
            GUI_Manager.barsSetActive(true, false);

            GUI_Manager.Message_Tip_Move.Move(false, 0, 0.5f);

            GUI_Manager.clearScreens(true);
            
            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.SHOW_ADS);
            Game_GlobalFunc.Ad_ShowAd();
        }
    }

    /// <summary>
    /// Waits for the ad to start and finish, for it to be unavailable, or for continue. Then it
    /// pays the match bonus, zeroes and saves the week's ad bonus if no ad was watched, counts the
    /// week, saves analytics and hands the spawned opponent players back to the practice team.
    /// </summary>
    void ShowAds()
    {
        // The first frame the ad reports showing marks it started.
        if(!Game_GlobalVar.AdStarted && UnityEngine.Advertisements.Advertisement.isShowing)
        {
            Debug_Log.Out("Soccer.ShowAds: Unity ad is showing = " + UnityEngine.Advertisements.Advertisement.isShowing, 3);
            Game_GlobalVar.AdStarted = true;
        }
        else if(!GUI_Manager.GUIDialogBox_Ads.isActiveAndEnabled)
        {
            // The timer counts only while the ads dialog box is inactive; after 3 seconds the ad
            // is treated as unavailable, which ends this state below.
            if(Game_GlobalVar.AdPlayingTime >= 3.0f)
            {
                Debug_Log.Out("Soccer.ShowAds: stuck on Ads white screen! - Bulletproof fading back in...", 4, null, Debug_Log_Color.RED);
                Game_GlobalVar.AdUnavailable = true;
            }
            else
            {
                Game_GlobalVar.AdPlayingTime += Time.deltaTime;
            }
        }
        
        // All flags and the timer are reset before leaving so the next match starts clean.
        if(Game_GlobalVar.AdUnavailable ||
          (Game_GlobalVar.AdStarted && !Advertisement.isShowing) ||
          (Game_GlobalVar.gameContinue && !GUI_Manager.Button_Continue_High_Move.isActiveAndEnabled))
        {
            Game_GlobalVar.AdStarted = false;
            Game_GlobalVar.AdUnavailable = false;
            Game_GlobalVar.gameContinue = false;
            Game_GlobalVar.AdPlayingTime = 0;

            // Analytics get the unadjusted bonus, while the week's figure and the cash get the
            // adjusted one.
            analytics.match_bonus += teamPlayer.match_Var.bonus_notAdjusted;
            saveData.weekly_MatchBonus += teamPlayer.match_Var.bonus;
            
            Game_GlobalFunc.Cash(teamPlayer.match_Var.bonus, "Match Bonus");

            if(Game_GlobalVar.AdWatched)
            {
                Game_GlobalVar.AdWatched = false;
            }
            else
            {
                // Without a watched ad the ad bonus is zeroed before the weekly profit is worked
                // out and saved.
                saveData.weekly_AdBonus = 0;
                
                Debug_Log.Out("Soccer.ShowAds: cash = " + Game_GlobalFunc.convertToCurrency(Game_GlobalFunc.Cash_Get(), false, true) + ", bonus = " + Game_GlobalFunc.convertToCurrency(teamPlayer.match_Var.bonus, false, true) + ", ad bonus = " + Game_GlobalFunc.convertToCurrency(saveData.weekly_AdBonus, false, true), 3);
                Transfers.calculateWeeklyProfit();
                saveData.Save(Save_Data.path);
                saveSettings.Save(Save_Settings.path);
            }

            analytics.gameWeeks++;
            Analytics.Save(Analytics.path, "After Match");

            GUI_Manager.gui_Screen_Ads.gameObject.SetActive(false);
            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.PRACTICE_INIT);
            GUI_Manager.gui_Screen_Ads_Fade.FadeIn(0.5f, 1.0f, true, Game_GlobalFunc.Lerp_Type.EASE_IN);
            hideScreenOnAd = false;

            // The practice team takes over the opponent's Player objects slot by slot, so the
            // spawned objects are reused, then returns to the UP half.
            for (int i = 0; i < teamOpponent.match_Var.players.Length; i++)
            {
                teamPractice.match_Var.players[i] = teamOpponent.match_Var.players[i];
            }
            teamOpponent = teamPractice;
            teamOpponent.AssignFormation(teamOpponent.formation, Football.Pitch_Half.UP);

            // Clearing the flag lets the next MatchInit create a new match.
            kickOffInit = false;
        }
    }

    /// <summary>
    /// Closes a season: records history, resets calendar and season money, applies promotion and
    /// relegation, reloads leagues, checks unlocks, builds new fixtures and transfers, then saves
    /// with restart_SeasonInit set so a restart resumes at the start-of-season step.
    /// </summary>
    void EndSeasonInit()
    {
        Debug_Log.Out("Soccer.EndSeasonInit: ================== END SEASON ====================", 3);

        // Save History for finished Season
        History.AddHistory();
        History.Save(History.path);

        AnalyticsUnity.OnSeasonComplete();

        // The week goes back to 1 and the game date to a fixed day in the new season year; the
        // season's starting cash is the current cash.
        saveData.weekNum = 1;
        saveData.seasonNum++;
        saveData.seasonYear++;
        saveData.gameDate = new DateTime(saveData.seasonYear, 8, 8);
        saveData.cash_startSeason = saveData.cash;
        saveData.weekly_Costs = 0;
        saveData.weekly_FeesOut = 0;
        saveData.weekly_Income = 0;
        saveData.weekly_MatchBonus = 0;
        saveData.weekly_AdBonus = 0;
        saveData.weekly_FeesIn = 0;
        saveData.weekly_Profit = 0;
        moneyPrize = 0;        
        saveData.moneyPrize_Received = false;
        saveData.ads_interstitial = 0;
        saveData.ads_video = 0;

        // Promotion and relegation are recorded as club changes, the leagues are reloaded,
        // unchanged entries dropped and the rest applied, so findLeague below sees the new
        // divisions.
        Save_Changes.PromotionRelegation();
        League.LoadAllLeagues();
        Save_Changes.RemoveUnchanged();
        Save_Changes.InitChangesToClubs();

        currentLeague = League.findLeague(saveData.playerTeam);
        
        // The saved league follows the division the team now sits in.
        saveData.league = currentLeague.league;
        
        UnlocksCheck();
        
        // Fixtures are built for the new division before the league is saved.
        Fixtures.InitFixtureList();
        
        currentLeague.Save(League.path);

        Transfers.CreateTransferList();
        Transfers.Save(Transfers.path);

        // The flag is saved before the endSeason flag is cleared, so the next START goes to season
        // start.
        saveData.restart_SeasonInit = true;
        saveData.Save(Save_Data.path);

        endSeason = false;
    }

    /// <summary>
    /// When the current league number is smaller than the one stored for its country, the stored
    /// number is lowered to it and an unlock message is shown for the configured time. Settings are
    /// saved whether or not anything changed.
    /// </summary>
    public static void UnlocksCheck()
    {
        if(currentLeague.country == s_Country.ENGLAND)
        {
            // Example: stored 3 and current 2 stores 2 and shows the message; current 3 or higher
            // changes nothing.
            if(currentLeague.league < saveSettings.setting_League_English)
            {
                saveSettings.setting_League_English = currentLeague.league;

                GUI_Manager.Message_Achievement_Text_01.text = "<b><i>" + League.getLeagueName(currentLeague.country, currentLeague.league) + "</i></b> <color=black><size=42> " + Strings.getString("S_Message_Unlocked") + "! </size></color>";
                GUI_Manager.Message_Achievement_Text_02.text = string.Empty;
                GUI_Manager.Message_Achievement_Text_03.text = Strings.getString("S_Message_NewLeague");
                GUI_Manager.Message_Achievement_Move.Move(true, 0, 0.5f);
                GUI_Manager.Message_Achievement_Move.WaitThenExit(Game.game.gameSettings.UnlockLeague_ShowTime);
            }
        }
        else if(currentLeague.country == s_Country.SPAIN)
        {
            if(currentLeague.league < saveSettings.setting_League_Spain)
            {
                saveSettings.setting_League_Spain = currentLeague.league;

                GUI_Manager.Message_Achievement_Text_01.text = "<b><i>" + League.getLeagueName(currentLeague.country, currentLeague.league) + "</i></b> <color=black><size=42> " + Strings.getString("S_Message_Unlocked") + "! </size></color>";
                GUI_Manager.Message_Achievement_Text_02.text = string.Empty;
                GUI_Manager.Message_Achievement_Text_03.text = Strings.getString("S_Message_NewLeague");
                GUI_Manager.Message_Achievement_Move.Move(true, 0, 0.5f);
                GUI_Manager.Message_Achievement_Move.WaitThenExit(Game.game.gameSettings.UnlockLeague_ShowTime);
            }
        }
        else if(currentLeague.country == s_Country.GERMANY)
        {
            if(currentLeague.league < saveSettings.setting_League_Germany)
            {
                saveSettings.setting_League_Germany = currentLeague.league;

                GUI_Manager.Message_Achievement_Text_01.text = "<b><i>" + League.getLeagueName(currentLeague.country, currentLeague.league) + "</i></b> <color=black><size=42> " + Strings.getString("S_Message_Unlocked") + "! </size></color>";
                GUI_Manager.Message_Achievement_Text_02.text = string.Empty;
                GUI_Manager.Message_Achievement_Text_03.text = Strings.getString("S_Message_NewLeague");
                GUI_Manager.Message_Achievement_Move.Move(true, 0, 0.5f);
                GUI_Manager.Message_Achievement_Move.WaitThenExit(Game.game.gameSettings.UnlockLeague_ShowTime);
            }
        }
        else if(currentLeague.country == s_Country.ITALY)
        {
            if(currentLeague.league < saveSettings.setting_League_Italy)
            {
                saveSettings.setting_League_Italy = currentLeague.league;

                GUI_Manager.Message_Achievement_Text_01.text = "<b><i>" + League.getLeagueName(currentLeague.country, currentLeague.league) + "</i></b> <color=black><size=42> " + Strings.getString("S_Message_Unlocked") + "! </size></color>";
                GUI_Manager.Message_Achievement_Text_02.text = string.Empty;
                GUI_Manager.Message_Achievement_Text_03.text = Strings.getString("S_Message_NewLeague");
                GUI_Manager.Message_Achievement_Move.Move(true, 0, 0.5f);
                GUI_Manager.Message_Achievement_Move.WaitThenExit(Game.game.gameSettings.UnlockLeague_ShowTime);
            }
        }
        else if(currentLeague.country == s_Country.FRANCE)
        {
            if(currentLeague.league < saveSettings.setting_League_France)
            {
                saveSettings.setting_League_France = currentLeague.league;

                GUI_Manager.Message_Achievement_Text_01.text = "<b><i>" + League.getLeagueName(currentLeague.country, currentLeague.league) + "</i></b> <color=black><size=42> " + Strings.getString("S_Message_Unlocked") + "! </size></color>";
                GUI_Manager.Message_Achievement_Text_02.text = string.Empty;
                GUI_Manager.Message_Achievement_Text_03.text = Strings.getString("S_Message_NewLeague");
                GUI_Manager.Message_Achievement_Move.Move(true, 0, 0.5f);
                GUI_Manager.Message_Achievement_Move.WaitThenExit(Game.game.gameSettings.UnlockLeague_ShowTime);
            }
        }
        else if(currentLeague.country == s_Country.USA)
        {
            if(currentLeague.league < saveSettings.setting_League_USA)
            {
                saveSettings.setting_League_USA = currentLeague.league;

                GUI_Manager.Message_Achievement_Text_01.text = "<b><i>" + League.getLeagueName(currentLeague.country, currentLeague.league) + "</i></b> <color=black><size=42> " + Strings.getString("S_Message_Unlocked") + "! </size></color>";
                GUI_Manager.Message_Achievement_Text_02.text = string.Empty;
                GUI_Manager.Message_Achievement_Text_03.text = Strings.getString("S_Message_NewLeague");
                GUI_Manager.Message_Achievement_Move.Move(true, 0, 0.5f);
                GUI_Manager.Message_Achievement_Move.WaitThenExit(Game.game.gameSettings.UnlockLeague_ShowTime);
            }
        }
        else if(currentLeague.country == s_Country.CHINA)
        {
            if(currentLeague.league < saveSettings.setting_League_China)
            {
                saveSettings.setting_League_China = currentLeague.league;

                GUI_Manager.Message_Achievement_Text_01.text = "<b><i>" + League.getLeagueName(currentLeague.country, currentLeague.league) + "</i></b> <color=black><size=42> " + Strings.getString("S_Message_Unlocked") + "! </size></color>";
                GUI_Manager.Message_Achievement_Text_02.text = string.Empty;
                GUI_Manager.Message_Achievement_Text_03.text = Strings.getString("S_Message_NewLeague");
                GUI_Manager.Message_Achievement_Move.Move(true, 0, 0.5f);
                GUI_Manager.Message_Achievement_Move.WaitThenExit(Game.game.gameSettings.UnlockLeague_ShowTime);
            }
        }

        saveSettings.Save(Save_Settings.path);
    }

    /// <summary>
    /// Waits for the unlock message to finish before the new season starts.
    /// </summary>
    void EndSeason()
    {
        if(!GUI_Manager.Message_Achievement_Move.isActiveAndEnabled)
        {
            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.START_SEASON_INIT);
        }
    }

    /// <summary>
    /// Shows the start-of-season screen, ages the squad, promotes youth, recomputes quality and
    /// wages, resets season stats and clears restart_SeasonInit before saving, so a later START
    /// goes to practice.
    /// </summary>
    void StartSeasonInit()
    {
        Debug_Log.Out("Soccer.StartSeasonInit: ================== START NEW SEASON ====================", 3);     

        GUI_Manager.screen_Match_StartSeason();

        teamPlayer.updatePlayerAge(true);
        Team.PromoteYouth();
        
        teamPlayer.initQualityStart();
        teamPlayer.initWagesStart();
        teamPlayer.initSeasonStats();
        teamPlayer.Save(Team.path);

        moneyTV = 0;
        saveData.moneyTV_Received = false;
        saveData.restart_SeasonInit = false;

        saveData.Save(Save_Data.path);
        saveSettings.Save(Save_Settings.path);
    }

    /// <summary>
    /// Keeps the start-of-season screen shown while in START_SEASON by reactivating it whenever it
    /// has been hidden.
    /// </summary>
    void StartSeason()
    {
        if(State == Football.Game_State.START_SEASON && !GUI_Manager.gui_Screen_Match_StartSeason.isActiveAndEnabled)
        {
            GUI_Manager.gui_Screen_Match_StartSeason.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Instantiates one Player per slot into Team's static list for this side, then names and
    /// initialises each slot. The setup goes through team.match_Var.players[i], so that array must
    /// already be the same as the static list being filled.
    /// </summary>
    public void SpawnPlayers(Team team)
    {
        Vector3 spawnPos = Vector3.zero;
        
        for (int i = 0; i < team.match_Var.players.Length; i++)
        {
            if(team == teamPlayer)
            {
                Team.TeamPlayer_list[i] = (Player)Instantiate(Prefab_Player, spawnPos, Quaternion.identity);
            }
            else
            {
                Team.TeamOpponent_list[i] = (Player)Instantiate(Prefab_Player, spawnPos, Quaternion.identity);
            }

            // Shorts and boots are drawn only at draw quality 3 and above; the call is repeated
            // for every slot.
            if(saveSettings.setting_DrawQuality >= 3)
            {
                Team.DrawShortsBoots(true);
            }
            else
            {
                Team.DrawShortsBoots(false);
            }

            // Each slot starts with no pitch position and knows its own index.
            team.match_Var.players[i].team = team;
            team.match_Var.players[i].match_Var.pitchPosition.lengthways = Football.Pitch_Length.NONE;
            team.match_Var.players[i].match_Var.pitchPosition.across = Football.Pitch_Across.NONE;
            team.match_Var.players[i].match_Var.index = i;
            if(team.match_Var.players[i].team == teamPlayer)
            {
                team.match_Var.players[i].transform.name = "TeamPlayer " + (i + 1);
            }
            else
            {
                team.match_Var.players[i].transform.name = "TeamOpponent " + (i + 1);
            }
            team.match_Var.players[i].showPlayer(true);
        }
    }
    
    /// <summary>
    /// Destroys each slot's networked object and Player with its text; slots that are already null
    /// are skipped.
    /// </summary>
    public static void DespawnPlayers(Team team)
    {
        if(team != null)
        {
            for(int i = 0; i < team.match_Var.players.Length; i++)
            {
                if(team.match_Var.MPObjects[i] != null)
                {
                    Destroy(team.match_Var.MPObjects[i].gameObject);
                }

                if(team.match_Var.players[i] != null)
                {
                    Destroy(team.match_Var.players[i].playerText.gameObject);
                    Destroy(team.match_Var.players[i].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Uses the singleton's prefab, so it needs soccer to be assigned, which Awake does first.
    /// </summary>
    public static void SpawnBall()
    {
        ball = (Ball)Instantiate(soccer.Prefab_Ball, Vector3.zero, Quaternion.identity);
        ball.enabled = true;
    }

    public static void DespawnBall()
    {
        if(ball != null)
        {
            Destroy(ball.gameObject);
        }
    }

    public static void DespawnMatchMP()
    {
        if(match_MP != null)
        {
            Destroy(match_MP.gameObject);
        }
    }

    /// <summary>
    /// Marks each player on or off the pitch, applies the practice visibility masks, and stores
    /// distances to the ball. Off-pitch players get distance 1000 so distance sorts put them last.
    /// </summary>
    public static void ShowPlayers(Team team, bool Active)
    {
        bool practiceMatch = false;
        
        if(team != null)
        {
            for(int i = 0; i < team.match_Var.players.Length; i++)
            {
                Player player = team.match_Var.players[i];

                if(player == null)
                {
                    return;
                }
                
                if(Active)
                {
                    player.match_Var.onPitch = true;
                }
                else if(!Active)
                {
                    player.match_Var.onPitch = false;
                }

                // The masks are refreshed for this team on every slot, so they always match the
                // current match type.
                practiceMatch = GetPlayersForPractice(team);

                if(player != null && player.playerText != null)
                {
                    if(player.match_Var.onPitch)
                    {
                        // In a real match every on-pitch player is shown; in practice only players
                        // whose mask entry is true, and the rest are taken off the pitch.
                        if(!practiceMatch)
                        {
                            Game_GlobalFunc.SetActive(player.gameObject, true);
                            Game_GlobalFunc.SetActive(player.playerText.gameObject, true);
                        }
                        else
                        {
                            if(team == teamPlayer && teamPlayer_visible[i] == true)
                            {
                                Game_GlobalFunc.SetActive(player.gameObject, true);
                                Game_GlobalFunc.SetActive(player.playerText.gameObject, true);
                            }
                            else if(team == teamOpponent && teamOpponent_visible[i] == true)
                            {
                                Game_GlobalFunc.SetActive(player.gameObject, true);
                                Game_GlobalFunc.SetActive(player.playerText.gameObject, true);
                            }
                            else
                            {
                                Game_GlobalFunc.SetActive(player.gameObject, false);
                                Game_GlobalFunc.SetActive(player.playerText.gameObject, false);

                                player.match_Var.onPitch = false;
                            }
                        }
                    }
                    else
                    {
                        Game_GlobalFunc.SetActive(player.gameObject, false);
                        Game_GlobalFunc.SetActive(player.playerText.gameObject, false);
                    }

                    // showPlayer runs only when activating, after the visibility decision.
                    if(Active)
                    {
                        player.showPlayer(true);
                    }

                    if(player.match_Var.onPitch)
                    {
                        // The full distance includes height; the horizontal distance uses x and z
                        // only and keeps the previous value for comparison.
                        player.match_Var.distanceFromBall = Mathf.Abs(Vector3.Distance(ball.getPos(), player.transform.position));
                        player.match_Var.distanceFromBall_Horiz_prev = player.match_Var.distanceFromBall_Horiz;
                        player.match_Var.distanceFromBall_Horiz = Vector2.Distance(new Vector2(ball.getPos().x, ball.getPos().z), new Vector2(player.transform.position.x, player.transform.position.z));
                    }
                    else
                    {
                        player.match_Var.distanceFromBall = 1000f;
                        player.match_Var.distanceFromBall_Horiz_prev = player.match_Var.distanceFromBall_Horiz;
                        player.match_Var.distanceFromBall_Horiz = 1000f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills the visibility mask of the given team for the current match type and returns whether
    /// it is a practice type. With no match it returns true and leaves the masks alone.
    /// </summary>
    public static bool GetPlayersForPractice(Team team)
    {
        bool practiceMatch = true;
        
        if(matchCurrent != null)
        {
            // Unopposed practice shows the whole player team and only the opponent's slot 0.
            if(matchCurrent.type == Football.Match_Type.PRACTICE_UNOPPOSED)
            {
                if(team == teamPlayer)
                {
                    Game_GlobalFunc.SetArray(teamPlayer_visible, true);
                }
                else if(team == teamOpponent)
                {
                    Game_GlobalFunc.SetArray(teamOpponent_visible, false);
                    teamOpponent_visible[0] = true;
                }
            }
            else if(matchCurrent.type == Football.Match_Type.PRACTICE_OPPOSED)
            {
                if(team == teamPlayer)
                {
                    Game_GlobalFunc.SetArray(teamPlayer_visible, true);
                }
                else if(team == teamOpponent)
                {
                    Game_GlobalFunc.SetArray(teamOpponent_visible, true);
                }
            }
            else if(matchCurrent.type == Football.Match_Type.PRACTICE_PENALTIES)
            {
                // Penalties show the player's slot 10 against the opponent's slot 0; tackling pits
                // slot 10 against the opponent's slot 2.
                if(team == teamPlayer)
                {
                    Game_GlobalFunc.SetArray(teamPlayer_visible, false);
                    teamPlayer_visible[10] = true;
                }
                else if(team == teamOpponent)
                {
                    Game_GlobalFunc.SetArray(teamOpponent_visible, false);
                    teamOpponent_visible[0] = true;
                }
            }
            else if(matchCurrent.type == Football.Match_Type.PRACTICE_TACKLING)
            {
                if(team == teamPlayer)
                {
                    Game_GlobalFunc.SetArray(teamPlayer_visible, false);
                    teamPlayer_visible[10] = true;
                }
                else if(team == teamOpponent)
                {
                    Game_GlobalFunc.SetArray(teamOpponent_visible, false);
                    teamOpponent_visible[2] = true;
                }
            }
            else if(matchCurrent.type == Football.Match_Type.DEBUG_SAVES)
            {
                if(team == teamPlayer)
                {
                    Game_GlobalFunc.SetArray(teamPlayer_visible, false);
                    teamPlayer_visible[0] = true;
                }
                else if(team == teamOpponent)
                {
                    Game_GlobalFunc.SetArray(teamOpponent_visible, false);
                    teamOpponent_visible[10] = true;
                }
            }
            else if(matchCurrent.type == Football.Match_Type.DEBUG_OPPOSITION)
            {
                if(team == teamPlayer)
                {
                    Game_GlobalFunc.SetArray(teamPlayer_visible, false);
                    teamPlayer_visible[2] = true;
                }
                else if(team == teamOpponent)
                {
                    Game_GlobalFunc.SetArray(teamOpponent_visible, true);
                }
            }
            else
            {
                // Any other type is a real match: both masks are set to all visible and false is
                // returned.
                practiceMatch = false;

                if(team == teamPlayer)
                {
                    Game_GlobalFunc.SetArray(teamPlayer_visible, true);
                }
                else if(team == teamOpponent)
                {
                    Game_GlobalFunc.SetArray(teamOpponent_visible, true);
                }
            }
        }

        return practiceMatch;
    }

    /// <summary>
    /// Shows or hides both teams, the ball and the possession and tackler circles together.
    /// </summary>
    public static void ShowOnPitchPlayers(bool Active)
    {
        ShowPlayers(teamPlayer, Active);
        ShowPlayers(teamOpponent, Active);

        // The ball is toggled only when its active state differs, and its fire effect is stopped
        // whenever it is.
        if(ball != null && ball.isActiveAndEnabled != Active)
        {
            ball.gameObject.SetActive(Active);
            ball.stopFire();
        }

        Game_GlobalFunc.SetActive(circle_Possession.gameObject, Active);
        Game_GlobalFunc.SetActive(circle_TacklerDashed.gameObject, Active);
    }

    /// <summary>
    /// Only on-pitch players are affected; empty slots are skipped.
    /// </summary>
    public static void HideAllPlayersMesh(bool hide)
    {
        if(teamPlayer != null)
        {
            for(int i = 0; i < teamPlayer.match_Var.players.Length; i++)
            {
                Player player = teamPlayer.match_Var.players[i];

                if(player != null && player.match_Var.onPitch)
                {
                    player.stopDrawPlayerMesh(hide);
                }
            }
        }

        if(teamOpponent != null)
        {
            for(int i = 0; i < teamOpponent.match_Var.players.Length; i++)
            {
                Player player = teamOpponent.match_Var.players[i];

                if(player != null && player.match_Var.onPitch)
                {
                    player.stopDrawPlayerMesh(hide);
                }
            }
        }
    }

    /// <summary>
    /// Ages the sprint timestamps: the whole list clears once the last sprint is at least 2 seconds
    /// old, and the oldest entry drops once it is more than 4 seconds old. Example: at timer 10, an
    /// entry of 5.5 is removed because it is below 6. The clock advances only while unpaused.
    /// </summary>
    public static void UpdateSprintTimers()
    {
        if(Sprints_Timer_LastSprint <= Sprints_Timer - 2f && Sprints_Player.Count > 0)
        {
            Sprints_Player.Clear();
        }

        if(Sprints_Player.Count > 0)
        {
            if(Sprints_Player[0] < Sprints_Timer - 4f)
            {
                Sprints_Player.RemoveAt(0);
            }
        }

        if(!Game_GlobalVar.gamePaused)
        {
            Sprints_Timer += Time.deltaTime;
        }
    }

    /// <summary>
    /// Puts every on-pitch player (or every player when forced) back at its formation spot with all
    /// movement state cleared, then moves up to four players of the kick-off team into kick-off
    /// places. Slots are visited from the last to the first.
    /// </summary>
    void ResetPlayerPositions(Team team, Team kickingOff = null, bool forceReset = false)
    {
        Vector3 playerPos = Vector3.zero;

        // The last-man values are cleared so they are not used from a previous phase.
        team.match_Var.lastManPosition = 0;
        team.match_Var.lastManPosition_BallKicked = 0;
        team.match_Var.lastMan = null;

        // Columns exclude two names from the across enum and rows one from the length enum, so
        // Start must have filled those arrays.
        float pitchWidth		= Football.pitchBounds.width;
        float pitchLen			= Football.pitchBounds.height * 0.5f;
        // Example: with a pitch 60 wide and a column step of 10, column 1 lands at 5 + 10 - 30 =
        // -15.
        float playerWidthStep   = pitchWidth / (Football.PitchAcross_Array.Length - 2);
        float playerLenStep     = pitchLen / (Football.PitchLength_Array.Length - 1);
        
        int l = 0;  // kick-off players placed so far

        Debug_Log.Out("Soccer.ResetPlayer: resetting players - team = " + team.name, 2, null, Debug_Log_Color.YELLOW);

        for (int i = team.match_Var.players.Length - 1; i >= 0; i--)
        {
            if(team.match_Var.players[i] != null)
            {
                // stop all movement...
                team.match_Var.players[i].match_Var.slide_direction = Vector3.zero;
                team.match_Var.players[i].match_Var.movementVector = Vector3.zero;
                team.match_Var.players[i].match_Var.velocity = 0;
                team.match_Var.players[i].match_Var.velocity_unmodified = 0;
                team.match_Var.players[i].match_Var.noPossession_Timer = 0;
                team.match_Var.players[i].match_Var.slowed_Timer = 0f;

                team.match_Var.players[i].match_Var.stop_Timer_start = 0f;
                team.match_Var.players[i].match_Var.stop_Timer_end = 0f;
                team.match_Var.players[i].match_Var.slide = false;
                
                team.match_Var.players[i].match_Var.speedCheck_Timer = 0f;
                team.match_Var.players[i].match_Var.controlSpeedModifier = 1f;

                team.match_Var.players[i].match_Var.sprint_Timer = 0f;
                team.match_Var.players[i].match_Var.tackle_Timer = 0f;
                team.match_Var.players[i].match_Var.runForward_Timer = 0f;
                team.match_Var.players[i].match_Var.runForward_X = 0;
                team.match_Var.players[i].match_Var.runForward_Y = 0;

                team.match_Var.players[i].match_Var.onBall_runForward_Y = 0;

                team.match_Var.players[i].match_Var.missedBall_count = 0;
                team.match_Var.players[i].match_Var.positionLastDribbleCheck = Vector3.zero;
                team.match_Var.players[i].match_Var.dribbleCheckCount = 0;

                team.match_Var.players[i].match_Var.goingForBall = false;

                team.match_Var.players[i].match_Var.gk_Dive_AttemptMade = false;
                team.match_Var.players[i].match_Var.gk_DiveBad_Offset = 0;
                team.match_Var.players[i].match_Var.gk_Dive = false;

                if(team.match_Var.players[i].playerRotation != null)
                {
                    team.match_Var.players[i].playerRotation.transform.rotation = Quaternion.Euler(0, 0, 0);
                }

                if(team.match_Var.players[i].particle_fire != null)
                {
                    team.match_Var.players[i].particle_fire.Stop();
                }

                if(team.match_Var.players[i].trail_slide != null)
                {
                    team.match_Var.players[i].trail_slide.Clear();
                    team.match_Var.players[i].trail_slide.enabled = false;
                }

                if(team.match_Var.players[i].trail_sprint != null)
                {
                    team.match_Var.players[i].trail_sprint.Clear();
                    team.match_Var.players[i].trail_sprint.enabled = false;
                }
                
                // Only slot 0 is checked; an inactive player there is logged because its position
                // would not be applied.
                if(i == 0 && team.match_Var.players[i].gameObject.activeSelf == false)
                {
                    Debug_Log.Out("Soccer.ResetPlayer: Warning! Player is not visible/active - resetting position will not work!", 3, null, Debug_Log_Color.ORANGE);
                }

                if(team.match_Var.players[i].match_Var.onPitch || forceReset == true)
                {
                    playerPos = Vector3.zero;

                    // Columns below CC count from the left edge. CC is pinned to x = 0, and
                    // columns above it are shifted down one index so they continue without a gap
                    // for the CC slot.
                    if (team.match_Var.players[i].match_Var.pitchPosition.across < Football.Pitch_Across.CC)
                    {
                        playerPos.x = playerWidthStep * 0.5f + (int) team.match_Var.players[i].match_Var.pitchPosition.across * playerWidthStep - pitchWidth * 0.5f;
                    }
                    else if (team.match_Var.players[i].match_Var.pitchPosition.across == Football.Pitch_Across.CC)
                    {
                        playerPos.x = 0;
                    }
                    else
                    {
                        playerPos.x = playerWidthStep * 0.5f + ((int) team.match_Var.players[i].match_Var.pitchPosition.across - 1) * playerWidthStep - pitchWidth * 0.5f;
                    }
                    // The DOWN team is mirrored across x as well as z.
                    if (team.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
                    {
                        playerPos.x = -playerPos.x;
                    }
                    
                    // Example: half length 50 and row step 10 put row 2 at 5 + 20 - 50 = -25 for
                    // UP; the DOWN team gets +25.
                    playerPos.z = playerLenStep * 0.5f + (int) team.match_Var.players[i].match_Var.pitchPosition.lengthways * playerLenStep - pitchLen;
                    playerPos.y = 1;
                    
                    // The UP team faces 0 degrees and the DOWN team 180.
                    if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
                    {
                        team.match_Var.players[i].transform.position = playerPos;
                        team.match_Var.players[i].playerRotation.transform.rotation = Quaternion.Euler(0, 0, 0);
                    }
                    else
                    {
                        playerPos.z = -playerPos.z;
                        team.match_Var.players[i].transform.position = playerPos;
                        team.match_Var.players[i].playerRotation.transform.rotation = Quaternion.Euler(0, 180, 0);
                    }

                    // Anyone within 7.5 of the centre spot is moved 5 back into their own half.
                    if(Vector3.Distance(team.match_Var.players[i].transform.position, Vector3.zero) <= 7.5f)
                    {
                        Vector3 position = team.match_Var.players[i].transform.position;

                        if(team.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
                        {
                            position.z += 5f;
                        }
                        else
                        {
                            position.z -= 5f;
                        }

                        team.match_Var.players[i].transform.position = position;
                    }
                    
                    // Some players must be moved to kick-off position as they are not in the normal pitchPosition
                    if(kickingOff != null && team == kickingOff && l < 4)
                    {
                        // The first player visited goes to (1, 1, 0) facing 270 and the second to
                        // (-2, 1, 0) facing 90, both beside the centre spot.
                        if(l == 0)
                        {
                            playerPos = new Vector3(1, 1, 0);
                            team.match_Var.players[i].transform.position = playerPos;
                            team.match_Var.players[i].match_Var.reset_pos = true;
                            if(team.match_Var.players[i].playerRotation != null)
                            {
                                team.match_Var.players[i].playerRotation.transform.rotation = Quaternion.Euler(0, 270, 0);
                            }
                            l++;
                        }
                        else if(l == 1)
                        {
                            playerPos = new Vector3(-2, 1, 0);
                            team.match_Var.players[i].transform.position = playerPos;
                            team.match_Var.players[i].match_Var.reset_pos = true;
                            if(team.match_Var.players[i].playerRotation != null)
                            {
                                team.match_Var.players[i].playerRotation.transform.rotation = Quaternion.Euler(0, 90, 0);
                            }
                            l++;
                        }
                        else if(l == 2)
                        {
                            // The third and fourth are the first players found wider than 15 on
                            // the right and then on the left, moved onto the halfway line; if none
                            // qualifies, the count does not advance.
                            if(team.match_Var.players[i].transform.position.x > 15)
                            {
                                playerPos = new Vector3(team.match_Var.players[i].transform.position.x, 1, 0);
                                team.match_Var.players[i].transform.position = playerPos;
                                team.match_Var.players[i].match_Var.reset_pos = true;
                                l++;
                            }
                        }
                        else if(l == 3)
                        {
                            if(team.match_Var.players[i].transform.position.x < -15)
                            {
                                playerPos = new Vector3(team.match_Var.players[i].transform.position.x, 1, 0);
                                team.match_Var.players[i].transform.position = playerPos;
                                team.match_Var.players[i].match_Var.reset_pos = true;
                                l++;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places a player at ground height 1 with the given rotation, stops fire and trails, and flags
    /// the position as reset.
    /// </summary>
    public void SetPlayerCoords(Player player, int x, int y, float rot)
    {
        player.transform.position = new Vector3(x, 1, y);

        if(player.playerRotation != null)
        {
            player.playerRotation.transform.rotation = Quaternion.Euler(0, rot, 0);
        }

        if(player.particle_fire != null)
        {
            player.particle_fire.Stop();
        }

        if(player.trail_slide != null)
        {
            player.trail_slide.Clear();
            player.trail_slide.enabled = false;
        }

        if(player.trail_sprint != null)
        {
            player.trail_sprint.Clear();
            player.trail_sprint.enabled = false;
        }

        player.match_Var.reset_pos = true;
    }

    /// <summary>
    /// Puts the ball at height 0 at the given x and z.
    /// </summary>
    public void SetBallCoords(int x, int y)
    {
        ball.transform.position = new Vector3(x, 0, y);
    }

    /// <summary>
    /// Returns null when there is no match or when neither team has possession.
    /// </summary>
    public static Team teamNotInPossession()
    {
        if(matchCurrent == null)
        {
            return null;
        }

        if(matchCurrent.teamInPossession == teamPlayer)
        {
            return teamOpponent;
        }

        if(matchCurrent.teamInPossession == teamOpponent)
        {
            return teamPlayer;
        }

        return null;
    }

    /// <summary>
    /// Picks formation-target settings by dead-ball type: the restarting team gets one set and the
    /// other team the mirrored set. In open play the team uses defaults.
    /// </summary>
    public static void set_playerPos_target(Team team = null)
    {
        if(matchCurrent.deadBall == Football.DeadBall.GOAL_KICK ||
           matchCurrent.deadBall == Football.DeadBall.GOAL_KICK_HAND)
        {
            if(matchCurrent.restartTeam == teamPlayer)
            {
                if(team == teamPlayer)
                {
                    // The arguments are minimum width, minimum length, x and z margins, random
                    // jitter, then forward and sideways pushes for forwards and midfield.
                    playerPos_target(teamPlayer, 1.0f, 1.25f, 0, 15, true, -5f, 15f, 0, 0);
                }

                if(team == teamOpponent)
                {
                    playerPos_target(teamOpponent, 1.0f, 1.5f, 0, 25, true, 0f, -5f, 0, 0);
                }
            }
            else
            {
                if(team == teamPlayer)
                {
                    playerPos_target(teamPlayer, 1.0f, 1.5f, 0, 25, true, 0f, -5f, 0, 0);
                }

                if(team == teamOpponent)
                {
                    playerPos_target(teamOpponent, 1.0f, 1.25f, 0, 15, true, -5f, 15f, 0, 0);
                }
            }
        }
        else if(matchCurrent.deadBall == Football.DeadBall.CORNER)
        {
            // At corners the attacking side pushes up by 5 and 10 and keeps a 15 by 10 margin,
            // while the defending side sits compressed to 0.75 of its length.
            if(matchCurrent.restartTeam == teamPlayer)
            {
                if(team == teamPlayer)
                {
                    playerPos_target(teamPlayer, 1.25f, 1.0f, 15, 10, true, 5f, 10f, 0, 0);
                }

                if(team == teamOpponent)
                {
                    playerPos_target(teamOpponent, 1.75f, 0.75f, 20, 0, true, 2f, 7f, 0, 0);
                }
            }
            else
            {
                if(team == teamPlayer)
                {
                    playerPos_target(teamPlayer, 1.75f, 0.75f, 20, 0, true, 2f, 7f, 0, 0);
                }
                
                if(team == teamOpponent)
                {
                    playerPos_target(teamOpponent, 1.25f, 1.0f, 15, 10, true, 5f, 10f, 0, 0);
                }
            }
        }
        else if(matchCurrent.deadBall == Football.DeadBall.THROW_IN)
        {
            // At throw-ins only the sideways pushes are used.
            if(matchCurrent.restartTeam == teamPlayer)
            {
                if(team == teamPlayer)
                {
                    playerPos_target(teamPlayer, 1.25f, 1.0f, 5, 0, true, 0f, 0f, 1f, 3f);
                }

                if(team == teamOpponent)
                {
                    playerPos_target(teamOpponent, 1.25f, 1.25f, 10, 0, true, 0f, 0f, 2f, 4f);
                }
            }
            else
            {
                if(team == teamPlayer)
                {
                    playerPos_target(teamPlayer, 1.25f, 1.25f, 10, 0, true, 0f, 0f, 2f, 4f);
                }

                if(team == teamOpponent)
                {
                    playerPos_target(teamOpponent, 1.25f, 1.0f, 5, 0, true, 0f, 0f, 1f, 3f);
                }
            }
        }
        else
        {
            playerPos_target(team);
        }
    }

    /// <summary>
    /// Works out each player's target position in two passes. The first turns the formation slot
    /// into a position scaled by width and length multipliers and records the extremes of the
    /// scaled lengths; the second anchors the block on the ball within limits from those extremes,
    /// applies dead-ball margins and pushes, adds optional jitter and keeps the result in bounds.
    /// </summary>
    public static void playerPos_target(Team team, float minWidth = 0, float minLength = 0, float offsetX = 0, float offsetY = 0, bool random = false, float forwardsPushForwards = 0, float midfieldPushForwards = 0, float forwardsPushSideways = 0, float midfieldPushSideways = 0)
    {
        float placeWidthMin = 0;
        float placeLengthMin = 0;

        // A zero argument means the game-setting compression value is used.
        if(minWidth == 0)
        {
            placeWidthMin = Game.game.gameSettings.PitchWidthCompress;
        }
        else
        {
            placeWidthMin = minWidth;
        }

        if(minLength == 0)
        {
            placeLengthMin = Game.game.gameSettings.PitchLengthCompress;
        }
        else
        {
            placeLengthMin = minLength;
        }
        
        Vector3 playerPos = Vector3.zero;
        Tactic tempTactic;
        Football.Pitch_Across across;
        Football.Pitch_Length lengthways;
        int maxLengthways = 0;              // The furthest useable position in formation.
        float backLineTargetLen = 0;

        // The player's team uses its current tactic, a server's opponent uses the client's tactic,
        // and every other case has no tactic.
        if(team == teamPlayer && Tactic.currentPlayerTactic != null)
        {
            tempTactic = Tactic.currentPlayerTactic;
        }
        else if(isServer == true && team == teamOpponent)
        {
            tempTactic = match_MP.Tactic_Client;
        }
        else
        {
            tempTactic = null;
        }

        float pitchWidth		= Football.pitchBounds.width;
        float pitchLenHalf      = Football.pitchBounds.height * 0.5f;
        // Rows here use two fewer names than the enum, unlike ResetPlayerPositions, so the offsets
        // are spread over half the half-length around zero.
        float playerWidthStep   = pitchWidth / (Football.PitchAcross_Array.Length - 2);
        float playerLenSteps    = Football.PitchLength_Array.Length - 2;
        float playerLenStep     = pitchLenHalf / playerLenSteps;

        // Zero doubles as no value yet for both extremes.
        team.match_Var.minLength = 0;
        team.match_Var.maxLength = 0;
        float placeLength = 0;

        // Find player width / length...
        for (int i = 0; i < team.match_Var.players.Length; i++)
        {
            playerPos = Vector3.zero;
            
            // The player's team in possession switches to the tactic's attacking slot, unless that
            // slot is NONE.
            if(team == teamPlayer && 
               matchCurrent.teamInPossession == team && 
               tempTactic != null && 
               tempTactic.formation_across_attack[i] != Football.Pitch_Across.NONE)
            {
                across = tempTactic.formation_across_attack[i];
                lengthways = tempTactic.formation_length_attack[i];
            }
            else
            {
                across = team.match_Var.players[i].match_Var.pitchPosition.across;
                lengthways = team.match_Var.players[i].match_Var.pitchPosition.lengthways;
            }

            if (across < Football.Pitch_Across.CC)
            {
                playerPos.x = playerWidthStep * 0.5f + (int) across * playerWidthStep - pitchWidth * 0.5f;
            }
            else if (across == Football.Pitch_Across.CC)
            {
                playerPos.x = 0;
            }
            else
            {
                playerPos.x = playerWidthStep * 0.5f + ((int) across - 1) * playerWidthStep - pitchWidth * 0.5f;
            }
            
            if (team.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
            {
                playerPos.x = -playerPos.x;
            }

            // In open play the width multiplier shrinks as the ball goes wide. With a pitch 60
            // wide and a minimum of 0.5: ball at x 0 gives 0.5 + 30/60 = 1.0, ball on the
            // touchline gives 0.5.
            if(matchCurrent.deadBall == Football.DeadBall.NONE)
            {
                team.match_Var.widthMultiplier = placeWidthMin + Math.Abs(Math.Abs(ball.getPos().x) - pitchWidth * 0.5f) / pitchWidth;
            }
            else
            {
                team.match_Var.widthMultiplier = placeWidthMin;
            }

            // The whole shape then shifts toward the ball's side by up to one column step: ball at
            // x 15 on a 60-wide pitch with step 10 adds 5.
            if(ball.getPos().x > 0)
            {
                playerPos.x = playerPos.x * team.match_Var.widthMultiplier + Math.Abs(ball.getPos().x) / (pitchWidth * 0.5f) * playerWidthStep;
            }
            else
            {
                playerPos.x = playerPos.x * team.match_Var.widthMultiplier - Math.Abs(ball.getPos().x) / (pitchWidth * 0.5f) * playerWidthStep;
            }

            if(matchCurrent.deadBall == Football.DeadBall.NONE)
            {
                // With the ball near its own goal the width shrinks further: half length 50 and
                // ball z -40 give 0.25 + 10/50 = 0.45.
                if(ballNearGoalArea(1, team))
                {
                    playerPos.x *= 0.25f + Math.Abs(Math.Abs(ball.getPos().z) - pitchLenHalf) / pitchLenHalf;
                }

                // While the ball is in the team's own half, the central defender is squeezed to 20
                // percent of its width and wide defenders and defensive midfielders to 15 percent.
                if(team.match_Var.ballOnPitchPercentage < 0.5f)
                {
                    if(across == Football.Pitch_Across.CC && 
                       lengthways == Football.Pitch_Length.D)
                    {
                        playerPos.x *= 0.2f;
                    }
                    else if(across == Football.Pitch_Across.L || 
                            across == Football.Pitch_Across.R)
                    {
                        if(lengthways == Football.Pitch_Length.D || 
                           lengthways == Football.Pitch_Length.DM)
                        {
                            playerPos.x *= 0.15f;
                        }
                    }
                }
            }

            if(lengthways > Football.Pitch_Length.NONE)
            {
                if(lengthways >= (Football.Pitch_Length) maxLengthways)
                {
                    maxLengthways = (int) lengthways;
                }

                // this is to ensure still at least 5 players back from front for very small player numbers...
                if(i == team.match_Var.players.Length - 1 && maxLengthways < 5)
                {
                    backLineTargetLen = playerLenStep * 0.5f + 4 * playerLenStep - pitchLenHalf * 0.5f;
                }

                // Example: half length 50 and row step 10 give row 1 an offset of 5 + 0 - 25 = -20
                // and row 3 an offset of 0.
                playerPos.z = playerLenStep * 0.5f + ((int) lengthways - 1) * playerLenStep - pitchLenHalf * 0.5f;

                if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
                {
                    // do nothing...
                }
                else
                {
                    playerPos.z = -playerPos.z;
                    backLineTargetLen = -backLineTargetLen;
                }

                // ball-dependent length multiplier in open play only...
                if(matchCurrent.deadBall == Football.DeadBall.NONE)
                {
                    if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
                    {
                        if(ball.getPos().z < (pitchLenHalf * -0.5f))
                        {
                            // Deep in its own quarter the UP team squeezes up: a minimum of 0.8
                            // and ball z -40 give 0.8 + 10/50 = 1.0. In the opponent half it
                            // stretches: ball z 20 gives 1 + 20/200 = 1.1. Between -25 and 0 the
                            // multiplier keeps its previous value.
                            team.match_Var.lengthMultiplier = placeLengthMin + (pitchLenHalf - Math.Abs(ball.getPos().z)) / pitchLenHalf;
                        }
                        else if(ball.getPos().z >= 0)
                        {
                            team.match_Var.lengthMultiplier = 1 + Math.Abs(ball.getPos().z) / (pitchLenHalf * 4);
                        }
                    }
                    else
                    {
                        if(ball.getPos().z > (pitchLenHalf * 0.5f))
                        {
                            team.match_Var.lengthMultiplier = placeLengthMin + (pitchLenHalf - Math.Abs(ball.getPos().z)) / pitchLenHalf;
                        }
                        else if(ball.getPos().z <= 0)
                        {
                            team.match_Var.lengthMultiplier = 1 + Math.Abs(ball.getPos().z) / (pitchLenHalf * 4);
                        }
                    }
                }
                else
                {
                    team.match_Var.lengthMultiplier = placeLengthMin;
                }

                if(i == team.match_Var.players.Length - 1 && maxLengthways < 5)
                {
                    placeLength = backLineTargetLen * team.match_Var.lengthMultiplier;
                }
                else
                {
                    placeLength = playerPos.z * team.match_Var.lengthMultiplier;
                }

                // The scaled offsets set the extremes that the second pass uses to keep the block
                // off the pitch ends.
                if(placeLength < team.match_Var.minLength || team.match_Var.minLength == 0)
                {
                    team.match_Var.minLength = placeLength;
                }
                else if(placeLength > team.match_Var.maxLength || team.match_Var.maxLength == 0)
                {
                    team.match_Var.maxLength = placeLength;
                }
            }
            // goal area players must stay between sideline_markers
            if(team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.NONE)
            {
                // The keeper moves across the height of its goal area in step with the ball's
                // progress up the pitch, and its x offset is halved.
                if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
                {
                    playerPos.z = Football.pitchGoalAreaUp.y + team.match_Var.ballOnPitchPercentage * Football.pitchGoalAreaUp.height;
                }
                else
                {
                    playerPos.z = Football.pitchGoalAreaDown.y + Football.pitchGoalAreaDown.height - team.match_Var.ballOnPitchPercentage * Football.pitchGoalAreaDown.height;
                }
                playerPos.x *= 0.5f;
            }

            // The first-pass result is stored so the second pass can read it back.
            team.match_Var.players[i].match_Var.pos_target = playerPos;
        }

        // Adjust the offsets to get formation positions - second loop so that player width / length values are stored
        for (int i = 0; i < team.match_Var.players.Length; i++)
        {
            // Only rows other than the zero value are anchored on the ball; a zero row keeps its
            // first-pass position.
            playerPos = team.match_Var.players[i].match_Var.pos_target;

            if(team.match_Var.players[i].match_Var.pitchPosition.lengthways != 0)
            {
                float firstLimitAdjustMin = -pitchLenHalf + Math.Abs(team.match_Var.minLength) + 5;    // offset limits prevent extreme side effects (+5 is necessary offset)
                float firstLimitAdjustMax = pitchLenHalf - Math.Abs(team.match_Var.maxLength) - 5;      // offset limits prevent extreme side effects

                // The anchor is the ball's z held between the two limits. Example: half length 50,
                // minimum length -20 and maximum length 15 give limits -25 and 30, so a ball at z
                // -40 anchors the block at -25.
                if(ball.getPos().z < firstLimitAdjustMin)
                {
                    playerPos.z = firstLimitAdjustMin + playerPos.z * team.match_Var.lengthMultiplier;
                }
                else if(ball.getPos().z > firstLimitAdjustMax)
                {
                    playerPos.z = firstLimitAdjustMax + playerPos.z * team.match_Var.lengthMultiplier;
                }
                else
                {
                    playerPos.z = ball.getPos().z + playerPos.z * team.match_Var.lengthMultiplier;
                }

                if(team.match_Var.players[i].match_Var.pitchPosition.lengthways != 0)
                {
                    // Dead-ball margins keep outfield targets at least offsetX from the touchlines
                    // and offsetY from the goal lines.
                    if(offsetX > 0)
                    {
                        if(playerPos.x < Football.pitchBounds.width * -0.5f + offsetX)
                        {
                            playerPos.x = Football.pitchBounds.width * -0.5f + offsetX;
                        }

                        if(playerPos.x > Football.pitchBounds.width * 0.5f - offsetX)
                        {
                            playerPos.x = Football.pitchBounds.width * 0.5f - offsetX;
                        }
                    }

                    if(offsetY > 0)
                    {
                        if(playerPos.z < Football.pitchBounds.height * -0.5f + offsetY)
                        {
                            playerPos.z = Football.pitchBounds.height * -0.5f + offsetY;
                        }

                        if(playerPos.z > Football.pitchBounds.height * 0.5f - offsetY)
                        {
                            playerPos.z = Football.pitchBounds.height * 0.5f - offsetY;
                        }
                    }
                }

                // push players in new position based on ball position...
                if(team != matchCurrent.teamInPossession && team.match_Var.players[i].isActiveAndEnabled)
                {
                    // A defending UP team's defenders step up 5 while the ball is just inside
                    // their half and they are still deeper than a quarter of the half-length; the
                    // DOWN team mirrors this.
                    if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
                    {
                        if(ball.getPos().z < 0)
                        {
                            if(ball.getPos().z > (pitchLenHalf * -0.25f))
                            {
                                if(team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.D)
                                {
                                    if(team.match_Var.players[i].transform.position.z < (pitchLenHalf * -0.25f))
                                    {
                                        playerPos.z += 5f;
                                    }
                                }
                            }
                        }
                    }
                    else if(team.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
                    {
                        if(ball.getPos().z > 0)
                        {
                            if(ball.getPos().z < pitchLenHalf * 0.25f &&
                               team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.D)
                            {
                                if(team.match_Var.players[i].transform.position.z > pitchLenHalf * 0.25f)
                                {
                                    playerPos.z -= 5f;
                                }
                            }
                        }
                    }
                }

                // Whenever the ball is in the opponent half, active defenders drop 5 toward their
                // own goal.
                if(team.match_Var.players[i].isActiveAndEnabled)
                {
                    if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
                    {
                        if(ball.getPos().z > 0)
                        {
                            if(team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.D)
                            {
                                playerPos.z -= 5f;
                            }
                        }
                    }
                    else if(team.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
                    {
                        if(ball.getPos().z < 0)
                        {
                            if(team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.D)
                            {
                                playerPos.z += 5f;
                            }
                        }
                    }
                }

                // push forwards forwards...
                if(forwardsPushForwards != 0)
                {
                    // Forwards and attacking midfielders move the set distance toward the
                    // opponent's goal, by the sign of the team's half.
                    if(team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.F || 
                       team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.AM)
                    {
                        if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
                        {
                            playerPos.z += forwardsPushForwards;
                        }
                        else
                        {
                            playerPos.z -= forwardsPushForwards;
                        }
                    }
                }

                // push midfield forwards...
                if(midfieldPushForwards != 0)
                {
                    if(team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.M || 
                       team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.DM)
                    {
                        if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
                        {
                            if(playerPos.z > 0) // doesnt work for defensive midfield
                            {playerPos.z += midfieldPushForwards;}
                        }
                        else
                        {
                            if(playerPos.z < 0) // doesnt work for defensive midfield
                            {playerPos.z -= midfieldPushForwards;}
                        }
                    }
                }

                // ball side players go sideways...
                if(forwardsPushSideways != 0)
                {
                    if(team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.F || 
                       team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.AM)
                    {
                        if(ball.transform.position.x < 0)
                        {
                            playerPos.z += forwardsPushSideways;
                        }
                        else
                        {
                            playerPos.z -= forwardsPushSideways;
                        }
                    }
                }
                
                // ball side players go sideways...
                if(midfieldPushSideways != 0)
                {
                    if(team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.M || 
                       team.match_Var.players[i].match_Var.pitchPosition.lengthways == Football.Pitch_Length.DM)
                    {
                        if(ball.transform.position.x < 0)
                        {
                            playerPos.z += midfieldPushSideways;
                        }
                        else
                        {
                            playerPos.z -= midfieldPushSideways;
                        }
                    }
                }
            }
            else
            {
                if(matchCurrent.deadBall == Football.DeadBall.CORNER)
                {
                    // Pull the GK to the center of the goal.
                    playerPos.x = 0;
                }
            }

            // Jitter is a whole number from -10 to 10 for outfield players and from -2 to 2 for
            // the keeper, because Random.Range with integers never returns its upper bound.
            if(random == true)
            {
                if(team.match_Var.players[i].match_Var.pitchPosition.lengthways != 0)
                {
                    playerPos.x += UnityEngine.Random.Range(0, 21) - 10;
                    playerPos.z += UnityEngine.Random.Range(0, 21) - 10;
                }
                else
                {
                    playerPos.x += UnityEngine.Random.Range(0, 5) - 2;
                    playerPos.z += UnityEngine.Random.Range(0, 5) - 2;
                }
            }
            
            // The final target is kept inside the pitch bounds before it is stored.
            Football.keepInPitchBounds(ref playerPos);
            
            team.match_Var.players[i].match_Var.pos_target = playerPos;
        }
    }

    /// <summary>
    /// Fraction of the pitch length the ball has covered toward the team's attacking end: for a
    /// 100-long pitch and the UP team, ball z 25 gives (25 + 50) / 100 = 0.75. A ball behind a goal
    /// line falls outside 0 to 1.
    /// </summary>
    public static float ballOnPitchPercentage(Team team)
    {
        float percentage = 0;

        if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
        {
            percentage = (ball.getPos().z + Football.pitchBounds.height * 0.5f) / Football.pitchBounds.height;
        }
        else
        {
            percentage = (-ball.getPos().z + Football.pitchBounds.height * 0.5f) / Football.pitchBounds.height;
        }

        return percentage;
    }

    /// <summary>
    /// Same fraction for a player's own position.
    /// </summary>
    public static float playerOnPitchPercentage(Team team, Player player)
    {
        float percentage = 0;

        if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
        {
            percentage = (player.transform.position.z + Football.pitchBounds.height * 0.5f) / Football.pitchBounds.height;
        }
        else
        {
            percentage = (-player.transform.position.z + Football.pitchBounds.height * 0.5f) / Football.pitchBounds.height;
        }

        return percentage;
    }

    public static float playerWidthPercentage(Team team, Player player)
    {
        float percentage = 0;

        if(player.transform.position.x != 0)
        {
            percentage = 1 - Mathf.Abs(player.transform.position.x / Football.pitchBounds.y);
        }

        return percentage;
    }

    /// <summary>
    /// Area 0 is the central half of the width in the outer half of either half-length; area 1 is
    /// that zone at the team's own end and area 2 at the opposing end. Any other area or a null
    /// team returns false.
    /// </summary>
    public static bool ballNearGoalArea(int area = 0, Team team = null)
    {
        float pitchWidth = Football.pitchBounds.width;
        float pitchLen = Football.pitchBounds.height * 0.5f;

        if(area == 0)
        {
            if(Math.Abs(ball.getPos().x) <= pitchWidth * 0.25f)
            {
                if(Math.Abs(ball.getPos().z) >= pitchLen * 0.5f)
                {
                    return true;
                }
            }
        }
        else if(area == 1 && team != null)
        {
            // The UP team defends negative z, so its own zone is z at most minus a quarter of the
            // pitch length.
            if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
            {
                if(Math.Abs(ball.getPos().x) <= pitchWidth * 0.25f)
                {
                    if(Math.Abs(ball.getPos().z) >= pitchLen * 0.5f)
                    {
                        if(ball.getPos().z <= -(pitchLen * 0.5f))
                        {
                            return true;
                        }
                    }
                }
            }
            else if(team.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
            {
                if(Math.Abs(ball.getPos().x) <= pitchWidth * 0.25f)
                {
                    if(Math.Abs(ball.getPos().z) >= pitchLen * 0.5f)
                    {
                        if(ball.getPos().z >= (pitchLen * 0.5f))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        else if(area == 2 && team != null)
        {
            if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
            {
                if(Math.Abs(ball.getPos().x) <= pitchWidth * 0.25f)
                {
                    if(Math.Abs(ball.getPos().z) >= pitchLen * 0.5f)
                    {
                        if(ball.getPos().z >= (pitchLen * 0.5f))
                        {
                            return true;
                        }
                    }
                }
            }
            else if(team.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
            {
                if(Math.Abs(ball.getPos().x) <= pitchWidth * 0.25f)
                {
                    if(Math.Abs(ball.getPos().z) >= pitchLen * 0.5f)
                    {
                        if(ball.getPos().z <= -(pitchLen * 0.5f))
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Records for each team the outfield on-pitch player deepest toward its own goal: lowest z for
    /// UP, highest for DOWN. Zero doubles as no player found yet, and keepers are skipped through
    /// their NONE row.
    /// </summary>
    public static void getLastManPosition()
    {
        float length = 0;

        if(teamPlayer != null && teamPlayer.match_Var.players.Length > 0)
        {
            for(int i = 0; i < teamPlayer.match_Var.players.Length; i++)
            {
                Player player = teamPlayer.match_Var.players[i];
                if(player.match_Var.pitchPosition.lengthways != Football.Pitch_Length.NONE && player.match_Var.onPitch == true)
                {
                    if(teamPlayer.match_Var.pitchHalf == Football.Pitch_Half.UP)
                    {
                        if(length == 0 || player.transform.position.z < length)
                        {
                            length = player.transform.position.z;
                            teamPlayer.match_Var.lastMan = player;
                        }
                    }
                    else if(teamPlayer.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
                    {
                        if(length == 0 || player.transform.position.z > length)
                        {
                            length = player.transform.position.z;
                            teamPlayer.match_Var.lastMan = player;
                        }
                    }
                }
            }

            // The stored last-man position is 0 when no outfield player is on the pitch.
            teamPlayer.match_Var.lastManPosition = length;
        }

        // The running value is cleared before the second team is scanned.
        length = 0;

        if(teamOpponent != null && teamOpponent.match_Var.players.Length > 0)
        {
            for(int i = 0; i < teamOpponent.match_Var.players.Length; i++)
            {
                Player player = teamOpponent.match_Var.players[i];
                if(player.match_Var.pitchPosition.lengthways != Football.Pitch_Length.NONE  && player.match_Var.onPitch == true)
                {
                    if(teamOpponent.match_Var.pitchHalf == Football.Pitch_Half.UP)
                    {
                        if(length == 0 || player.transform.position.z < length)
                        {
                            length = player.transform.position.z;
                            teamOpponent.match_Var.lastMan = player;
                        }
                    }
                    else if(teamOpponent.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
                    {
                        if(length == 0 || player.transform.position.z > length)
                        {
                            length = player.transform.position.z;
                            teamOpponent.match_Var.lastMan = player;
                        }
                    }
                }
            }

            teamOpponent.match_Var.lastManPosition = length;
        }
    }

    /// <summary>
    /// Clamps a target's z so it does not pass the opposing team's last man, which
    /// getLastManPosition must have set. No clamp applies while the opposition has at most one
    /// on-pitch player.
    /// </summary>
    public static Vector3 keepOnside(Vector3 pos, Team team)
    {
        Vector3 posOnsideChecked = pos;

        if(team == teamPlayer)
        {
            if(teamOpponent.NumberOnPitchPlayers() <= 1) // no need to be offside if goalkeeper only left to play against...
            {
                return posOnsideChecked;
            }
        }
        else
        {
            if(teamPlayer.NumberOnPitchPlayers() <= 1) // no need to be offside if goalkeeper only left to play against...
            {
                return posOnsideChecked;
            }
        }

        // An UP team attacks positive z, so its limit is a maximum; a DOWN team's limit is a
        // minimum.
        if(team == teamPlayer)
        {
            if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
            {
                if(posOnsideChecked.z > teamOpponent.match_Var.lastManPosition)
                {
                    posOnsideChecked.z = teamOpponent.match_Var.lastManPosition;
                }
            }
            else if(team.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
            {
                if(posOnsideChecked.z < teamOpponent.match_Var.lastManPosition)
                {
                    posOnsideChecked.z = teamOpponent.match_Var.lastManPosition;
                }
            }
        }
        else
        {
            if(team.match_Var.pitchHalf == Football.Pitch_Half.UP)
            {
                if(posOnsideChecked.z > teamPlayer.match_Var.lastManPosition)
                {
                    posOnsideChecked.z = teamPlayer.match_Var.lastManPosition;
                }
            }
            else if(team.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
            {
                if(posOnsideChecked.z < teamPlayer.match_Var.lastManPosition)
                {
                    posOnsideChecked.z = teamPlayer.match_Var.lastManPosition;
                }
            }
        }

        return posOnsideChecked;
    }

    /// <summary>
    /// Appends open passing options for the player in possession to the caller's list, which is not
    /// cleared here. A teammate qualifies when on the pitch, onside, under 100 away, at least 5
    /// away and with no opponent nearer the ball within 20 degrees of the same angle. The list is
    /// sorted by aheadOfBall, most advanced first.
    /// </summary>
    public static void getGoodTeammatesAvailable(ref List<Player> goodTeammates)
    {
        if(matchCurrent.playerInPossession != null)
        {
            Player[] teamCheck;
            Player[] opponentCheck;

            // The list is built from whichever team holds the ball, so the AI of both sides can
            // use it.
            if(matchCurrent.playerInPossession.team == teamPlayer)
            {
                teamCheck = teamPlayer.match_Var.playersByDistance;
                opponentCheck = teamOpponent.match_Var.playersByDistance;
            }
            else
            {
                teamCheck = teamOpponent.match_Var.playersByDistance;
                opponentCheck = teamPlayer.match_Var.playersByDistance;
            }

            if(teamCheck != null && teamCheck.Length > 0)
            {
                for(int i = 0; i < teamCheck.Length; i++)
                {
                    Player teammate = teamCheck[i];

                    if(teammate != null && teammate != matchCurrent.playerInPossession && 
                       teammate.match_Var.onPitch == true && teammate.match_Var.isOffside == false && 
                       teammate.match_Var.distanceFromBall < 100)
                    {
                        int checkCount = 0;

                        // first check opponents close to teammate...
                        for(int n = 0; n < opponentCheck.Length; n++)
                        {
                            Player opponent = opponentCheck[n];

                            // An opponent at the same or a smaller distance from the ball and
                            // within 20 degrees of the teammate's angle is taken to block the
                            // lane.
                            if(opponent.match_Var.onPitch == true && 
                               opponent.match_Var.distanceFromBall <= teammate.match_Var.distanceFromBall && 
                               System.Math.Abs(Game_GlobalFunc.DeltaAngle(opponent.match_Var.angleFromBall, teammate.match_Var.angleFromBall)) <= 20)
                            {
                                checkCount++;
                            }
                        }
                        if(checkCount == 0 && teammate.match_Var.distanceFromBall >= 5f)
                        {
                            // At a dead ball a teammate up to 30 behind the ball qualifies; in
                            // open play up to 10 behind and at least a tenth of the way up the
                            // pitch.
                            if(matchCurrent.ballInPlay == false && teammate.match_Var.aheadOfBall >= -30)
                            {
                                goodTeammates.Add(teammate);
                            }
                            else if(teammate.match_Var.aheadOfBall >= -10 && teammate.match_Var.playerOnPitchPercentage >= 0.1f)
                            {
                                goodTeammates.Add(teammate);
                            }
                        }
                    }
                }
            }
        }
        
        if(goodTeammates != null && goodTeammates.Count > 0)
        {
            // rank based on most ahead of ball with action...
            goodTeammates.Sort((Player p1, Player p2) => p2.match_Var.aheadOfBall.CompareTo(p1.match_Var.aheadOfBall));
        }
    }

    /// <summary>
    /// Appends the teammates not already in the holder's good-pass list, so that list must be
    /// filled first. The same distance, offside and behind-the-ball limits apply, without the lane
    /// and minimum-distance tests, and the result is sorted least advanced first.
    /// </summary>
    public static void getBadTeammatesAvailable(ref List<Player> badTeammates)
    {
        if(matchCurrent.playerInPossession != null)
        {
            Player[] teamCheck;

            if(matchCurrent.playerInPossession.team == teamPlayer)
            {
                teamCheck = teamPlayer.match_Var.playersByDistance;
            }
            else
            {
                teamCheck = teamOpponent.match_Var.playersByDistance;
            }

            if(teamCheck != null && teamCheck.Length > 0)
            {
                for(int i = 0; i < teamCheck.Length; i++)
                {
                    Player teammate = teamCheck[i];

                    if(teammate != null && teammate.match_Var.onPitch == true && teammate != matchCurrent.playerInPossession &&
                       teammate.match_Var.isOffside == false && teammate.match_Var.distanceFromBall < 100 && !matchCurrent.playerInPossession.match_Var.teammates_PassGood.Contains(teammate))
                    {
                        if(matchCurrent.ballInPlay == false && teammate.match_Var.aheadOfBall >= -30)
                        {
                            badTeammates.Add(teammate);
                        }
                        else if(teammate.match_Var.aheadOfBall >= -10)
                        {
                            badTeammates.Add(teammate);
                        }
                    }
                }
            }
        }
        
        if(badTeammates != null && badTeammates.Count > 0)
        {
            // rank based on least ahead of ball with action...
            badTeammates.Sort((Player p1, Player p2) => p1.match_Var.aheadOfBall.CompareTo(p2.match_Var.aheadOfBall));
        }
    }
    
    /// <summary>
    /// Counts the on-pitch teammates of the player in possession, excluding that player; 0 when
    /// nobody has the ball.
    /// </summary>
    public static int getNumberTeammatesOnPitch()
    {
        int numberTeammates = 0;

        if(matchCurrent.playerInPossession != null)
        {
            Player[] teamCheck;

            if(matchCurrent.playerInPossession.team == teamPlayer)
            {
                teamCheck = teamPlayer.match_Var.players;
            }
            else
            {
                teamCheck = teamOpponent.match_Var.players;
            }

            if(teamCheck != null && teamCheck.Length > 0)
            {
                for(int i = 0; i < teamCheck.Length; i++)
                {
                    Player teammate = teamCheck[i];

                    if(teammate.match_Var.onPitch)
                    {
                        if(teammate != matchCurrent.playerInPossession)
                        {
                            numberTeammates++;
                        }
                    }
                }
            }
        }

        return numberTeammates;
    }

    /// <summary>
    /// Counts teammates within 20 of the ball, excluding the player in possession; 0 when nobody
    /// has the ball.
    /// </summary>
    public static int getNumberNearbyTeammates()
    {
        int numberTeammates = 0;

        if(matchCurrent.playerInPossession != null)
        {
            Player[] teamCheck;

            if(matchCurrent.playerInPossession.team == teamPlayer)
            {
                teamCheck = teamPlayer.match_Var.playersByDistance;
            }
            else
            {
                teamCheck = teamOpponent.match_Var.playersByDistance;
            }

            if(teamCheck != null && teamCheck.Length > 0)
            {
                for(int i = 0; i < teamCheck.Length; i++)
                {
                    Player teammate = teamCheck[i];

                    if(teammate != null)
                    {
                        if(teammate.match_Var.onPitch && teammate != matchCurrent.playerInPossession)
                        {
                            if(teammate.match_Var.distanceFromBall <= 20)
                            {
                                numberTeammates++;
                            }
                        }
                    }
                }
            }
        }

        return numberTeammates;
    }

    /// <summary>
    /// Counts opponents of the player in possession within 20 of the ball; 0 when nobody has the
    /// ball.
    /// </summary>
    public static int getNumberNearbyOpposition()
    {
        int numberOpposition = 0;

        if(matchCurrent.playerInPossession != null)
        {
            Player[] opponentCheck;

            if(matchCurrent.playerInPossession.team == teamPlayer)
            {
                opponentCheck = teamOpponent.match_Var.playersByDistance;
            }
            else
            {
                opponentCheck = teamPlayer.match_Var.playersByDistance;
            }

            if(opponentCheck != null && opponentCheck.Length > 0)
            {
                for(int i = 0; i < opponentCheck.Length; i++)
                {
                    Player opponent = opponentCheck[i];

                    if(opponent.match_Var.onPitch == true && opponent != matchCurrent.playerInPossession && opponent.match_Var.distanceFromBall <= 20)
                    {
                        numberOpposition++;
                    }
                }
            }
        }

        return numberOpposition;
    }

    /// <summary>
    /// Returns a new list of teammates within 20 of the ball, nearest first; empty when nobody has
    /// the ball.
    /// </summary>
    public static List<Player> getNearbyTeammates()
    {
        List<Player> listTeammates = new List<Player>();

        if(matchCurrent.playerInPossession != null)
        {
            Player[] teamCheck;

            if(matchCurrent.playerInPossession.team == teamPlayer)
            {
                teamCheck = teamPlayer.match_Var.playersByDistance;
            }
            else
            {
                teamCheck = teamOpponent.match_Var.playersByDistance;
            }

            if(teamCheck != null && teamCheck.Length > 0)
            {
                for(int i = 0; i < teamCheck.Length; i++)
                {
                    Player teammate = teamCheck[i];

                    if(teammate.match_Var.onPitch && teammate != matchCurrent.playerInPossession)
                    {
                        if(teammate.match_Var.distanceFromBall <= 20)
                        {
                            listTeammates.Add(teammate);
                        }
                    }
                }
            }
        }

        if(listTeammates != null && listTeammates.Count > 0)
        {
            // OrderBy sorts stably, so players at equal distance keep their order from
            // playersByDistance.
            listTeammates = listTeammates.OrderBy(player => player.match_Var.distanceFromBall).ToList();
        }

        return listTeammates;
    }

    /// <summary>
    /// Same as getNearbyTeammates for the opposing side.
    /// </summary>
    public static List<Player> getNearbyOpposition()
    {
        List<Player> listOpposition = new List<Player>();

        if(matchCurrent.playerInPossession != null)
        {
            Player[] opponentCheck;

            if(matchCurrent.playerInPossession.team == teamPlayer)
            {
                opponentCheck = teamOpponent.match_Var.playersByDistance;
            }
            else
            {
                opponentCheck = teamPlayer.match_Var.playersByDistance;
            }

            if(opponentCheck != null && opponentCheck.Length > 0)
            {
                for(int i = 0; i < opponentCheck.Length; i++)
                {
                    Player opponent = opponentCheck[i];

                    if(opponent.match_Var.onPitch == true && opponent != matchCurrent.playerInPossession && opponent.match_Var.distanceFromBall <= 20)
                    {
                        listOpposition.Add(opponent);
                    }
                }
            }
        }

        if(listOpposition != null && listOpposition.Count > 0)
        {
            listOpposition = listOpposition.OrderBy(player => player.match_Var.distanceFromBall).ToList();
        }

        return listOpposition;
    }

    /// <summary>
    /// Handles the back button in priority order: nothing while a tutorial runs, then a return to
    /// the squad or transfers screen recorded in prevScreen, then team choice, shop, other screens
    /// and finally the quit dialog during play.
    /// </summary>
    public static void BackButton()
    {
        if(Tutorial_Manager.tutorialScript.isTutorialRunning())
        {
            return;
        }

        if(GUI_Manager.prevScreen == g_GameState.SQUAD)
        {
            GUI_Manager.prevScreen = g_GameState.NONE;
            GUI_Manager.guiBarTop.gameObject.SetActive(true);
            GUI_OnClick.gui_onClick.OnClick_Squad();
        }
        else if(GUI_Manager.prevScreen == g_GameState.TRANSFER)
        {
            GUI_Manager.prevScreen = g_GameState.NONE;
            GUI_Manager.guiBarTop.gameObject.SetActive(true);
            GUI_OnClick.gui_onClick.OnClick_Transfers();
        }
        else if(GUI_Manager.prevScreen == g_GameState.RATINGS)
        {
            GUI_Manager.prevScreen = g_GameState.NONE;
            GUI_Manager.guiBarTop.gameObject.SetActive(true);
            GUI_OnClick.gui_onClick.OnClick_Squad();
        }
        else if(Game_GlobalVar.currentGameState == g_GameState.LEVEL_SELECT)
        {
            GUI_OnClick.gui_onClick.OnClick_ChooseTeamBack();
        }
        else if(Game_GlobalVar.currentGameState == g_GameState.SHOP)
        {
            // From the shop during team choice, back returns to team choice; otherwise it clears
            // the screens.
            if(State == Football.Game_State.CHOOSE_COUNTRY || 
               State == Football.Game_State.CHOOSE_LEAGUE || 
               State == Football.Game_State.CHOOSE_TEAM)
            {
                GUI_OnClick.gui_onClick.OnClick_ChooseTeamShop_Back();
            }
            else
            {
                GUI_Manager.clearScreens(true);
            }
        }
        else if(Game_GlobalVar.currentGameState != g_GameState.GAME)
        {
            GUI_Manager.clearScreens(true);
        }
        else
        {
            GUI_Manager.GUIDialogBox_Quit_Move.Move(true, 0, 0.5f);
        }
    }

    /// <summary>
    /// A tap makes a player sprint: the ball holder if their own side has the ball, otherwise the
    /// controlled player. MP_Client selects the opponent side's holder or the client's controlled
    /// player instead.
    /// </summary>
    public static void OnTap(bool MP_Client = false)
    {
        Player player;

        if(matchCurrent.playerInPossession != null && matchCurrent.playerInPossession.team == teamPlayer && !MP_Client)
        {
            player = matchCurrent.playerInPossession;
        }
        else if(matchCurrent.playerInPossession != null && matchCurrent.playerInPossession.team == teamOpponent && MP_Client)
        {
            player = matchCurrent.playerInPossession;
        }
        else if(matchCurrent.playerControl != null && matchCurrent.playerControl.team == teamPlayer && !MP_Client)
        {
            player = matchCurrent.playerControl;
        }
        else if(matchCurrent.playerControl_Client != null && matchCurrent.playerControl_Client.team == teamOpponent && MP_Client)
        {
            player = matchCurrent.playerControl_Client;
        }
        else
        {
            player = null;
        }

        if(player != null)
        {
            player.doSprint(true);
        }
    }

    /// <summary>
    /// Turns a swipe into an action from its first and last touch points, or from the given client
    /// points. A holder on the swiping side flicks the ball; otherwise the controlled player
    /// slide-tackles along the swipe unless already sliding.
    /// </summary>
    public static void OnSwipe(bool MP_Client = false, Vector3 MP_Client_touchStart = default(Vector3), Vector3 MP_Client_touchEnd = default(Vector3))
    {
        // Cleared first so it is true only when this swipe became a kick.
        Game_Controls.lastSwipeIsKick = false;
        if(Game_Controls.gestureSwipe.touches.Count > 0 || MP_Client == true)
        {
            Vector3 start = Vector3.zero;
            Vector3 end = Vector3.zero;

            if(!MP_Client)
            {
                start = Game_Controls.gestureSwipe.touches[0];
                end = Game_Controls.gestureSwipe.touches[Game_Controls.gestureSwipe.touches.Count - 1];
            }
            else
            {
                start = MP_Client_touchStart;
                end = MP_Client_touchEnd;
            }

            if(matchCurrent.playerInPossession != null && matchCurrent.playerInPossession.team == teamPlayer && !MP_Client)
            {
                if(Game_Controls.gestureSwipe.touches != null && Game_Controls.gestureSwipe.touches.Count > 0)
                {
                    Game_Controls.lastSwipeIsKick = true;
                    ball.onFlick(start, end, 1f, false, true, true);
                }
            }
            else if(matchCurrent.playerInPossession != null && matchCurrent.playerInPossession.team == teamOpponent && MP_Client)
            {
                Game_Controls.lastSwipeIsKick = true;
                ball.onFlick(start, end, 1f, false, true, true);
            }
            else
            {
                float speedModifier = 1;
                if(!MP_Client && matchCurrent.playerControl != null && Game_Controls.gestureSwipe.touches.Count > 0 && matchCurrent.playerControl.match_Var.slide == false)
                {
                    if(matchCurrent.playerControl.match_Var.member_MatchOnly != null && matchCurrent.playerControl.match_Var.member_MatchOnly.haveAbility(Football.Special.SLIDER))
                    {
                        // The slider ability adds its bonus to the tackle speed: a bonus of 0.2
                        // gives 1.2.
                        speedModifier = 1 + matchCurrent.playerControl.match_Var.member_MatchOnly.getAbilityBonus(Football.Special.SLIDER);
                    }
                    matchCurrent.playerControl.doSlideTackle(end - start, speedModifier);
                }
                else if(MP_Client && matchCurrent.playerControl_Client != null && matchCurrent.playerControl_Client.match_Var.slide == false)
                {
                    if(matchCurrent.playerControl_Client.match_Var.member_MatchOnly != null && matchCurrent.playerControl_Client.match_Var.member_MatchOnly.haveAbility(Football.Special.SLIDER))
                    {
                        speedModifier = 1 + matchCurrent.playerControl_Client.match_Var.member_MatchOnly.getAbilityBonus(Football.Special.SLIDER);
                    }
                    matchCurrent.playerControl_Client.doSlideTackle(end - start, speedModifier);
                }
            }
        }
        else
        {
            // A local swipe with no recorded touches is only logged.
            Debug_Log.Out("Soccer.OnSwipe: Warning! Trying to swipe but Game_Controls.gestureSwipe.touches.Count is zero!", 3, null, Debug_Log_Color.RED);
        }
    }

    /// <summary>
    /// Resuming counts a new session; pausing writes the analytics once they are allowed. Either
    /// way, a save or settings zip that fails validation is written again from memory.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus == false)
        {
            analytics.numberSessions++;
        }
        else
        {
            if(analytics_allowSave)
            {
                Analytics.Save(Analytics.path, "Pause");
            }
        }

        // The path checks cover a pause before OnBegin has set the paths.
        if(Game_GlobalVar.saveFile_path != null && !Game_GlobalFunc.ValidateZip(Game_GlobalVar.saveFile_path))
        {
            Game_GlobalFunc.ReSaveAll();
        }

        if(Game_GlobalVar.saveSettingsFile_path != null && !Game_GlobalFunc.ValidateZipSettings(Game_GlobalVar.saveSettingsFile_path))
        {
            Game_GlobalFunc.ReSaveAllSettings();
        }
    }

    /// <summary>
    /// On quit the analytics are written if allowed and both zips are validated, and written again
    /// from memory if they fail.
    /// </summary>
    void OnApplicationQuit()
    {
        if(analytics_allowSave)
        {
            Analytics.Save(Analytics.path, "Quit");
        }

        if(!Game_GlobalFunc.ValidateZip(Game_GlobalVar.saveFile_path))
        {
            Game_GlobalFunc.ReSaveAll();
        }

        if(!Game_GlobalFunc.ValidateZipSettings(Game_GlobalVar.saveSettingsFile_path))
        {
            Game_GlobalFunc.ReSaveAllSettings();
        }
    }
}

/*
 * Sets up global screen, frame-rate and font state, keeps it current, and turns notifications into
 * game state changes. Awake records the startup screen size and the reference resolution of the
 * GUI_Overlay canvas scaler. Start publishes the instance as Game.game, turns off vsync so the
 * target frame rate applies, sizes the camera frustum, points every scheme font at the built-in
 * Arial and subscribes to notifications. Update re-reads screen size, DPI and quality level every
 * frame. Each notification overwrites Soccer.State.
 */
using UnityEngine;
using UnityEngine.UI;
using static Football;
using I2.Loc;
using Stores;

/// <summary>
/// Unity adds a Game_NotificationsManager to the object whenever this component is added to it.
/// </summary>
[RequireComponent(typeof(Game_NotificationsManager))]

public class Game : MonoBehaviour
{
    /// <summary>
    /// Set in Start. Update and Game_Controls.handleSwipe read Game.game.gameSettings through it.
    /// </summary>
    public static Game game;

    /// <summary>
    /// Taken from a Game_Settings on the same GameObject. It is null if none is attached, and
    /// Update dereferences it whenever the DPI is unset.
    /// </summary>
    public Game_Settings gameSettings;

    /// <summary>
    /// Unity calls OnEnable before Start, so this flag stops OnEnable from subscribing on the first
    /// enable, before Start has done so.
    /// </summary>
    private bool started;

    private void Awake()
    {
        // responsive canvasses
        Game_GlobalVar.screenWidth_init = Screen.width;
        Game_GlobalVar.screenHeight_init = Screen.height;
        Game_GlobalVar.screenWidth_ref = (int)(GameObject.Find("GUI_Overlay").GetComponent<CanvasScaler>().referenceResolution.x);
        Game_GlobalVar.screenHeight_ref = (int)(GameObject.Find("GUI_Overlay").GetComponent<CanvasScaler>().referenceResolution.y);

        // Reference aspect as height over width; a 1920×1080 reference gives 1080 / 1920 = 0.5625.
        // The float casts avoid integer division, which would give 0.
        Game_GlobalVar.screenHeightWidth_Ratio_ref = ((float)Game_GlobalVar.screenHeight_ref / (float)Game_GlobalVar.screenWidth_ref);
    }

    void Start()
    {
        game = this;

        gameSettings = base.GetComponent<Game_Settings>();

        // Unity ignores targetFrameRate on most platforms while vsync is on, so vsync is turned
        // off first.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = Game_GlobalVar.frameRate_target;
        Debug_Log.Out("Game.Start: Application.targetFrameRate = " + Application.targetFrameRate + ", QualitySettings.vSyncCount = " + QualitySettings.vSyncCount, e_Debug_Level.MID, null, Debug_Log_Color.GREEN);

        Game_GlobalFunc.calcCameraFrustumSize(Camera.main.transform.position.y, Camera.main.fieldOfView, Camera.main.aspect);
        Game_GlobalVar.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font; // otherwise it will prefer build in font for dynamic fonts: https://docs.unity3d.com/ScriptReference/Resources.GetBuiltinResource.html
        // The colour schemes' fonts are never loaded elsewhere, so each starts as the built-in font.
        Game_GlobalVar.FontPrimary_Default = Game_GlobalVar.FontPrimary_Blocky = Game_GlobalVar.FontPrimary_Passy = Game_GlobalVar.FontPrimary_Sporty = Game_GlobalVar.FontPrimary_Pro = Game_GlobalVar.FontPrimary_Japan = Game_GlobalVar.FontPrimary_Pastel = Game_GlobalVar.font;
        Game_GlobalVar.FontSecondary_Default = Game_GlobalVar.FontSecondary_Blocky = Game_GlobalVar.FontSecondary_Passy = Game_GlobalVar.FontSecondary_Sporty = Game_GlobalVar.FontSecondary_Pro = Game_GlobalVar.FontSecondary_Japan = Game_GlobalVar.FontSecondary_Pastel = Game_GlobalVar.font;

        Game_NotificationsManager.Notifications.AddListener(OnNotification);
        started = true;
    }

    private void OnEnable()
    {
        // Start subscribes the first time; later enables subscribe here again.
        if (started)
        {
            Game_NotificationsManager.Notifications.AddListener(OnNotification);
        }
    }

    void Update()
    {
        // The ratio is recomputed only when the size changes. Rotating from 1080×1920 to 1920×1080
        // takes it from 1.778 to 0.5625.
        if (Game_GlobalVar.screenWidth != Screen.width || Game_GlobalVar.screenHeight != Screen.height)
        {
            Game_GlobalVar.screenWidth = Screen.width;
            Game_GlobalVar.screenHeight = Screen.height;
            Game_GlobalVar.screenHeightWidth_Ratio = ((float)Game_GlobalVar.screenHeight / (float)Game_GlobalVar.screenWidth);
        }

        // GEEZ, GOOGLE and XCODE resolutions were the same because of Google, apperantly can't do that unless I test my self first and handle defualt differently
        if (Game_GlobalVar.screenDPI <= 0f)
        {
            // Screen.dpi reports 0 when unknown. The default then stays, the block below is
            // skipped, and the inch sizes keep their previous values.
            Game_GlobalVar.screenDPI = game.gameSettings.Screen_DPI_Default;
        }

        if (Game_GlobalVar.screenDPI != Screen.dpi && Screen.dpi > 0f)
        {
            Game_GlobalVar.screenDPI = Screen.dpi;
            // Inch sizes use the startup resolution, not the current one. For example, 1080×1920
            // at 480 dpi gives 2.25 × 4 inches and a diagonal of sqrt(2.25² + 4²) ≈ 4.59 inches.
            Game_GlobalVar.screenWidth_inches = Game_GlobalVar.screenWidth_init / Game_GlobalVar.screenDPI;
            Game_GlobalVar.screenHeight_inches = Game_GlobalVar.screenHeight_init / Game_GlobalVar.screenDPI;
            Game_GlobalVar.screenSize_inches = Mathf.Sqrt(Game_GlobalVar.screenWidth_inches * Game_GlobalVar.screenWidth_inches + Game_GlobalVar.screenHeight_inches * Game_GlobalVar.screenHeight_inches);

            Game_GlobalVar.screenHeightWidth_Ratio = ((float)Game_GlobalVar.screenHeight / (float)Game_GlobalVar.screenWidth);

            Debug_Log.Out("Game.Update: Game_GlobalVar.screenSize_inches = " + Game_GlobalVar.screenSize_inches + ", Game_GlobalVar.screenDPI = " + Game_GlobalVar.screenDPI + ", Game_GlobalVar.screenWidth_inches = " + Game_GlobalVar.screenWidth_inches + ", Game_GlobalVar.screenHeight_inches = " + Game_GlobalVar.screenHeight_inches + ", Game_GlobalVar.screenWidth_init = " + Game_GlobalVar.screenWidth_init + ", Game_GlobalVar.screenHeight = " + Game_GlobalVar.screenHeight + ", Game_GlobalVar.screenWidth = " + Game_GlobalVar.screenWidth + ", Game_GlobalVar.screenHeight = " + Game_GlobalVar.screenHeight + ", screenHeightWidth_Ratio = " + Game_GlobalVar.screenHeightWidth_Ratio + ", Game_GlobalVar.screenHeightWidth_Ratio_ref = " + Game_GlobalVar.screenHeightWidth_Ratio_ref + ", Game_GlobalVar.screenWidth_ref = " + Game_GlobalVar.screenWidth_ref + ", Game_GlobalVar.screenHeight_ref = " + Game_GlobalVar.screenHeight_ref, e_Debug_Level.MID, null, Debug_Log_Color.GREEN);
        }

        if (Game_GlobalFunc.is_iPhoneX())
        {
        }

        // Read every frame so the global always reflects the current quality level index.
        Game_GlobalVar.qualityLevel = QualitySettings.GetQualityLevel();
    }

    private void OnDisable()
    {
        // Removes only this listener from the shared notifications.
        Game_NotificationsManager.Notifications.RemoveListener(OnNotification);
    }

    /// <summary>
    /// Param is ignored. Every notification replaces Soccer.State with the given state after
    /// logging the old and new values.
    /// </summary>
    public void OnNotification(Game_State state, int Param = 0)
    {
        Debug_Log.Out("Game.OnNotification: previous game state = " + Soccer.State + ", new game state = " + state, e_Debug_Level.LOW, null, Debug_Log_Color.YELLOW);
        Soccer.State = state;
    }
}

/*
 * Sets up a gradient sky behind the camera. Start builds a flat eight-vertex mesh of three
 * horizontal colour bands, parents it to the camera and caches its mesh and renderer. Each frame,
 * Update blends every band edge between the night and day palettes according to
 * Soccer.dayNightCycle.currentDayPercent and writes the results as vertex colours. Update depends
 * on Start having found a Camera, because Start returns early without one and leaves the mesh and
 * renderer unset.
 */
using UnityEngine;

public class Camera_GradientBackground : MonoBehaviour
{
    /// <summary>
    /// Read from this GameObject in Start, and switched back on in Update together with the plane's
    /// renderer.
    /// </summary>
    private Camera gradientCam;
    public Material material;
    //Colors for day
    public Color ColorTopDay;
    public Color ColorMidDay;
    public Color ColorHorizonDay;
    public Color ColorBottomDay;
    //Colors for night
    public Color ColorTopNight;
    public Color ColorMidNight;
    public Color ColorHorizonNight;
    public Color ColorBottomNight;
    /// <summary>
    /// Heights of the four band edges from top (x) to bottom (w); each height becomes one left and
    /// one right vertex.
    /// </summary>
    private Vector4 m_elevationsTopDown = new Vector4(0.577f, 0.300f, -0.100f, -0.577f);
    //Default colors
    [HideInInspector]
    public Color ColorTopDay_Default = Game_GlobalFunc.Color(9, 185, 244, 255);
    [HideInInspector]
    public Color ColorMidDay_Default = Game_GlobalFunc.Color(0, 220, 251, 255);
    [HideInInspector]
    public Color ColorHorizonDay_Default = Game_GlobalFunc.Color(110, 242, 215, 255);
    [HideInInspector]
    public Color ColorBottomDay_Default = Game_GlobalFunc.Color(131, 173, 164, 255);
    [HideInInspector]
    public Color ColorTopNight_Default = Game_GlobalFunc.Color(51, 64, 81, 255);
    [HideInInspector]
    public Color ColorMidNight_Default = Game_GlobalFunc.Color(96, 83, 81, 255);
    [HideInInspector]
    public Color ColorHorizonNight_Default = Game_GlobalFunc.Color(131, 100, 81, 255);
    [HideInInspector]
    public Color ColorBottomNight_Default = Game_GlobalFunc.Color(167, 115, 77, 255);
    //Current colors
    [HideInInspector]
    public Color ColorTopCurrent;
    [HideInInspector]
    public Color ColorMidCurrent;
    [HideInInspector]
    public Color ColorHorizonCurrent;
    [HideInInspector]
    public Color ColorBottomCurrent;
    /// <summary>
    /// Half-width of the plane: every vertex sits at either -m_width or +m_width in x.
    /// </summary>
    private float m_width = 1;
    /// <summary>
    /// Fraction of the day, where 0 to 0.5 runs from night to day and 0.5 to 1 runs back from day
    /// to night.
    /// </summary>
    private float progress;
    /// <summary>
    /// Layer index given to the created plane GameObject.
    /// </summary>
    private int gradientLayer = 11;
    private Mesh mesh;
    private MeshRenderer meshRenderer;
    void Start()
    {
        //access camera component.
        gradientCam = GetComponent<Camera>();
        if (!gradientCam)
        {
            Debug.LogError("Must attach GradientBackground script to the camera");
            return;
        }

        //create gradient plane mesh.
        mesh = new Mesh();
        // Vertices come in left/right pairs per edge in top-down order, so 0-1 is the top edge and
        // 6-7 the bottom edge, all at z = 1.
        mesh.vertices = new Vector3[]{
            new Vector3(-m_width, m_elevationsTopDown.x, 1),
            new Vector3(m_width, m_elevationsTopDown.x, 1),
            new Vector3(-m_width, m_elevationsTopDown.y, 1),
            new Vector3(m_width, m_elevationsTopDown.y, 1),
            new Vector3(-m_width, m_elevationsTopDown.z, 1),
            new Vector3(m_width, m_elevationsTopDown.z, 1),
            new Vector3(-m_width, m_elevationsTopDown.w, 1),
            new Vector3(m_width, m_elevationsTopDown.w, 1)
            };
        // One colour per vertex, matching the vertex pairs; the day colours only seed the mesh
        // until Update recolours it.
        mesh.colors = new Color[]{
            ColorTopDay,
            ColorTopDay,
            ColorMidDay,
            ColorMidDay,
            ColorHorizonDay,
            ColorHorizonDay,
            ColorBottomDay,
            ColorBottomDay
            };
        // Each band is two triangles joining one edge pair to the next, so band n uses vertices 2n
        // to 2n+3.
        mesh.triangles = new int[]{
            //top band
            0,1,2,
            1,3,2,
            //middle band
            2,3,4,
            3,5,4,
            //bottom band
            4,5,6,
            5,7,6
            };
        GameObject gradientPlane = new GameObject(
            "Gradient Plane",
            typeof(MeshFilter),
            typeof(MeshRenderer)
            );
        // Parenting makes the plane move with the camera; it starts at the camera's position.
        gradientPlane.transform.parent = transform;
        gradientPlane.transform.position = transform.position;
        gradientPlane.layer = gradientLayer;
        ((MeshFilter)gradientPlane.GetComponent(typeof(MeshFilter))).mesh = mesh;
        gradientPlane.GetComponent<Renderer>().material = material;

        // Cached so Update can check and toggle the plane's visibility each frame.
        meshRenderer = gradientPlane.GetComponent<MeshRenderer>();
        //no shadows to improve performance
        meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        meshRenderer.receiveShadows = false;
        meshRenderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
    }

    void Update()
    {
        // When the main camera clears to a skybox the plane is left as it is; with any other clear
        // mode, a disabled plane and this camera are turned back on.
        if (Camera.main.clearFlags == CameraClearFlags.Skybox)
        {
            if (meshRenderer != null && meshRenderer.enabled)
            {
            }
        }
        else if (meshRenderer != null && !meshRenderer.enabled)
        {
            gradientCam.enabled = true;
            meshRenderer.enabled = true;
            Debug_Log.Out("Camera_GradientBackground.Update: Background sky turned on");
        }

        //Update gradient colors
        if (meshRenderer.enabled)
        {
            // The progress is mapped onto a 0-1 blend factor per half: 0.25 gives (0.25)*2 = 0.5,
            // halfway from night to day, and 0.75 gives (0.75-0.5)*2 = 0.5, halfway from day back
            // to night, while 0.5 is full day.
            progress = Soccer.dayNightCycle.currentDayPercent;
            //night slowly turns to day
            if (progress < 0.5f)
            {
                ColorTopCurrent = Color.Lerp(ColorTopNight, ColorTopDay, progress * 2);
                ColorMidCurrent = Color.Lerp(ColorMidNight, ColorMidDay, progress * 2);
                ColorHorizonCurrent = Color.Lerp(ColorHorizonNight, ColorHorizonDay, progress * 2);
                ColorBottomCurrent = Color.Lerp(ColorBottomNight, ColorBottomDay, progress * 2);
            }
            //day slowly turns to night
            else
            {
                ColorTopCurrent = Color.Lerp(ColorTopDay, ColorTopNight, (progress - 0.5f) * 2);
                ColorMidCurrent = Color.Lerp(ColorMidDay, ColorMidNight, (progress - 0.5f) * 2);
                ColorHorizonCurrent = Color.Lerp(ColorHorizonDay, ColorHorizonNight, (progress - 0.5f) * 2);
                ColorBottomCurrent = Color.Lerp(ColorBottomDay, ColorBottomNight, (progress - 0.5f) * 2);
            }

            if (mesh != null)
            {
                // Same ordering as the vertices, so both ends of each edge share one colour and
                // the bands vary only vertically.
                mesh.colors = new Color[]{
                    ColorTopCurrent,
                    ColorTopCurrent,
                    ColorMidCurrent,
                    ColorMidCurrent,
                    ColorHorizonCurrent,
                    ColorHorizonCurrent,
                    ColorBottomCurrent,
                    ColorBottomCurrent
                    };
            }
        }
    }
}

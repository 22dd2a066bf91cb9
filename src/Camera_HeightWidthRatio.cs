/*
 * Keeps the camera's position scaled to the screen's height-to-width ratio, moving it from its
 * starting position only when the global ratio changes.
 */
using UnityEngine;
 
public partial class Camera_HeightWidthRatio : MonoBehaviour
{
    private float HeightWidth_ratio;
    private float ratio_change;
    private Vector3 pos_init;

    void Start()
    {
        pos_init = transform.position;
        HeightWidth_ratio = Game_GlobalVar.screenHeightWidth_Ratio;
    }

    //called every frame
    private void Update()
    {
        //update camera position if ratio changes
        if (Game_GlobalVar.screenHeightWidth_Ratio != HeightWidth_ratio)
        {
            HeightWidth_ratio = Game_GlobalVar.screenHeightWidth_Ratio;
            // Scale is measured against the reference ratio, so a ratio of 2.0 against a reference
            // of 1.5 places the camera at 1.33 times its Start position.
            ratio_change = Game_GlobalVar.screenHeightWidth_Ratio / Game_GlobalVar.screenHeightWidth_Ratio_ref;
            transform.position = pos_init * ratio_change;
        }
    }
}

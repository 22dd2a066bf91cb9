using UnityEngine;

public partial class Plugin_CarPath : MonoBehaviour
{

    CarPath carpath_Script;
    Vector3 pos_init;
    Quaternion rot_init;

    /// <summary>
    /// Start stores the pose that OnEnable restores.
    /// </summary>
    void Start()
    {

        carpath_Script = this.GetComponent<CarPath>();

        //Store car's initial position and rotation.
        pos_init = this.transform.position;
        rot_init = this.transform.rotation;

    }

    void Update()
    {

    }

    void OnEnable()
    {
        // On the first enable, OnEnable runs before Start, so the script is still null and the
        // reset is skipped.
        if (carpath_Script != null)
        {
            //Reset car's initial position and rotation.
            this.transform.position = pos_init;
            this.transform.rotation = rot_init;

            //Reevaluate path for this car.
            carpath_Script.ReevaluatePath();
        }
    }

}

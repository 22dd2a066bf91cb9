using UnityEngine;

public partial class Plugin_PlanePropellor : MonoBehaviour
{

    public float rot_perSec = 2.0f;

    Vector3 rot_current;

    // Use this for initialization
    void Start ()
    {
        rot_current = transform.localEulerAngles;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // rot_perSec counts turns per second: 2 gives 720 degrees per second.
        rot_current.z += 360 * rot_perSec * Time.deltaTime;
        transform.localEulerAngles = rot_current;
    }
}

/*
 * Moves a sun sphere and a moon sphere around a circle above this object, driven by a timer that
 * either advances each frame or is fixed by the match state read from Soccer. Start finds or
 * creates both orbs and caches their Light, LensFlare and Halo. Each frame, Update turns the timer
 * into a fraction of lengthOfDay and maps it to a piecewise orbit angle. It then places the orbs
 * opposite each other, hides whichever drops below this object's height, and sets the sun light's
 * intensity. CalculateSkyColor maps the same fraction to a named period and a blended sky color.
 * Update relies on Start having set sun, moon and sunLight.
 */
using UnityEngine;

public class DayNightCycle : MonoBehaviour {
  /// <summary>
  /// Start overwrites this with the component's own transform, so the orbit center and the height
  /// used to hide orbs come from this object.
  /// </summary>
  public Transform pos;

  [HideInInspector]
  public GameObject   sun,
                      moon;
  
  [HideInInspector]
  public Light        sunLight,
                      moonLight;
                      
  /// <summary>
  /// Recomputed in every Update from the day fraction and clamped to 0..1 before it is written to
  /// sunLight.
  /// </summary>
  float               sun_intensity;

  LensFlare           sun_lensFlare,
                      moon_lensFlare;
                      
  Behaviour           sun_Halo,
                      moon_Halo;

  public float radius = 150f;
  public Vector3 posOffset = new Vector3(-40, 0, 600);
  public Vector3 lookAtPosOffset = new Vector3(5,-10,15);
  /// <summary>
  /// Length in seconds of one full cycle in DEFAULT mode; the fixed timers of the other modes are
  /// also scaled by it, so they keep the same clock hour when it changes.
  /// </summary>
  public float lengthOfDay = 60f;
  public float currentDayPercent,
               currentTimer;

  public Color daytimeSkyColor = new Color(0.31f, 0.88f, 1f);
  public Color middaySkyColor = new Color(0.58f, 0.88f, 1f);
  public Color nighttimeSkyColor = new Color(0.04f, 0.19f, 0.27f);

  public string period;
  private string period_prev;

  private float hoursInDay = 24f;
  /// <summary>
  /// Clock hours on a 24-hour day; Update divides them by hoursInDay, so 4.5 becomes 0.1875 of the
  /// cycle.
  /// </summary>
  public float sunriseStart = 4.5f,
               dayStart = 6f,
               duskStart = 20f,
               nightStart = 21.5f;
  float sunriseStartPercent;
  float dayStartPercent;
  float duskStartPercent;
  float nightStartPercent;

  /// <summary>
  /// Degrees around the orbit; sunangle is always moonangle plus 180, so the two orbs stay on
  /// opposite sides.
  /// </summary>
  float sunangle;
  float moonangle;

  void Start () {
    pos = transform;
    
    // Get Sun GameObject
    sun = GameObject.Find("Sun");
    // A scene object named "Sun" is reused as is, so it must already carry a Light and a Renderer,
    // or the configuration below fails. A LensFlare and a Halo are enabled only when present.
    if (sun == null) {
      // Create Sun if it doesn't exist
      sun = GameObject.CreatePrimitive(PrimitiveType.Sphere);
      sun.name = "Sun";
      sun.AddComponent<Light>().type = LightType.Directional;
      sun.GetComponent<Light>().shadows = LightShadows.Hard;
      sun.GetComponent<Light>().color = Game_GlobalFunc.Color(255, 244, 214);
      sun.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
    }

    // Configure Sun
    sunLight = sun.GetComponent<Light>();
    sunLight.enabled = true;
    sun.GetComponent<Renderer>().material.color = Color.yellow;
    sun_lensFlare = sun.GetComponent<LensFlare>();
    if (sun_lensFlare != null) sun_lensFlare.enabled = true;
    sun_Halo = (Behaviour)sun.gameObject.GetComponent("Halo");
    if (sun_Halo != null) sun_Halo.enabled = true;

    // Get Moon GameObject
    moon = GameObject.Find("Moon");
    if (moon == null) {
      // Create Moon if it doesn't exist
      moon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
      moon.name = "Moon";
      moon.AddComponent<Light>().type = LightType.Directional;
      moon.GetComponent<Light>().shadows = LightShadows.Hard;
      moon.GetComponent<Light>().color = new Color(0.5f,0.5f,0.5f);
      moon.GetComponent<Light>().intensity = 0.1f;
      moon.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
    }

    // Configure Moon
    moonLight = moon.GetComponent<Light>();
    moonLight.enabled = true;
    moon.GetComponent<Renderer>().material.color = new Color(0.75f, 0.75f, 0.75f);
    moon_lensFlare = moon.GetComponent<LensFlare>();
    if (moon_lensFlare != null) moon_lensFlare.enabled = true;
    moon_Halo = (Behaviour)moon.gameObject.GetComponent("Halo");
    if (moon_Halo != null) moon_Halo.enabled = true;
  }

  void Update () {
    // Ex: Sunrise Start at 6am is 25% (0.25) into the day
    sunriseStartPercent = sunriseStart / hoursInDay;
    dayStartPercent = dayStart / hoursInDay;
    duskStartPercent = duskStart / hoursInDay;
    nightStartPercent = nightStart / hoursInDay;

    // * 360 is for a full circle which is  360 degrees
    float degreesPerSecondDayEdge = 90f / (sunriseStartPercent * 360f);
    float degreesPerSecondActiveDay = 180f / ((duskStart - sunriseStart) / hoursInDay * 360f);
    float degreesPerSecondNightDegree = 90f / ((hoursInDay - duskStart) / hoursInDay * 360f);
    
    // In any mode other than these four, the timer is left unchanged and the orbs hold still.
    if (Soccer.dayNightCycleTime == g_DayNightCycle.DEFAULT) {
      currentTimer += Time.deltaTime;
    }
    else if (Soccer.dayNightCycleTime == g_DayNightCycle.PRACTICE) {
      currentTimer = (15f/hoursInDay) * lengthOfDay;
    }
    else if (Soccer.dayNightCycleTime == g_DayNightCycle.MATCH_INIT) {
      // PRACTICE and MATCH_INIT fix the fraction at 15/24=0.625 and 16/24≈0.667. IN_PROGRESS
      // starts from the same 16/24 point and adds match_timer/60, so the clock follows the match
      // timer instead of frame time.
      currentTimer = (16f/hoursInDay) * lengthOfDay;
    }
    else if (Soccer.dayNightCycleTime == g_DayNightCycle.IN_PROGRESS) {
      // match in progress
      currentTimer = ((16f/hoursInDay) * lengthOfDay) + Soccer.matchCurrent.match_timer/60f;
    }

    // The modulo wraps the timer, so the fraction restarts at 0 every lengthOfDay seconds; for
    // example, a timer of 75 with a length of 60 gives 0.25.
    currentDayPercent = (currentTimer % lengthOfDay) / lengthOfDay;   // % is a modulus operator

    // The angle is continuous across branches: 90 at sunriseStart, 270 at duskStart, 360 at the
    // wrap. At noon (0.5) the moon is at 90 + 0.3125*360*0.774 ≈ 177.1, which puts the sun at
    // about 357, near the top.
    if (currentDayPercent < sunriseStartPercent) {
      moonangle = currentDayPercent * 360f * degreesPerSecondDayEdge;
    }
    else if (currentDayPercent >= sunriseStartPercent && currentDayPercent < duskStartPercent) {
      float offsetA = sunriseStartPercent * 360f * degreesPerSecondDayEdge;
      float offsetB = (currentDayPercent - sunriseStartPercent) * 360f * degreesPerSecondActiveDay;
      moonangle = offsetA + offsetB;
    }
    else {
      float offsetA = sunriseStartPercent * 360f * degreesPerSecondDayEdge;
      float offsetB = (duskStartPercent - sunriseStartPercent) * 360f * degreesPerSecondActiveDay;
      float offsetC = (currentDayPercent - duskStartPercent) * 360f * degreesPerSecondNightDegree;
      moonangle = offsetA + offsetB + offsetC;
    }

    sunangle = moonangle + 180f;
    
    // Make sure its a SPHERE! ( 0,0,0 origin is sphere center )
    sun.transform.position = (this.pos.position + Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + sunangle) * (radius * Vector3.up));
    moon.transform.position = (this.pos.position + Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + moonangle) * (radius * Vector3.up));

    sun.transform.position += posOffset;
    moon.transform.position += posOffset;

    // The look-at point comes from the two offsets alone, not from pos, so both orbs aim at a
    // fixed world point.
    Vector3 lookAtPosition = posOffset - lookAtPosOffset;
    sun.transform.LookAt(lookAtPosition);
    moon.transform.LookAt(lookAtPosition);

    // NOTE: There's a GLITCH where we disable ONE sun while the materials for the field are being swapped
    //              if you look closely when light swaps from daysun to nightmoon the shape in the sky changes position
    //              it doesn't fully turn of and on (sun/moon)    
    // Very important to make sure the camera is INSIDE the sphere for day/night
    if (Soccer.dayNightCycle.sun.activeSelf || Soccer.dayNightCycle.moon.activeSelf) {
      // Ensure SUN is above the stadium
      if (Soccer.Sun.transform.position.y < this.pos.position.y) {
        // An orb below this object's height is deactivated, and one at or above it is reactivated.
        // Because of the enclosing check, once both are inactive neither is re-enabled here.
        if (Soccer.dayNightCycle.sun.activeSelf) {
          Soccer.dayNightCycle.sun.SetActive(false);
        }
      }
      else {
        if (Soccer.dayNightCycle.sun.activeSelf == false) {
          Soccer.dayNightCycle.sun.SetActive(true);
        }
      }

      // Ensure MOON is above the stadium
      if (Soccer.Moon.transform.position.y < this.pos.position.y) {
        // A hidden moon is still repositioned every frame, since writing a transform does not need
        // an active object.
        if (Soccer.dayNightCycle.moon.activeSelf) {
          Soccer.dayNightCycle.moon.SetActive(false);
        }
      }
      else {
        if (Soccer.dayNightCycle.moon.activeSelf == false) {
          Soccer.dayNightCycle.moon.SetActive(true);
        }
      }
    }

    //  Now I'm clamping it between bounds of 0f and 1f 
    if (currentDayPercent >= 0 && currentDayPercent <= 1) {
      // Peaks at noon: 0.5 gives 1.25, clamped to 1; 0.25 gives 0.75; midnight gives 0.25, the
      // lowest value, so the sun light never reaches zero within the day.
      sun_intensity = 2f * (0.625f - Mathf.Abs(currentDayPercent - 0.5f));
    }
    else if (sun.activeSelf) {
      sun_intensity = 0f;
    }

    sun_intensity = Mathf.Clamp(sun_intensity, 0f, 1f);
    sunLight.intensity = sun_intensity;
  }

  Color CalculateSkyColor() {
    // Morning is tested first, so fractions between sunriseStart and dayStart count as Morning.
    // Night therefore covers only nightStart to 1 and 0 to sunriseStart.
    if (currentDayPercent >= sunriseStartPercent && currentDayPercent < 0.5f) {
      period = "Morning";
      if (period_prev != period) {
        period_prev = period;
      }
      return Color.Lerp(daytimeSkyColor, middaySkyColor, (currentDayPercent - sunriseStartPercent) / (0.5f - sunriseStartPercent));
    }
    else if (currentDayPercent >= 0.5f && currentDayPercent < duskStartPercent) {
      period = "Afternoon";
      if (period_prev != period) {
        period_prev = period;
      }
      return Color.Lerp(middaySkyColor, daytimeSkyColor, (currentDayPercent - 0.5f) / (duskStartPercent - 0.5f));
    }
    else if (currentDayPercent >= duskStartPercent && currentDayPercent < nightStartPercent) {
      period = "Evening";
      if (period_prev != period) {
        period_prev = period;
      }
      return Color.Lerp(daytimeSkyColor, nighttimeSkyColor, (currentDayPercent - duskStartPercent) / (nightStartPercent - duskStartPercent));
    }
    else if (currentDayPercent >= nightStartPercent || currentDayPercent < dayStartPercent) {
      period = "Night";
      if (period_prev != period) {
        period_prev = period;
      }
      // The night span wraps past midnight. With the defaults it is 0.104 + 0.25 ≈ 0.354, so a
      // fraction of 0.1 gives (0.104 + 0.1) / 0.354 ≈ 0.58, partway back toward the daytime color.
      float posBetweenTime = 0f,
            posTimeDifference = (1f - nightStartPercent) + dayStartPercent;
      if (currentDayPercent >= nightStartPercent) {
        posBetweenTime = (currentDayPercent - nightStartPercent) / posTimeDifference;
      }
      if (currentDayPercent < dayStartPercent) {
        posBetweenTime = ((1f - nightStartPercent) + currentDayPercent) / posTimeDifference;
      }
      return Color.Lerp(nighttimeSkyColor, daytimeSkyColor, posBetweenTime);
    }
    // Reached only when the hour fields are set so that none of the ranges above matches.
    return nighttimeSkyColor;
  }

  void OnGUI () {
  }
}

using UnityEngine;

/// <summary>
/// Ends a cutscene: while the cutscene camera is on, a cutscene runs; once its animator has played
/// to the end, the cutscene camera is switched off and the camera of the settings comes back.
/// </summary>
public static class Cutscene_Manager
{
	public static void CheckEndCutscene()
	{
		if (!Soccer.Camera_Cutscene.enabled)
		{
			return;
		}

		if (Soccer.Camera_Cutscene_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
		{
			Soccer.Camera_Cutscene_Animator.enabled = false;
			Soccer.Camera_Cutscene.enabled = false;
			GUI_OnSlider.SetCamera(false);
		}
	}
}

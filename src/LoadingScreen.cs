/*
 * Loads scene 1 asynchronously after 0.1 seconds and holds its activation until 5 seconds after
 * Start. The loading screen therefore stays up at least that long, even if loading finishes
 * sooner.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingScreen : MonoBehaviour
{
	float waitBeforeActivate;

    void Start()
    {
		waitBeforeActivate = Time.fixedTime + 5f;

        StartCoroutine(LoadNewScene(1));
    }

    void Update()
    {
    }

    IEnumerator LoadNewScene(int sceneIndex)
    {
        yield return new WaitForSeconds(0.1f);

        AsyncOperation ao = SceneManager.LoadSceneAsync(sceneIndex);

        ao.allowSceneActivation = false; //prevent the scene from activating until the activate flag is set

        while (!ao.isDone)
        {
			if(Time.fixedTime >= waitBeforeActivate)
			{
				ao.allowSceneActivation = true;
			}
            yield return null;

        }
    }
}

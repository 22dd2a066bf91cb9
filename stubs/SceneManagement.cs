// Stand-in for the UnityEngine scene management module (not the engine): asynchronous scene loading handed to the host.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The load completes (EngineHost.SceneLoader runs) at the end of the frame in which activation is allowed.</summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			var op = new AsyncOperation { scene = sceneBuildIndex };
			EngineHost.pendingScenes.Add(op);
			return op;
		}
	}
}

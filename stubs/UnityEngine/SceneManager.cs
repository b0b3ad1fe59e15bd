// Stand-in for Unity: SceneManager.LoadScene ends the current scene's objects and loads the scene the host registered by name.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			EngineHost.PendingScene = sceneName;
		}
	}
}

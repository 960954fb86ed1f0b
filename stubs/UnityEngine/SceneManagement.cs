// Stand-in for Unity's scene management (UnityEngine.SceneManagement): the scene loaded last.
namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; public int buildIndex; }
	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Application.loadedLevelName, buildIndex = Application.loadedLevel }; }
		public static void LoadScene(string name) { Application.LoadLevel(name); }
	}
}

// The engine stand-in, continued: UI text and scene loading.
namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static System.Action[] scenes;

		public static void LoadScene(int sceneBuildIndex)
		{
			GameObject.objects.Clear();
			scenes[sceneBuildIndex]();
		}
	}
}

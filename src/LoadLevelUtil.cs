/*
 * Loads a scene by build index or quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelUtil : MonoBehaviour
{
	public void LoadLevel(int level)
	{
		SceneManager.LoadScene(level);
	}

	public void ExitGame()
	{
		Application.Quit();
	}
}

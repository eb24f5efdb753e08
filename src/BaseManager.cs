/*
 * Scene switching: GoToScene stores the window and stage in Constants statics and loads the UI
 * scene unless the window is Game, in which case only the statics change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseManager : MonoBehaviour
{
	protected BaseManager()
	{
	}

	public void GoToScene(Constants.Window window, Constants.Stage stage)
	{
		Constants.defaultWindow = window;
		Constants.defaultStage = stage;

		if (window != Constants.Window.Game)
		{
			SceneManager.LoadScene("UI");
		}
	}

	public void GoFight(string level)
	{
		SceneManager.LoadScene(level);
	}

	public void RestartScene()
	{
		// The active scene is unloaded by name first, then LoadScene with Single mode reloads the
		// game from the loading scene.
		SceneManager.UnloadScene(SceneManager.GetActiveScene().name);
		SceneManager.LoadScene("LoadScene", LoadSceneMode.Single);
	}

}

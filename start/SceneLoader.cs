using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The one script of the "LoadScene" scene: loads the mission chosen in the menu.
/// </summary>
public class SceneLoader : MonoBehaviour
{
	void Start()
	{
		SceneManager.LoadScene(Constants.missionScenes[Constants.currentScene]);
	}
}

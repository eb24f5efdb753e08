/*
 * Shows a single popup, reusing one found in the scene or creating it from the UI/VideoAdNotReady
 * resource on first use.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoAdNotReady : MonoBehaviour {
	private static VideoAdNotReady instance = null;

    public Text HeadText;

    public static void Show()
	{
		if (instance == null)
		{
			GenerateWindow();
		}
		instance.gameObject.SetActive(true);
	}


	private static void GenerateWindow()
	{
		// The scene is searched before a new copy is made.
		instance = FindObjectOfType<VideoAdNotReady>();
		if (instance == null)
		{
			GameObject window = Instantiate(Resources.Load("UI/VideoAdNotReady") as GameObject);

			instance = window.GetComponent<VideoAdNotReady>();
		}
	}


	public void Hide()
	{
		gameObject.SetActive(false);
	}
}

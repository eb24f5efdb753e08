using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a text out on its Text letter by letter over TYPE_TIME seconds.
/// </summary>
public class AutoText : MonoBehaviour
{
	const float TYPE_TIME = 0.5f;

	string fullText = "";
	float time = TYPE_TIME;

	public void StartText(string text)
	{
		fullText = text;
		time = 0f;
		GetComponent<Text>().text = "";
	}

	void Update()
	{
		if (time >= TYPE_TIME)
			return;
		time += Time.deltaTime;
		GetComponent<Text>().text = fullText.Substring(0, (int)(fullText.Length * Mathf.Min(1f, time / TYPE_TIME)));
	}
}

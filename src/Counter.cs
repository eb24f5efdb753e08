using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a number on its Text; a new number is counted up or down to over COUNT_TIME seconds.
/// </summary>
public class Counter : MonoBehaviour
{
	const float COUNT_TIME = 0.5f;

	Func<long, string> formatter = val => val.ToString();
	long shown;
	long from;
	int target;
	float time = COUNT_TIME;

	public int number
	{
		get { return target; }
		set
		{
			from = shown;
			target = value;
			time = 0f;
		}
	}

	public void SetFormatter(Func<long, string> formatter)
	{
		this.formatter = formatter;
		ShowNumber();
	}

	public void ForceSetNumber(int number)
	{
		target = number;
		shown = number;
		time = COUNT_TIME;
		ShowNumber();
	}

	void Update()
	{
		if (time >= COUNT_TIME)
			return;
		time += Time.deltaTime;
		shown = time >= COUNT_TIME ? target : from + (long)((target - from) * time / COUNT_TIME);
		ShowNumber();
	}

	void ShowNumber()
	{
		GetComponent<Text>().text = formatter(shown);
	}
}

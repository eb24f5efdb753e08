/*
 * Hide stops this tutorial, cancels its Invokes and hides the fight tutorial.
 */
using UnityEngine;

public abstract class ITutorialContoller : MonoBehaviour
{
	public void Hide()
	{
		enabled = false;
		CancelInvoke();
		WorldManager.instance.fightUI.GetTutorial().Hide();
	}

	public abstract void Init ();
}

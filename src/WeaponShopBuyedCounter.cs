/*
 * Slides a panel in from the right, counts a weapon's number up from its old to its new value,
 * then slides the panel out a second later. Init must run first, since it takes the on-screen
 * position from the panel's current placement. A Show call while the panel is visible slides it
 * out and then starts again with the new values.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Dordevel;

public class WeaponShopBuyedCounter : MonoBehaviour
{
	public HungarInventoryPanel HungarInventoryPanel;

	public Image Icon;
	public Text Counter;

	private Vector2 _showPos;
	private Vector2 _hidePos;

	private bool _showed;

	private RectTransform _rect;
	private int _lastCount;
	private int _endCount;

	private WaitForSeconds _counterDelay = new WaitForSeconds(0.05f);

	public void Init()
	{
		_rect = GetComponent<RectTransform>();
		_showPos = _rect.anchoredPosition;

		_hidePos = _showPos;
		// The off-screen position is the panel's width plus 80 further to the right.
		_hidePos.x += _rect.rect.width +80f;
	}

	public void Show(int weaponId, int lastCount, int endCount)
	{
		// Stops any slide or count already running.
		StopAllCoroutines();
		// A pending auto-close would stop the new show.
		CancelInvoke("Hide");

		if (_showed)
		{
			StartCoroutine(Hide(weaponId, lastCount, endCount));
		}
		else
		{
			_showed = true;
			
			Icon.sprite = HungarInventoryPanel.WeaponIcons[weaponId];
			Counter.text = lastCount.ToString();

			_lastCount = lastCount;
			_endCount = endCount;

			StartCoroutine(ShowCoroutine());
		}
	}

	public void Hide()
	{
		StopAllCoroutines();
		StartCoroutine(HideCoroutine());
	}

	public IEnumerator Hide(int weaponId, int lastCount, int endCount)
	{
		yield return HideCoroutine();
		Show(weaponId, lastCount, endCount);
	}

	private IEnumerator ShowCoroutine()
	{
		// Each fixed step moves the full distance times fixedDeltaTime, so the slide takes about
		// one second. With a distance of 280 and a fixed step of 0.02, each step moves 5.6. The
		// last step can pass the target.
		Vector2 speed = (_hidePos - _showPos)/1f * Time.fixedDeltaTime;
		WaitForFixedUpdate moveDelay = new WaitForFixedUpdate();
		while (_rect.anchoredPosition.x > _showPos.x)
		{
			_rect.anchoredPosition -= speed;
			yield return moveDelay;
		}

		yield return CounterCoroutine();
        // Hide is invoked by name one second after counting ends.
        Invoke("Hide", 1f);
	}

	private IEnumerator HideCoroutine()
	{
		Vector2 speed = (_hidePos - _showPos) / 1f * Time.fixedDeltaTime;
		WaitForFixedUpdate moveDelay = new WaitForFixedUpdate();
        while (_rect.anchoredPosition.x < _hidePos.x)
		{
			_rect.anchoredPosition += speed;
			yield return moveDelay;
		}

		_showed = false;
	}

	private IEnumerator CounterCoroutine()
	{
		// One step every 0.05 s: from 3 to 6 it shows 4, 5 and 6, and nothing changes when
		// endCount is not above lastCount.
		for (int i = _lastCount; i < _endCount; i++)
		{
			yield return _counterDelay;
			Counter.text = (i + 1).ToString();
		}
	}

	public void HideInstant()
	{
		// Jumps straight to the hidden position with no slide.
		StopAllCoroutines();
		_rect.anchoredPosition = _hidePos;
		_showed = false;
	}
}

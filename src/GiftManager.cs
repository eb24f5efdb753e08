/*
 * Shows the daily gift popup. Start finds the popup's image and text children by name. GetGift
 * asks GiftList for today's gift, fills the popup and marks the day track. GetGiftButton then
 * claims that same giftId.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftManager : MonoBehaviour {

	public Sprite[] giftSprites;
	public GameObject giftWindow;

	private Text giftTextNum;
	private Image giftImg;

	private int giftId;

	public Sprite greenStart;
	public Sprite greenEnd;
	public Sprite grayStart;
	public Sprite grayEnd;

	public Text[] days;
	public Image[] arrows;

	// Use this for initialization
	void Start () {
		giftImg = giftWindow.getChildGameObject("gift_popup_frame_inner_img").GetComponent<Image>();
		giftTextNum = giftWindow.getChildGameObject("gift_popup_frame_inner_text").GetComponent<Text>();
	}

	public void GetGift()
	{
		giftId = GiftList.GetGift();
		// A negative id means no gift is due, and the popup stays hidden.
		if (giftId >= 0)
		{

			giftWindow.SetActive(true);
			giftImg.sprite = giftSprites[giftId];
			giftTextNum.text = GiftList.GetAdd(giftId) + " ";
			Dordevel.SoundManager.Play("victory");


			// The arrow for each day is indexed by the day's index, so arrows needs at least as
			// many entries as days. The last arrow takes the End sprite.
			for (int i = 0; i < days.Length; i++)
			{
				days[i].text = Localizator.s("gifts_day") + " " + (i + 1);

				if (i == arrows.Length - 1)
				{
					arrows[i].sprite = grayEnd;
				}
				else
				{
					arrows[i].sprite = grayStart;
				}
			}



			// Days up to and including giftId turn green. Example: giftId 2 colours days 1 to 3.
			for (int i = 0; i < giftId +1; i++)
			{
				days[i].text = Localizator.s("gifts_day") + " " + (i + 1);
				days[i].color = Color.black;

				if (i == arrows.Length - 1)
				{
					arrows[i].sprite = greenEnd;
				}
				else
				{
					arrows[i].sprite = greenStart;
				}
			}
		}
	}

	public void CloseGiftWindow()
	{
		giftWindow.SetActive(false);
	}

	public void GetGiftButton()
	{
		// This uses the giftId from the last GetGift, so GetGift must have found a gift first.
		GiftList.items[giftId].SetGift();
		CloseGiftWindow();
		ShopWindow.instance.buyer.SetValues();
	}
}

/*
 * Builds the card collection list. For each set in CardsList it fills the three card slots of a
 * cell prefab and instantiates a copy, then shows the collection percentage and the duplicate
 * count. Five duplicates can be exchanged for a new card through the change button, which is
 * active only while cards remain unfound. The close and background buttons close the window
 * through CardsWindow.
 */
using UnityEngine;
using UnityEngine.UI;
using Dordevel;
using UnityEngine.Events;

public class WindowCardsController : IWindow
{
	private GameObject CardsObject;
	private GameObject CardsInner;

	private Text CardsText;
	private Text CardsImgText_1;
	private Text CardsImgText_2;
	private Text CardsImgText_3;
	private Text CardsAdv;
	private Text CardsCollection;
	private Text CardsDuplicate;


	private Image CardsImg_1;
	private Image CardsImg_2;
	private Image CardsImg_3;
	private GameObject CloseCards;

	private GameObject BgClose;

	private GameObject ChangeCards;

	private ScrollRect Scroll;

    public Sprite EmptyCard;
    public Color FullSetColor;


    public override void Init()
	{
		CardsObject = Resources.Load("UI/CardsCell") as GameObject;

		Scroll = SFun.getChildGameObject(gameObject, "cards_popup_scroll").GetComponent<ScrollRect>();
		CardsInner = SFun.getChildGameObject(gameObject, "cards_popup_scroll_inner");
		CardsCollection = SFun.getChildGameObject(gameObject, "cards_popup_inner_left_top_2").GetComponent<Text>();
		CardsDuplicate = SFun.getChildGameObject(gameObject, "cards_popup_inner_left_bottom_top_2").GetComponent<Text>();


		// These fields refer to children of the prefab asset, so each assignment in
		// InvalidateViews changes the template that the next Instantiate copies.
		CardsText = SFun.getChildGameObject(CardsObject, "cards_popup_money_cell_text_head").GetComponent<Text>();
		CardsAdv = SFun.getChildGameObject(CardsObject, "cards_popup_money_cell_text").GetComponent<Text>();
		CardsImg_1 = SFun.getChildGameObject(CardsObject, "cards_popup_money_cell_icon_1").GetComponent<Image>();
		CardsImg_2 = SFun.getChildGameObject(CardsObject, "cards_popup_money_cell_icon_2").GetComponent<Image>();
		CardsImg_3 = SFun.getChildGameObject(CardsObject, "cards_popup_money_cell_icon_3").GetComponent<Image>();
		CardsImgText_1 = SFun.getChildGameObject(CardsObject, "cards_popup_money_cell_icon_text_1").GetComponent<Text>();
		CardsImgText_2 = SFun.getChildGameObject(CardsObject, "cards_popup_money_cell_icon_text_2").GetComponent<Text>();
		CardsImgText_3 = SFun.getChildGameObject(CardsObject, "cards_popup_money_cell_icon_text_3").GetComponent<Text>();

		ChangeCards = SFun.getChildGameObject(gameObject, "cards_popup_inner_left_bottom_bottom");
		ChangeCards.GetComponent<Button>().onClick.AddListener(() => ChangeCard());

		CloseCards = SFun.getChildGameObject(gameObject, "popup_close");
		CloseCards.GetComponent<Button>().onClick.AddListener(() => CardsWindow.Close());

		BgClose = SFun.getChildGameObject(gameObject, "bg");
		BgClose.GetComponent<Button>().onClick.AddListener(() => CardsWindow.Close());

		InvalidateViews();
	}

	public void ChangeCard()
	{
		// Passes -5 to the duplicate count, matching the five duplicates the change button
		// requires, before a new card is created and shown.
		CardsList.SetDuplicateCard(-5);
		CardsWindow.CreateCard(true, false);
		NewCardWindow.Show(CardsWindow.GetCardNum());
		InvalidateViews();
	}

	public override void Show()
	{
		gameObject.SetActive(true);
		InvalidateViews();

		// The new-card flag is cleared once the list has been opened.
		CardsList.NewCard = false;
	}

	public void InvalidateViews()
	{	
		SFun.DestroyChildren(CardsInner.transform);
		// A normalized position of 1 is the top of the list.
		Scroll.verticalNormalizedPosition = 1;
		for (int i=0; i < CardsList.GetCount(); i ++) {
			CardsImgText_1.text = CardsList.GetCardOneName(i);
			CardsImgText_2.text = CardsList.GetCardTwoName(i);
			CardsImgText_3.text = CardsList.GetCardThreeName(i);

			CardsText.text = CardsList.GetCardName(i);
			CardsAdv.text = CardsList.GetCardAdv(i);

			int full = 0;

			// The template is shared between sets, so every slot is set on each pass, owned or
			// empty; otherwise the previous set's picture would carry over. Set and card numbers
			// passed to GetCard start at 1.
			for (int j = 0; j < CardsList.GetCountCard (); j++) {
				if (CardsList.GetCard (i + 1, j + 1) > 0) {
					switch (j) 
					{
						case 0: CardsImg_1.sprite = CardsList.GetCardOneSprite (i); CardsImgText_1.gameObject.SetActive(true); full++; break;
						case 1: CardsImg_2.sprite = CardsList.GetCardTwoSprite (i); CardsImgText_2.gameObject.SetActive(true); full++; break;
						case 2: CardsImg_3.sprite = CardsList.GetCardThreeSprite (i); CardsImgText_3.gameObject.SetActive(true); full++; break;
					}
						
				}
				else {
					switch (j) 
					{
						case 0: CardsImg_1.sprite = EmptyCard; CardsImgText_1.gameObject.SetActive(false); break;
						case 1: CardsImg_2.sprite = EmptyCard; CardsImgText_2.gameObject.SetActive(false); break;
						case 2: CardsImg_3.sprite = EmptyCard; CardsImgText_3.gameObject.SetActive(false); break;
					}
				}
			}

            // Only a set with all three cards owned gets FullSetColor.
            if (full == 3) { CardsAdv.color = FullSetColor; } else CardsAdv.color = Color.white;
			
			GameObject cell = Instantiate(CardsObject, CardsObject.transform.position, CardsObject.transform.rotation);
			cell.transform.SetParent(CardsInner.transform);
			cell.transform.localScale = Vector3.one;
			cell.name = "Cards_cell" + i;

		}

		// Integer division rounds the percentage down: 7 found out of 10 sets of 3 gives 700 / 30
		// = 23%.
		CardsCollection.text = ((CardsList.GetFoundCards () * 100)/(CardsList.GetCount () * CardsList.GetCountCard ())).ToString () + "%";
		
		int duplicates = CardsList.GetDuplicateCard ();
		CardsDuplicate.text = Localizator.s ("duplicated_cards") + " " + duplicates + "/" + 5;

		// The change button shows only when some cards are still unfound and at least 5 duplicates
		// are held.
		if (CardsList.IsAllCardOpened()) {
			ChangeCards.SetActive (false);
		}
		else 
		if (duplicates < 5) {
			ChangeCards.SetActive (false);
		}
		else {
			ChangeCards.SetActive (true);
		}
	}

	public override void Hide()
	{
		// Mission warnings are refreshed only when the main window exists.
		if (WindowMainController.instance != null)
		{
			WindowMainController.instance.RefreshMissionWarnings();
		}
		gameObject.SetActive(false);
	}


	public override void OnClose()
	{
		
	}
}

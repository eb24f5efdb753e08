/*
 * Runs the weapon shop tab. Init resolves the text and image children of one cell prefab.
 * InvalidateViews fills that prefab from WeaponList for each weapon and instantiates a copy under
 * WeaponInner, so each cell is a snapshot of the template at that moment. Show styles the shared
 * main-window header and next button, rebuilds the list and, while the tutorial is unfinished,
 * runs step 3 on the cell named weapon_num3. BuyWeapon handles a cell click: it advances the
 * tutorial, tries the purchase through the shop buyer, animates the ammo counter and rebuilds the
 * list. Init must run before Show or any purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using Dordevel;

public class StageWeaponController : IWindow {
	public static StageWeaponController instance = null;


	private GameObject WeaponObject;
	public GameObject WeaponInner;

	private Text WeaponName;
	private Text WeaponDescr;
	private Text WeaponPrice;
	private Text WeaponBuyed;
	private Text WeaponCount;

	private Image WeaponImg;
	private Image WeaponBuyImg;

	//BUY
	private GameObject WeaponBuy;
	public ScrollRect Scroll;

	public WeaponShopBuyedCounter WeaponShopBuyedCounter;

	public override void Init() {
		instance = this;

		WeaponObject = Resources.Load("UI/WeaponCell") as GameObject;

		WeaponInner = SFun.getChildGameObject(this.gameObject, "weapon_inner");

		// These references point into the loaded prefab asset, not into a scene instance, so
		// writing to them changes the template that later Instantiate calls copy.
		WeaponName = SFun.getChildGameObject(WeaponObject, "weapon_cell_name").GetComponent<Text>();
		WeaponDescr = SFun.getChildGameObject(WeaponObject, "weapon_cell_descr").GetComponent<Text>();
		WeaponPrice = SFun.getChildGameObject(WeaponObject, "weapon_cell_buy_price").GetComponent<Text>();
		WeaponCount = SFun.getChildGameObject(WeaponObject, "weapon_cell_count").GetComponent<Text>();

		WeaponImg = SFun.getChildGameObject(WeaponObject, "weapon_cell_img").GetComponent<Image>();
		WeaponBuyImg = SFun.getChildGameObject(WeaponObject, "weapon_cell_buy_icon").GetComponent<Image>();

		WeaponBuy= SFun.getChildGameObject(WeaponObject, "weapon_cell_buy");
		WeaponBuyed = SFun.getChildGameObject(WeaponObject, "weapon_cell_buyed").GetComponent<Text>();

		Scroll = SFun.getChildGameObject(this.gameObject, "weapon_scroll").GetComponent<ScrollRect>();

		// The counter's slide positions are set here, and Show calls HideInstant, which uses them,
		// so this has to run first.
		this.WeaponShopBuyedCounter.Init();
	}


	public override void Show() {
		// Snaps the purchase counter off-screen so an animation left from a previous visit is not
		// seen.
		this.WeaponShopBuyedCounter.HideInstant();

		this.gameObject.SetActive(true);

		WindowMainController.instance.GeneralTextMission.SetActive(false);
		WindowMainController.instance.GeneralText.SetActive(true);

		WindowMainController.instance.TopWeapon.color = WindowMainController.instance.TopColorActive;
		WindowMainController.instance.TopWeapon.fontSize = WindowMainController.instance.TopSizeActive;
		WindowMainController.instance.TopWeapon.font = WindowMainController.instance.TopFontActive;
		WindowMainController.instance.ButtonNextText.GetComponent<Text>().text = SFun.FirstLetterToUpper(Localizator.s("button_next"));
		WindowMainController.instance.ButtonNextText.GetComponent<Text>().color = WindowMainController.instance.ButtonOrigColor;
		WindowMainController.instance.ButtonNext.GetComponent<Image>().sprite = WindowMainController.instance.ButtonOrigImg;
		WindowMainController.instance.ButtonNextIcon.SetActive(false);
		WindowMainController.instance.ButtonNextPrice.SetActive(false);
		WindowMainController.instance.ButtonNext.SetActive(true);
		WindowMainController.instance.ButtonNextArrow.SetActive(true);

		WeaponList.SetDefaults();
		this.InvalidateViews();

		// With the tutorial finished the shop opens as a plain list; otherwise it opens on
		// tutorial step 3.
		if (GameController.instance.tutor.currentTutor >= GameController.instance.tutor.maxTutor) {
			return;
		}

		WindowMainController.instance.GeneralWindow.SetActive(false);

		GameController.instance.tutor.Close(false);
		// The list is scrolled to a fixed point and frozen. The layout group is turned off so the
		// other cells keep their places when the tutor moves weapon_num3 out of WeaponInner.
		this.Scroll.verticalNormalizedPosition = 0.58f;
		this.Scroll.enabled = false;
		WeaponInner.GetComponent<VerticalLayoutGroup>().enabled = false;
        
		GameController.instance.tutor.Show(3, WindowMainController.instance.gameObject, "main_left_bottom", new Vector2(1f, 1f), new Vector2(-100, 0));
		GameController.instance.tutor.Show(3, WindowMainController.instance.gameObject, "main_left_inner", new Vector2(1f, 1f), new Vector2(-100, 0));
		GameController.instance.tutor.Show(3, WindowMainController.instance.gameObject, "weapon_num3", new Vector2(1.2f, 0.7f), new Vector2(916, -324));
		// The buy button is looked up under the tutor object, where the previous call has just
		// moved weapon_num3, so these two calls must stay in this order.
		GameController.instance.tutor.Show(3, GameController.instance.tutor.gameObject, "weapon_cell_buy", new Vector2(1.2f, 0.7f), new Vector2(916, -324));
		StartCoroutine(this.WaitFrame());
		Analytics.LogEvent("tutorial_1", null);
	}
	private System.Collections.IEnumerator WaitFrame() {
		yield return null;
	}
	public void DestroyViews() {
		SFun.DestroyChildren(WeaponInner.transform);
	}


	/// <summary>
	/// Clears all cells and rebuilds one per WeaponList entry; Show calls it, and so does every
	/// successful purchase.
	/// </summary>
	public void InvalidateViews() {
		DestroyViews();
		
		for (int i=0; i < WeaponList.GetCount(); i++) {
			WeaponName.text = WeaponList.GetName(i);
			WeaponDescr.text = WeaponList.GetDescr(i);
			WeaponCount.text = WeaponList.GetCountText(i);
			WeaponImg.sprite = WeaponList.GetSprite(i);
			WeaponBuyed.text = WeaponList.GetBuyedText(i);
			
			// Premium prices show a currency icon, and the text is shifted 25 to the right and
			// narrowed to fit beside it. Other prices get a "$ " prefix, no icon and the wider
			// text area.
			if (WeaponList.isPremuim(i)) {
				WeaponBuyImg.gameObject.SetActive(true);
				WeaponBuyImg.sprite = WeaponList.GetMoneySprite(i);
				WeaponPrice.text = WeaponList.GetPriceText(i);
				WeaponPrice.GetComponent<RectTransform>().anchoredPosition = new Vector2(25,0);
				WeaponPrice.GetComponent<RectTransform>().sizeDelta = new Vector2(-50,-40);
			} else {
				
				WeaponBuyImg.gameObject.SetActive(false);
				WeaponPrice.text = "$ " + WeaponList.GetPriceText(i);
				WeaponPrice.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
				WeaponPrice.GetComponent<RectTransform>().sizeDelta = new Vector2(-60,-40);
				
			}
							
			// A weapon whose current ammo already reaches its menu count shows the owned label
			// instead of the buy button. For example, ammo 5 with menu count 5 hides the button.
			if (PlayerInfo.GetWeaponAmmo(WeaponList.items[i].currentWeapon, false) >= WeaponList.GetMenuCount(i)) {
				WeaponBuy.SetActive(false);
				WeaponBuyed.enabled = true;
			} else {
				WeaponBuy.SetActive(true);
				WeaponBuyed.enabled = false;
			}

			GameObject cell = Instantiate(WeaponObject, WeaponObject.transform.position, WeaponObject.transform.rotation);
			
			cell.transform.SetParent(WeaponInner.transform);
			cell.transform.localScale = Vector3.one;
			// This index-based name is what the tutorial steps look up as weapon_num3.
			cell.name = "weapon_num" + i;

			// A fresh local on each pass gives each listener its own index; capturing i would make
			// every cell buy with the value i has after the loop ends.
			int j = i;
			// Cells without a buy button get no click handler.
			if (this.WeaponBuy.activeSelf) {
				cell.GetComponentInChildren<Button>().onClick.AddListener(() => BuyWeapon(j));
			}
		}
	}

	public void BuyWeapon(int wp) {
		// On tutorial step 3 the tutor is closed first, which returns weapon_num3 to WeaponInner
		// so the lookup below finds it there. Step 4 is then shown, and the RocketSimple price is
		// added to the player's money.
		if (GameController.instance.tutor.currentTutor == 3) {
			GameController.instance.tutor.Close(false);
			// Show sets currentTutor to 4, so later purchases skip this block.
			GameController.instance.tutor.Show(4, WindowMainController.instance.gameObject, "main_left_bottom", new Vector2(1f, 1f), new Vector2(-100, 0));
			GameController.instance.tutor.Show(4, WindowMainController.instance.gameObject, "main_left_inner", new Vector2(1f, 1f), new Vector2(-100, 0));
			GameController.instance.tutor.Show(4, WindowMainController.instance.gameObject, "button_back", new Vector2(0.7f, 0.7f), new Vector2(95, -97));
            WindowMainController.instance.GeneralWindow.SetActive(true);
			WindowMainController.instance.GeneralText.GetComponent<AutoText>().StartText(Localizator.s("tutor_ui_3"));
		 	PlayerInfo.Add(PlayerInfo.Param.Money,WeaponList.GetPrice(Constants.Weapons.RocketSimple));
			
			SFun.getChildGameObject(StageWeaponController.instance.WeaponInner, "weapon_num3").GetComponent<CanvasGroup>().alpha = 1f;

			Analytics.LogEvent("tutorial_2", null);
		}

		// Ammo is read before and after the purchase so the counter can count up between the two
		// values, for example from 2 to 5.
		int lastCount = PlayerInfo.GetWeaponAmmo(WeaponList.items[wp].currentWeapon, false);
		if (ShopWindow.instance.buyer.BuyWeapon(wp)) {
			this.WeaponShopBuyedCounter.Show(wp, lastCount, PlayerInfo.GetWeaponAmmo(WeaponList.items[wp].currentWeapon, false));
			WeaponList.Buy(wp);
			InvalidateViews();

			string[] sounds = {"gunclick1", "gunclick2"};
			// Range with int bounds excludes the maximum, so r is 0 or 1.
			int r = UnityEngine.Random.Range(0, sounds.Length);
			SoundManager.Play(sounds[r], false, true);

			Analytics.LogEvent("buy_weapon", new System.Collections.Generic.Dictionary<string, object> { { "Weapon", WeaponList.GeCurrentWeapon(wp).ToString() } });
		} else {
			SoundManager.Play("click", false, true);
		}

		// The inventory panel is refreshed whether or not the purchase succeeded.
		HungarInventoryPanel.Refresh();
	}

		/// <summary>
		/// Restores the inactive styling of the weapon tab header that Show changed.
		/// </summary>
		public override void Hide() {
		WindowMainController.instance.TopWeapon.color = WindowMainController.instance.TopColorNotActive;
		WindowMainController.instance.TopWeapon.fontSize = WindowMainController.instance.TopSizeNotActive;
		WindowMainController.instance.TopWeapon.font = WindowMainController.instance.TopFontNotActive;
		this.gameObject.SetActive(false);
	}

	public override void OnClose() {

	}
}

/*
 * Shows one shared modal popup configured by a fluent PopupBuilder. PopupBuilder.Create and its
 * Set methods collect a title, text, up to two buttons and the close rules. Show hands the builder
 * to Popup.Show, which keeps it in a static field, fills the UI and switches between a one-button
 * and a two-button layout. GeneratePopup finds or loads the single Popup instance and remembers
 * button1's original x offset once. ButtonClick, wired to the UI, reads the stored builder to
 * decide whether to hide the popup and which callback to run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Dordevel
{
    public class Popup : MonoBehaviour
    {
        /// <summary>
        /// The sentinel float.MaxValue means not captured yet. GeneratePopup fills it with
        /// button1's x offset from the layout before Show first moves the button.
        /// </summary>
        private static float origOffset = float.MaxValue;
        public ButtonWithIcon button1;
        public ButtonWithIcon button2;
        public GameObject panel;
        public GameObject closeButton;
        public Text title;
        public Text text;

        /// <summary>
        /// Single instance shared by every static call; reused once found or loaded.
        /// </summary>
        private static Popup instance;
        /// <summary>
        /// Builder of the popup shown last; ButtonClick reads its callbacks and close rules.
        /// </summary>
        private static PopupBuilder popupBuilder;


        private void Awake()
        {
            // Hides the popup at startup so it appears only through Show.
            GeneratePopup();

            Hide();
        }

        public static void Show(PopupBuilder popupBuilder)
        {
            Popup.popupBuilder = popupBuilder;

            GeneratePopup();

            // A null title or text hides that element instead of showing it empty.
            if (popupBuilder.title == null)
            {
                instance.title.gameObject.SetActive(false);
            }
            else
            {
                instance.title.gameObject.SetActive(true);
                instance.title.text = popupBuilder.title;
            }

            if (popupBuilder.text == null)
            {
                instance.text.gameObject.SetActive(false);
            }
            else
            {
                instance.text.gameObject.SetActive(true);
                instance.text.text = popupBuilder.text;
            }

            if (popupBuilder.button1 == null)
            {
                instance.button1.gameObject.SetActive(false);
            }
            else
            {
                instance.button1.gameObject.SetActive(true);
                // Only the first button receives the ad-icon flag; the second always gets false.
                instance.button1.SetText(popupBuilder.button1.label, popupBuilder.button1.valueColor,
                    popupBuilder.button1.icon,
                    popupBuilder.button1.value, popupBuilder.showAdIcon);
            }

            // Single-button layout: the close button always shows, and button1 gets a centered
            // pivot and an x of half the panel's width, so a 600-wide panel puts it at 300.
            if (popupBuilder.button2 == null)
            {
                instance.button2.gameObject.SetActive(false);
                instance.closeButton.gameObject.SetActive(true);
                instance.button1.GetComponent<RectTransform>().pivot = new Vector2(0.5f,
                    instance.button1.GetComponent<RectTransform>().pivot.y);
                instance.button1.GetComponent<RectTransform>().anchoredPosition = new Vector2(
                    instance.panel.GetComponent<RectTransform>().rect.width / 2,
                    instance.button1.GetComponent<RectTransform>().anchoredPosition.y);
            }
            else
            {
                instance.button2.gameObject.SetActive(true);
                // The close button shows only when closeButtonEnabled is true.
                instance.closeButton.gameObject.SetActive(popupBuilder.closeButtonEnabled);
                instance.button2.SetText(popupBuilder.button2.label, popupBuilder.button2.valueColor,
                    popupBuilder.button2.icon,
                    popupBuilder.button2.value, false);

                // Two-button layout restores the left pivot and the x offset saved in origOffset,
                // undoing the centering applied by an earlier single-button Show.
                instance.button1.GetComponent<RectTransform>().pivot = new Vector2(0,
                    instance.button1.GetComponent<RectTransform>().pivot.y);
                instance.button1.GetComponent<RectTransform>().anchoredPosition = new Vector2(origOffset,
                    instance.button1.GetComponent<RectTransform>().anchoredPosition.y);
            }

            instance.gameObject.SetActive(true);
        }

        public static bool IsVisible()
        {
            if (instance != null && instance.gameObject.activeSelf)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks for a Popup in the scene first, and instantiates the UI/Popup prefab from
        /// Resources only if none is found.
        /// </summary>
        public static void GeneratePopup()
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Popup>();
                if (instance == null)
                    instance = Instantiate(Resources.Load("UI/Popup") as GameObject).GetComponent<Popup>();
            }

            // Captured only on the first call, so later calls keep the original offset even after
            // a single-button Show has moved button1.
            if (origOffset == float.MaxValue)
            {
                origOffset = instance.button1.GetComponent<RectTransform>().anchoredPosition.x;
            }
        }

        /// <summary>
        /// Ids 1 and 2 are the action buttons, 3 is the background, and any other value is the
        /// close button.
        /// </summary>
        public void ButtonClick(int id)
        {
            SoundManager.Play("click", false, true);
            switch (id)
            {
                case 1:
                    // A button without a callback does nothing and leaves the popup open. The popup is
                    // hidden before the callback, so a popup that the callback shows stays up.
                    if (popupBuilder.button1 != null && popupBuilder.button1.callback != null)
                    {
                        Hide();
                        popupBuilder.button1.callback.Invoke();
                    }
                    break;
                case 2:
                    if (popupBuilder.button2 != null && popupBuilder.button2.callback != null)
                    {
                        Hide();
                        popupBuilder.button2.callback.Invoke();
                    }
                    break;
                case 3:
                    // A background click closes the popup only when the close button would be
                    // usable (a single-button popup or closeButtonEnabled) and canBackgroundClose
                    // is true. It then hides the popup and runs the optional close callback.
                    if (popupBuilder.button2 == null || popupBuilder.closeButtonEnabled)
                    {
                        if (popupBuilder.canBackgroundClose)
                        {
                            Hide();
                            if (popupBuilder.buttonClose != null && popupBuilder.buttonClose.callback != null)
                            {
                                popupBuilder.buttonClose.callback.Invoke();
                            }
                        }
                    }
                    break;
                default:
                    // The close button hides the popup first, then runs the optional close callback.
                    if (popupBuilder.button2 == null || popupBuilder.closeButtonEnabled)
                    {
                        Hide();

                        if (popupBuilder.buttonClose != null && popupBuilder.buttonClose.callback != null)
                        {
                            popupBuilder.buttonClose.callback.Invoke();
                        }
                    }
                    break;
            }
        }

        public static void Hide()
        {
            if (instance != null)
            {
                instance.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fluent setup for Popup: each Set method stores a value and returns the same builder, and
    /// Show passes the builder on.
    /// </summary>
    public class PopupBuilder
    {
        /// <summary>
        /// Value color that each new button starts with until a Set...ValueColor call overrides it.
        /// </summary>
        private Color defaultValueColor = new Color(0.341f, 0.212f, 0.149f);

        /// <summary>
        /// Defaults: no text, title or buttons, the close button off and background close on.
        /// showAdIcon stays false and buttonClose stays null until they are set.
        /// </summary>
        private PopupBuilder()
        {
            text = null;
            title = null;
            button1 = null;
            button2 = null;
            closeButtonEnabled = false;
            canBackgroundClose = true;
        }

        public string text { get; private set; }
        public string title { get; private set; }
        public ButtonInfo button1 { get; private set; }
        public ButtonInfo button2 { get; private set; }
        public ButtonInfo buttonClose { get; private set; }
        public bool closeButtonEnabled { get; private set; }
        public bool canBackgroundClose { get; private set; }
        public bool showAdIcon { get; private set; }

        public static PopupBuilder Create()
        {
            return new PopupBuilder();
        }

        public PopupBuilder SetText(string text)
        {
            this.text = text;
            return this;
        }

        public PopupBuilder SetTitle(string title)
        {
            this.title = title;
            return this;
        }

        public PopupBuilder SetFirstButton(string label, Action callback = null, Sprite icon = null, string value = null)
        {
            button1 = new ButtonInfo();
            button1.label = label;
            button1.callback = callback;
            button1.icon = icon;
            button1.value = value;
            button1.valueColor = defaultValueColor;
            return this;
        }

        public PopupBuilder SetAdsIcon(bool isShow = false)
        {
            showAdIcon = isShow;
            return this;
        }

        /// <summary>
        /// Must follow SetFirstButton, because button1 is null before it and this line would throw
        /// NullReferenceException. Calling SetFirstButton afterwards resets the color to the
        /// default.
        /// </summary>
        public PopupBuilder SetFirstButtonValueColor(Color cl)
        {
            button1.valueColor = cl;
            return this;
        }

        public PopupBuilder SetSecondButton(string label, Action callback = null, Sprite icon = null,
            string value = null)
        {
            button2 = new ButtonInfo();
            button2.label = label;
            button2.callback = callback;
            button2.icon = icon;
            button2.value = value;
            button2.valueColor = defaultValueColor;
            return this;
        }

        /// <summary>
        /// Same ordering rule as SetFirstButtonValueColor, applied to the second button.
        /// </summary>
        public PopupBuilder SetSecondButtonValueColor(Color cl)
        {
            button2.valueColor = cl;
            return this;
        }

        /// <summary>
        /// Stores only the callback, which ButtonClick runs after hiding the popup from the close
        /// button or the background.
        /// </summary>
        public PopupBuilder SetCloseButton(bool isEnabled = true, Action callback = null)
        {
            closeButtonEnabled = isEnabled;
            buttonClose = new ButtonInfo();
            buttonClose.callback = callback;
            return this;
        }

        /// <summary>
        /// Matters only when the close rules in ButtonClick let a background click through.
        /// </summary>
        public PopupBuilder SetCanBackgroundClose(bool canClose = true)
        {
            canBackgroundClose = canClose;
            return this;
        }

        public void Show()
        {
            Popup.Show(this);
        }

        /// <summary>
        /// Per-button data that Popup.Show passes into ButtonWithIcon.SetText.
        /// </summary>
        public class ButtonInfo
        {
            public string label;
            public string value;
            public Sprite icon;
            public Action callback;
            public Color valueColor;
        }
    }
}

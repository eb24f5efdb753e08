using UnityEngine;
using UnityEngine.UI;

namespace Dordevel
{
    /// <summary>
    /// Popup button with a label and an optional value (a price) beside its icon and ad icon.
    /// </summary>
    public class ButtonWithIcon : MonoBehaviour
    {
        public Text label;
        public Text value;
        public Image icon;
        public GameObject adIcon;

        /// <summary>
        /// A null value hides the value text, a null icon hides the icon.
        /// </summary>
        public void SetText(string label, Color valueColor, Sprite icon, string value, bool showAdIcon)
        {
            this.label.text = label;
            this.value.gameObject.SetActive(value != null);
            this.value.text = value;
            this.value.color = valueColor;
            this.icon.gameObject.SetActive(icon != null);
            this.icon.sprite = icon;
            adIcon.SetActive(showAdIcon);
        }
    }
}

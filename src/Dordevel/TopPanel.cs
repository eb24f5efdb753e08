/*
 * Keeps one top-bar panel showing money, premium money and fuel. Show finds or loads the panel,
 * gives both money counters a compact formatter, sets them directly to the values from PlayerInfo,
 * and writes fuel as current over the HangarPrefs value. CountMoney and CountPremium then change
 * the counter numbers, which assumes Show or GenerateTopPanel has already set instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Dordevel
{
    public class TopPanel : MonoBehaviour
    {
        private static TopPanel instance = null;
        public Text money;
        public Text wings;
        public Text fuel;

        private void Awake()
        {
            GenerateTopPanel();

            Hide();
        }

        public static void Show()
        {
            GenerateTopPanel();

            instance.gameObject.SetActive(true);

            // Below 1000 the value prints as it is. Otherwise, integer division by 100 drops the
            // last two digits before dividing by 10: 12345 becomes 123, then 12.3, shown as
            // "12.3K", and 1999 shows as "1.9K". The decimal mark follows the current culture.
            instance.money.GetOrAddComponent<Counter>().SetFormatter((long val) =>
                {
                    if (val < 1000)
                        return Mathf.Round(val).ToString();
                    return (Mathf.Round(val/100)/10f).ToString("0.0") + "K";
                }
            );

            instance.wings.GetOrAddComponent<Counter>().SetFormatter((long val) =>
                {
                    if (val < 1000)
                        return Mathf.Round(val).ToString();
                    return (Mathf.Round(val/100)/10f).ToString("0.0") + "K";
                }
            );

            // Both values are cast to int before ForceSetNumber.
            instance.money.GetOrAddComponent<Counter>().ForceSetNumber((int) PlayerInfo.Get(PlayerInfo.Param.Money, false));
            instance.wings.GetOrAddComponent<Counter>().ForceSetNumber((int) PlayerInfo.Get(PlayerInfo.Param.PremiumMoney, false));

            // Shown as current fuel over the hangar fuel value, such as "35/100", with both
            // truncated to int.
            instance.fuel.text = (int)PlayerInfo.Get(PlayerInfo.Param.CurrentFuel, false) + "/" + (int)HangarPrefs.GetValue(PlayerInfo.Param.Fuel);
        }

        public static void Hide()
        {
            if (instance != null)
            {
                instance.gameObject.SetActive(false);
            }
        }

        public static void GenerateTopPanel()
        {
            if (instance == null)
            {
                // Reuses a TopPanel already in the scene before falling back to the UI/TopPanel
                // prefab.
                instance = UnityEngine.Object.FindObjectOfType<TopPanel>();
                if (instance == null)
                    instance = UnityEngine.Object.Instantiate(Resources.Load("UI/TopPanel") as GameObject)
                        .GetComponent<TopPanel>();
            }
        }

        /// <summary>
        /// With add true the amount is added to the counter's current number, so 500 followed by
        /// CountMoney(200) sets 700. With add false the number becomes 200.
        /// </summary>
        public static void CountMoney(int to, bool add = true)
        {
            instance.money.GetOrAddComponent<Counter>().number = to +
                                                          (add
                                                              ? instance.money.GetOrAddComponent<Counter>().number
                                                              : 0);
        }

        public static void CountPremium(int to, bool add = true)
        {
            instance.wings.GetOrAddComponent<Counter>().number = to +
                                                          (add
                                                              ? instance.wings.GetOrAddComponent<Counter>().number
                                                              : 0);
        }
    }
}

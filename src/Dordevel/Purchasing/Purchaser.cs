using UnityEngine;
using UnityEngine.Purchasing;

namespace Dordevel.Purchasing
{
    /// <summary>
    /// Buys shop packs for real money through the store; only a paid purchase credits the pack.
    /// </summary>
    public class Purchaser : MonoBehaviour
    {
        /// <summary>
        /// The store's product id of a pack is "pack" + its index in MoneyList.
        /// </summary>
        public void BuyPack(int id)
        {
            Store.Purchase("pack" + id, paid =>
            {
                if (paid)
                    ShopWindow.PackBuyed(MoneyList.GetAddParam(id));
                else
                    ShopWindow.PackFail();
            });
        }
    }
}

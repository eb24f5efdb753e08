using UnityEngine;
using Param = PlayerInfo.Param;

/// <summary>
/// Daily gifts, one per day in a row; the last one taken is kept as "giftday" (day number) and "giftstreak" (index).
/// </summary>
public static class GiftList
{
    public class Gift
    {
        int index;
        Param param;
        public int add;

        public Gift(int index, Param param, int add)
        {
            this.index = index;
            this.param = param;
            this.add = add;
        }

        /// <summary>
        /// Credits the gift and records today.
        /// </summary>
        public void SetGift()
        {
            PlayerInfo.Add(param, add);
            PlayerPrefs.SetInt("giftday", Today());
            PlayerPrefs.SetInt("giftstreak", index);
        }
    }

    public static Gift[] items = {
        new Gift(0, Param.Money, 100),
        new Gift(1, Param.Money, 200),
        new Gift(2, Param.Money, 300),
        new Gift(3, Param.Money, 500),
        new Gift(4, Param.PremiumMoney, 5)
    };

    static int Today()
    {
        return (int)(System.DateTime.Today.Ticks / System.TimeSpan.TicksPerDay);
    }

    /// <summary>
    /// Negative once today's gift is taken; the day after a gift gives the next one (after the last,
    /// the first again), a missed day starts over at 0.
    /// </summary>
    public static int GetGift()
    {
        int last = PlayerPrefs.GetInt("giftday");
        if (last == Today())
            return -1;
        return last == Today() - 1 ? (PlayerPrefs.GetInt("giftstreak") + 1) % items.Length : 0;
    }

    public static int GetAdd(int i)
    {
        return items[i].add;
    }
}

/*
 * Keeps the card collection in PlayerPrefs: four sets of three cards, twelve in all, plus a
 * running count of duplicates, and looks up each set's and card's localized text and sprite.
 * CardsWindow picks and stores cards through GetCount, GetCountCard, GetCard, SetCard and
 * SetDuplicateCard.
 */
using UnityEngine;

/// <summary>
/// Card sets of three. Sets and cards are counted from 1 in GetCard and SetCard, sets from 0 elsewhere;
/// a found card is kept as "card" + set + "_" + card, duplicates as "cardsduplicate".
/// </summary>
public static class CardsList
{
    /// <summary>
    /// Raised by AddCard when the drone picks up a card; nothing in this class clears it.
    /// </summary>
    public static bool NewCard;

    const int SETS = 4;
    const int CARDS = 3;

    public static int GetCount()
    {
        return SETS;
    }

    public static int GetCountCard()
    {
        return CARDS;
    }

    /// <summary>
    /// Above 0 once the card is found.
    /// </summary>
    public static int GetCard(int set, int card)
    {
        return PlayerPrefs.GetInt("card" + set + "_" + card);
    }

    /// <summary>
    /// Marks the card found.
    /// </summary>
    public static void SetCard(int set, int card)
    {
        PlayerPrefs.SetInt("card" + set + "_" + card, 1);
    }

    public static string GetCardName(int i)
    {
        // Takes a set counted from 0, so i = 0 reads the key "cards_set1".
        return Localizator.s("cards_set" + (i + 1));
    }

    public static string GetCardAdv(int i)
    {
        return Localizator.s("cards_set" + (i + 1) + "_adv");
    }

    static string CardName(int i, int card)
    {
        return Localizator.s("card" + (i + 1) + "_" + card);
    }

    static Sprite CardSprite(int i, int card)
    {
        // Sprites are loaded from a Cards folder under Resources; set 0, card 2 loads
        // "Cards/card1_2".
        return Resources.Load<Sprite>("Cards/card" + (i + 1) + "_" + card);
    }

    public static string GetCardOneName(int i)
    {
        return CardName(i, 1);
    }

    public static string GetCardTwoName(int i)
    {
        return CardName(i, 2);
    }

    public static string GetCardThreeName(int i)
    {
        return CardName(i, 3);
    }

    public static Sprite GetCardOneSprite(int i)
    {
        return CardSprite(i, 1);
    }

    public static Sprite GetCardTwoSprite(int i)
    {
        return CardSprite(i, 2);
    }

    public static Sprite GetCardThreeSprite(int i)
    {
        return CardSprite(i, 3);
    }

    public static int GetFoundCards()
    {
        int found = 0;
        // Counts from 1 to match the keys SetCard writes; with 4 sets of 3 cards the result runs
        // from 0 to 12.
        for (int set = 1; set <= SETS; set++)
        {
            for (int card = 1; card <= CARDS; card++)
            {
                if (GetCard(set, card) > 0)
                    found++;
            }
        }
        return found;
    }

    public static bool IsAllCardOpened()
    {
        // True only once all 12 cards are found; duplicates add nothing to the count.
        return GetFoundCards() == SETS * CARDS;
    }

    public static int GetDuplicateCard()
    {
        return PlayerPrefs.GetInt("cardsduplicate");
    }

    public static void SetDuplicateCard(int change)
    {
        // Adds change to the stored count, so a negative change takes duplicates away.
        PlayerPrefs.SetInt("cardsduplicate", GetDuplicateCard() + change);
    }
}

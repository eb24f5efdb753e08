using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the card collection window, found in the scene or loaded from "UI/CardsWindow",
/// and hands out new cards.
/// </summary>
public static class CardsWindow
{
	static WindowCardsController window = null;
	static KeyValuePair<int, int> lastCard = new KeyValuePair<int, int>(-1, -1);

	public static void Show()
	{
		if (window == null)
		{
			window = Object.FindObjectOfType<WindowCardsController>();
			if (window == null)
				window = Object.Instantiate(Resources.Load("UI/CardsWindow") as GameObject).GetComponent<WindowCardsController>();
			window.Init();
		}
		window.Show();
	}

	public static void Close()
	{
		window.Hide();
		Dordevel.SoundManager.Play("click");
	}

	/// <summary>
	/// Picks a random card, as (set, card) counted from 1, among those not found yet, or among all
	/// when duplicate is set; (-1, -1) when there is none. With save set it is stored at once.
	/// </summary>
	public static KeyValuePair<int, int> CreateCard(bool save, bool duplicate)
	{
		List<KeyValuePair<int, int>> cards = new List<KeyValuePair<int, int>>();
		for (int set = 1; set <= CardsList.GetCount(); set++)
		{
			for (int card = 1; card <= CardsList.GetCountCard(); card++)
			{
				if (duplicate || CardsList.GetCard(set, card) <= 0)
					cards.Add(new KeyValuePair<int, int>(set, card));
			}
		}
		if (cards.Count == 0)
			return new KeyValuePair<int, int>(-1, -1);

		lastCard = cards[Random.Range(0, cards.Count)];
		if (save)
			SaveCard(lastCard);
		return lastCard;
	}

	/// <summary>
	/// Stores a card; one already found counts as a duplicate.
	/// </summary>
	public static void SaveCard(KeyValuePair<int, int> card)
	{
		if (CardsList.GetCard(card.Key, card.Value) > 0)
			CardsList.SetDuplicateCard(1);
		else
			CardsList.SetCard(card.Key, card.Value);
	}

	/// <summary>
	/// The card created last, numbered from 0 across the sets: (set - 1) * cards per set + card - 1.
	/// </summary>
	public static int GetCardNum()
	{
		return (lastCard.Key - 1) * CardsList.GetCountCard() + lastCard.Value - 1;
	}
}

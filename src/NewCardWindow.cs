using Dordevel;

/// <summary>
/// Tells the player which card was won, in the shared popup.
/// </summary>
public static class NewCardWindow
{
	/// <summary>
	/// num is a card number as CardsWindow.GetCardNum gives it.
	/// </summary>
	public static void Show(int num)
	{
		int set = num / CardsList.GetCountCard();
		string[] names = { CardsList.GetCardOneName(set), CardsList.GetCardTwoName(set), CardsList.GetCardThreeName(set) };
		PopupBuilder.Create()
			.SetTitle(Localizator.s("new_card"))
			.SetText(CardsList.GetCardName(set) + ": " + names[num % CardsList.GetCountCard()])
			.Show();
	}
}

using Dordevel;

/// <summary>
/// Tells the player there is not enough fuel to start and offers the fuel shop, in the shared popup.
/// </summary>
public static class EndFuelWindow
{
	public static void Show()
	{
		PopupBuilder.Create()
			.SetTitle(Localizator.s("fuel_end"))
			.SetText(Localizator.s("fuel_end_text"))
			.SetFirstButton(Localizator.s("shop_fuel"), () => ShopWindow.ShowFuel())
			.Show();
	}
}

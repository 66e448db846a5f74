// Job 13: sunlight gifts, the review reward and the shop, through the player's scenes.
using UnityEngine;
using Xunit;

public class ShopTests
{
	readonly Play play = new Play();

	Play Shop()
	{
		play.player.Start();
		Engine.Frame();
		Application.LoadLevel("SunlightShop");
		play.Until("scene SunlightShop");
		play.player.Wait(0.5f);
		return play;
	}

	[Fact]
	public void PurchaseAsksThenFailsWithItsDialogAndNoSunlight()
	{
		Shop();
		Assert.Contains("\"0\"", play.Line("Sunlight"));
		play.Click("Item0");
		Assert.Contains("Buy 100 sunlight for $0.99?", play.Screen());
		play.Click("Yes");
		play.player.Wait(0.5f);
		Assert.Contains("The purchase failed.", play.Screen());
		Assert.Null(play.Line("Progress"));
		play.Click("OK");
		play.player.Wait(1f);
		Assert.DoesNotContain("failed", play.Screen());
		Assert.Contains("\"0\"", play.Line("Sunlight"));
		Assert.Equal(0, PreferencesManager.GetSunlight());
		play.NoErrors();
	}

	[Fact]
	public void PaidAnswerAddsTheItemsSunlightCountingUp()
	{
		Shop();
		PreferencesManager.SetSunlight(50);
		IABAndroid.answerPaidForTests = true;
		try {
			play.Click("Item2");
			play.Click("Yes");
		} finally {
			IABAndroid.answerPaidForTests = false;
		}
		Assert.Equal(675, PreferencesManager.GetSunlight());
		play.player.Wait(0.5f);
		int shown = int.Parse(play.Line("Sunlight").Split('"')[1]);
		Assert.InRange(shown, 51, 674);
		play.player.Wait(1f);
		Assert.Contains("\"675\"", play.Line("Sunlight"));
		Assert.DoesNotContain("failed", play.Screen());
		play.NoErrors();
	}

	[Fact]
	public void NoClosesThePurchaseDialogWithoutBuying()
	{
		Shop();
		play.Click("Item4");
		play.Click("No");
		play.player.Wait(0.5f);
		Assert.Null(play.Line("Text"));
		Assert.Null(play.Line("Progress"));
		Assert.Equal(0, PreferencesManager.GetSunlight());
		play.Click("Item1");
		Assert.Contains("Buy 225 sunlight", play.Screen());
		play.NoErrors();
	}
}

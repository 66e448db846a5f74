// The sunlight gifts, the review reward and the shop (the billing stand-in answers unpaid); and the rules they rest on.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets its own Play through this field initializer, because xUnit builds a new instance
/// of the class for every test.
/// </summary>
public class ShopTests
{
	readonly Play play = new Play();

	/// <summary>
	/// Keeps the "Text" line from its first double quote on, so assertions compare the dialog text
	/// with its quotes; it returns null when no "Text" line is shown.
	/// </summary>
	string Dialog() { string line = play.Line("Text"); return line == null ? null : line.Substring(line.IndexOf('"')); }

	void MainMenu()
	{
		play.StartAt("MainMenu");
		play.player.Wait(0.5f);
	}

	/// <summary>
	/// The first-visit gift dialog is dismissed before Shop is clicked, so every shop test starts
	/// with the 50 sunlight of that gift.
	/// </summary>
	void Shop()
	{
		MainMenu();
		play.Click("OK");	// the first visit's gift
		play.Then(() => play.Click("Shop"), "scene SunlightShop");
		play.player.Wait(0.5f);
	}

	/// <summary>
	/// Takes the text between the first pair of quotes on the "Sunlight" line as a number: a label
	/// showing "675" gives 675, and int.Parse throws if the label holds anything else.
	/// </summary>
	int Shown() { return int.Parse(play.Line("Sunlight").Split('"')[1]); }

	[Fact]
	public void FirstMainMenuVisitGives50WithItsDialogTheNextNothing()
	{
		MainMenu();
		Assert.Equal("\"A gift for you:\\n50 sunlight!\"", Dialog());
		// The gift is already stored while its dialog is still open, before OK is clicked.
		Assert.Equal(50, PreferencesManager.GetSunlight());
		play.Click("OK");
		play.player.Wait(0.5f);
		Assert.Null(Dialog());
		play.Then(() => play.Click("Shop"), "scene SunlightShop");
		play.player.Wait(0.5f);
		Assert.Equal(50, Shown());
		play.Then(() => play.Click("Back"), "scene MainMenu");
		play.player.Wait(0.5f);
		// Coming back from the shop is a second main menu visit, and it shows no gift dialog.
		Assert.Null(Dialog());
		Assert.Equal(50, PreferencesManager.GetSunlight());
		play.NoErrors();
	}

	[Fact]
	public void PurchaseAsksThenFailsWithItsDialogAndNoSunlight()
	{
		Shop();
		play.Click("Item0");
		Assert.Equal("\"Buy 100 sunlight for $0.99?\"", Dialog());
		play.Click("Yes");
		play.player.Wait(0.5f);
		Assert.Equal("\"The purchase failed.\"", Dialog());
		// After a failed purchase, neither a "Progress" line nor any added sunlight remains.
		Assert.Null(play.Line("Progress"));
		play.Click("OK");
		play.player.Wait(1.5f);
		Assert.Null(Dialog());
		Assert.Equal(50, Shown());
		Assert.Equal(50, PreferencesManager.GetSunlight());
		play.NoErrors();
	}

	[Fact]
	public void APaidAnswerAddsTheItemsSunlightAndTheLabelCountsUpToIt()
	{
		Shop();
		// The flag is static, so finally resets it even if a click throws, and later tests still
		// get the unpaid answer.
		IABAndroid.answerPaidForTests = true;
		try {
			play.Click("Item2");
			play.Click("Yes");
		} finally {
			IABAndroid.answerPaidForTests = false;
		}
		// The stored total jumps at once: 50 from the gift plus Item2's 625 gives 675.
		Assert.Equal(675, PreferencesManager.GetSunlight());
		play.player.Wait(0.5f);
		// The label, unlike the stored value, counts up over time: half a second in it lies
		// strictly between the old 50 and the new 675.
		Assert.InRange(Shown(), 51, 674);
		play.player.Wait(1f);
		Assert.Equal(675, Shown());
		Assert.Null(Dialog());
		Assert.Null(play.Line("Progress"));
		play.NoErrors();
	}

	[Fact]
	public void NoClosesThePurchaseDialogWithoutBuying()
	{
		Shop();
		play.Click("Item4");
		play.Click("No");
		play.player.Wait(0.5f);
		Assert.Null(Dialog());
		Assert.Equal(50, PreferencesManager.GetSunlight());
		play.NoErrors();
	}

	[Fact]
	public void TheGiftOf100ComesOnceLevel3_1HasAScoreAndOnlyOnce()
	{
		// With sunlight state 1 and 10 sunlight stored, the main menu opens with no gift dialog.
		PreferencesManager.SetSunlightState(1);
		PreferencesManager.SetSunlight(10);
		MainMenu();
		Assert.Null(Dialog());
		// The score is stored after the menu is already showing, so the chapter 3 gift only comes
		// on returning from the shop.
		PreferencesManager.SetLevelScore(LevelData.GetLevelSigniture(3, 1), 1);
		for (int visit = 0; visit < 2; visit++) {
			play.Then(() => play.Click("Shop"), "scene SunlightShop");
			play.player.Wait(0.5f);
			play.Then(() => play.Click("Back"), "scene MainMenu");
			play.player.Wait(0.5f);
			Assert.Equal(visit == 0 ? "\"You reached chapter 3:\\n100 sunlight for you!\"" : null, Dialog());
			// The first return adds 100 to the 10, giving 110; the second return shows no dialog
			// and leaves 110.
			Assert.Equal(110, PreferencesManager.GetSunlight());
			if (visit == 0) play.Click("OK");
		}
		play.NoErrors();
	}

	[Fact]
	public void TheReviewDialogShowsOnceInChapter2AndNoClosesIt()
	{
		MainMenu();
		play.Click("OK");
		play.Chapter(2);
		Assert.Equal("\"Do you like the game?\\nRate it and get 50 sunlight.\"", Dialog());
		play.Click("No");
		play.player.Wait(0.5f);
		Assert.Null(Dialog());
		play.Chapter(2);
		Assert.Null(Dialog());
		Assert.Equal(50, PreferencesManager.GetSunlight());
		// Answering No writes no "open URL" line to the output log.
		Assert.DoesNotContain("open URL", play.output.ToString());
		play.NoErrors();
	}

	[Fact]
	public void ReviewYesGivesItsSunlightOpensTheStorePageAndNoChapterAsksAgain()
	{
		MainMenu();
		play.Click("OK");
		play.Chapter(1);
		// Chapter 1 shows no review dialog, while chapter 3 shows it here, as chapter 2 does in
		// the test above.
		Assert.Null(Dialog());
		play.Chapter(3);
		play.Then(() => play.Click("Yes"), "open URL market://details?id=com.example.tentacle");
		play.player.Wait(0.5f);
		Assert.Null(Dialog());
		// Yes adds 50 to the gift's 50, giving 100.
		Assert.Equal(100, PreferencesManager.GetSunlight());
		play.Chapter(4);
		Assert.Null(Dialog());
		play.NoErrors();
	}
}

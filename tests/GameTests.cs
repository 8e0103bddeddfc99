/*
 * Drives the game through Program the way a player would. Each test loads a scene, sends commands
 * by name, then checks the scene's script fields, the stored PlayerPrefs and the printed console
 * output. The constructor resets the static state that tests change. PlayerPrefs persist in a file
 * between tests, so every shop test writes all four keys through OpenShop before loading.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using MadLevelManager;
using Xunit;

// One class, so the tests run one at a time over the engine stand-in's static state.
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test.
	/// Advertisement.ready is not reset here.
	/// </summary>
	public GameTests()
	{
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.quit = false;
		Advertisement.result = ShowResult.Finished;
	}

	/// <summary>
	/// Swaps Console.Out so that Debug.Log, OpenURL and the interstitial messages are collected as
	/// a string instead of being shown.
	/// </summary>
	static string Printed(System.Action run)
	{
		StringWriter output = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(output);
		run();
		System.Console.SetOut(console);
		return output.ToString();
	}

	/// <summary>
	/// The keys are written before Load so that the shop's Start reads them. The tests use 0 for a
	/// locked vehicle and 1 for an unlocked one.
	/// </summary>
	static gameplay OpenShop(int score, int car1, int car2, int car3)
	{
		PlayerPrefs.SetInt("TotalScore", score);
		PlayerPrefs.SetInt("car1", car1);
		PlayerPrefs.SetInt("car2", car2);
		PlayerPrefs.SetInt("car3", car3);
		Program.Load("inappurchase");
		return (gameplay)UnityEngine.Object.FindObjectOfType(typeof(gameplay));
	}

	static void Press(string command, int times)
	{
		for (int i = 0; i < times; i++)
		{
			Program.Command(command);
		}
	}

	[Fact]
	public void MenuShowsAndHidesTheExitScreenQuitsAndOpensVehicleSelect()
	{
		Program.Load("Menu");
		mainmenu menu = (mainmenu)UnityEngine.Object.FindObjectOfType(typeof(mainmenu));
		Assert.False(menu.exitscreen.enabled);
		Program.Command("Escape");
		Assert.True(menu.exitscreen.enabled);
		Program.Command("noexit");
		Assert.False(menu.exitscreen.enabled);
		// Calling the button directly skips Frame, so the requested scene loads only when Frame
		// runs on the next line.
		menu.PlayLevel();
		Assert.Equal("Menu", Application.loadedLevelName);
		Program.Frame();
		Assert.Equal("inappurchase", Application.loadedLevelName);
		Program.Load("Menu");
		Program.Command("Exit");
		Assert.True(Application.quit);
	}

	[Fact]
	public void MenuOnAndroidShowsAdMobFirstThenAudienceNetwork()
	{
		Application.platform = RuntimePlatform.Android;
		Program.Load("Menu");
		// The same command sent twice is expected to reach AdMob the first time and Audience
		// Network the second.
		Assert.Contains("AdMob: interstitial shown", Printed(() => Program.Command("Exiitscreen")));
		Assert.Contains("Audience Network: interstitial shown", Printed(() => Program.Command("Exiitscreen")));
		Program.Load("Menu");
		Assert.Contains("Audience Network: interstitial shown", Printed(() => Program.Command("PlayLevel")));
		Program.Load("Menu");
		// Command's frame clears the input, so held is set again. The extra Frame then runs Update
		// with Escape held but not newly down.
		string held = Printed(() => { Program.Command("Escape"); Input.held = KeyCode.Escape; Program.Frame(); });
		Assert.Contains("AdMob: interstitial shown", held);
		Assert.DoesNotContain("Audience Network", held);
	}

	[Fact]
	public void RateusOpensTheGamesStorePage()
	{
		Program.Load("Menu");
		Assert.Contains("open market://details?id=" + Adpack.PACKAGE_NAME, Printed(() => Program.Command("Rateus")));
	}

	[Fact]
	public void VehicleSelectOpensOnTheFreeVehicleWithTheStoredScore()
	{
		gameplay shop = OpenShop(5000, 0, 0, 0);
		Assert.Equal("5000", shop.score.text);
		Assert.Equal("FREE", shop.carprice.text);
		Assert.False(shop.buy.gameObject.activeSelf);
		Assert.True(shop.bikes[0].activeSelf);
		Assert.False(shop.bikes[1].activeSelf);
	}

	[Fact]
	public void BrowsingShowsBuyWhileLockedAndPlayOnceUnlockedAndStopsAtTheEnds()
	{
		// With car1 = 1, vehicle 1 shows play. Vehicle 2 is still locked, so it shows its price
		// "25,00" and the buy button.
		gameplay shop = OpenShop(0, 1, 0, 0);
		Program.Command("nextteam");
		Assert.True(shop.play.gameObject.activeSelf);
		Assert.False(shop.buy.gameObject.activeSelf);
		Program.Command("nextteam");
		Assert.Equal("25,00", shop.carprice.text);
		Assert.True(shop.buy.gameObject.activeSelf);
		Assert.False(shop.play.gameObject.activeSelf);
		// Two presses from vehicle 2 go past the last index, 3, so count staying at 3 shows the
		// upper end holds. Four backteam presses from 3 likewise check the lower end at 0.
		Press("nextteam", 2);
		Assert.True(shop.bikes[3].activeSelf && shop.Canvases[3].enabled);
		Assert.Equal(3, gameplay.count);
		Press("backteam", 4);
		Assert.True(shop.bikes[0].activeSelf && shop.Canvases[0].enabled);
		Assert.False(shop.bikes[1].activeSelf);
		Assert.Equal(0, gameplay.count);
		Assert.True(shop.play.gameObject.activeSelf);
	}

	/// <summary>
	/// Each score is the cost plus 500, so 500 should always remain; for example vehicle 3: 7500 −
	/// 7000 = 500.
	/// </summary>
	[Theory]
	[InlineData(1, 2000)]
	[InlineData(2, 4000)]
	[InlineData(3, 7000)]
	public void BuyingTakesTheCostOffTheStoredScoreAndUnlocksTheVehicleForGood(int vehicle, int cost)
	{
		OpenShop(cost + 500, 0, 0, 0);
		Press("nextteam", vehicle);
		Program.Command("bikeselect");
		Program.Command("BUYCAR");
		Assert.Equal(500, PlayerPrefs.GetInt("TotalScore"));
		// Reopening the shop from the stored values shows that both the purchase and the new score
		// were saved.
		gameplay shop = OpenShop(PlayerPrefs.GetInt("TotalScore"), PlayerPrefs.GetInt("car1"), PlayerPrefs.GetInt("car2"), PlayerPrefs.GetInt("car3"));
		Assert.Equal("500", shop.score.text);
		Press("nextteam", vehicle);
		Assert.True(shop.play.gameObject.activeSelf);
		Assert.False(shop.buy.gameObject.activeSelf);
	}

	[Fact]
	public void BuyingConfirmationOpensOnlyWithEnoughScoreAndCanBeDeclined()
	{
		// A score of 2000 is short for vehicle 2 (4000). Stepping back to vehicle 1 (2000) opens
		// buycar, so an exactly equal score is enough.
		gameplay shop = OpenShop(2000, 0, 0, 0);
		Press("nextteam", 2);
		Program.Command("bikeselect");
		Assert.True(shop.notEnoughscr.enabled);
		Assert.False(shop.buycar.enabled);
		Program.Command("OK");
		Assert.False(shop.notEnoughscr.enabled);
		Assert.True(shop.maincanvas.enabled);
		Program.Command("backteam");
		Program.Command("bikeselect");
		Assert.True(shop.buycar.enabled);
		Program.Command("DNTBUYCAR");
		Assert.False(shop.buycar.enabled);
		Assert.True(shop.maincanvas.enabled);
		Assert.Equal(2000, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("car1"));
	}

	[Fact]
	public void AFinishedRewardedAdUnlocksTheVehicleWithoutTakingScore()
	{
		gameplay shop = OpenShop(100, 0, 0, 0);
		Program.Command("nextteam");
		Program.Command("bikeselect");
		Program.Command("watchVideo");
		Assert.Equal(1, PlayerPrefs.GetInt("car1"));
		Assert.Equal(100, PlayerPrefs.GetInt("TotalScore"));
		Assert.True(shop.play.gameObject.activeSelf);
		Assert.False(shop.notEnoughscr.enabled);
	}

	[Theory]
	[InlineData(ShowResult.Skipped)]
	[InlineData(ShowResult.Failed)]
	public void ASkippedOrFailedAdGrantsAndTakesNothing(ShowResult result)
	{
		// car2 starts at 1, so the second half checks that vehicle 2 still shows play after the
		// failed or skipped ad on vehicle 1.
		gameplay shop = OpenShop(100, 0, 1, 0);
		Advertisement.result = result;
		Program.Command("nextteam");
		Program.Command("bikeselect");
		Program.Command("watchVideo");
		Assert.Equal(0, PlayerPrefs.GetInt("car1"));
		Assert.True(shop.buy.gameObject.activeSelf);
		Assert.False(shop.play.gameObject.activeSelf);
		Program.Command("nextteam");
		Program.Command("buyflycar");
		Program.Command("watchVideo");
		Assert.Equal(1, PlayerPrefs.GetInt("car2"));
		Assert.True(shop.play.gameObject.activeSelf);
		Assert.False(shop.buy.gameObject.activeSelf);
	}

	[Fact]
	public void AnAdThatIsNotReadyShowsNotAvailableUntilOKfalsi()
	{
		gameplay shop = OpenShop(100, 0, 0, 0);
		// Cleared after the shop has loaded, so isReady is false for this watchVideo press. It
		// stays false until Initialize runs again.
		Advertisement.ready = false;
		Program.Command("nextteam");
		Program.Command("watchVideo");
		Assert.True(shop.notavail.enabled);
		Assert.False(shop.maincanvas.enabled);
		Program.Command("OKfalsi");
		Assert.False(shop.notavail.enabled);
		Assert.True(shop.maincanvas.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("car1"));
	}

	[Fact]
	public void VehicleSelectOpensTheLevelSelectOrGoesBackToTheMenu()
	{
		OpenShop(0, 0, 0, 0);
		Program.Command("playlevel");
		Assert.Equal("Madlevel", Application.loadedLevelName);
		OpenShop(0, 0, 0, 0);
		Program.Command("Escape");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	/// <summary>
	/// Loading "Madlevel" builds an empty scene. The level command then loads "Level" during its
	/// own frame.
	/// </summary>
	static lookAt PlayLevel(string level)
	{
		Program.Load("Madlevel");
		Program.Command(level);
		return (lookAt)UnityEngine.Object.FindObjectOfType(typeof(lookAt));
	}

	[Fact]
	public void TheArrowAimsAtTheChosenLevelsTargetOrHides()
	{
		lookAt look = PlayLevel("L1");
		// Positions are compared by their two-decimal ToString to avoid float mismatches. Because
		// targets are unit vectors around the origin, forward should equal the target position; L1
		// maps to enemy[0] and L3 to enemy[2].
		Assert.Equal(look.enemy[0].position.ToString(), look.transform.forward.ToString());
		look = PlayLevel("L3");
		Assert.Equal(look.enemy[2].position.ToString(), look.transform.forward.ToString());
		// Setting s to 0 and running one frame is expected to aim at enemy[6]. L4 is expected to
		// hide the arrow.
		look.s = 0;
		Program.Frame();
		Assert.Equal(look.enemy[6].position.ToString(), look.transform.forward.ToString());
		look = PlayLevel("L4");
		Assert.False(look.arow.activeSelf);
	}
}

/*
 * Checks the after-game summary, the online statistics and the plane shop against the dashboard,
 * each test under a new player name so that earlier money and scores cannot leak in. Varible asks
 * an OnlineHighScore for one stored value and waits a frame before reading it. One frame is enough
 * because WWW blocks until its answer arrives.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	float Varible(string holder, string name, string varible)
	{
		var online = Find<OnlineHighScore>(holder);
		online.get_varible(name, varible);
		Run("wait 0.1");
		return online.gotVarible();
	}

	[Fact]
	public void AfterARunTheScoreAndMoneyGoOnline()
	{
		string name = NewName();
		PlayerPrefs.SetString("Player_Name", name);
		PlayerPrefs.SetFloat("LastScore", 900000f);
		PlayerPrefs.SetFloat("TotalScore", 900000f);
		PlayerPrefs.SetFloat("LastTime", 20f);
		PlayerPrefs.SetInt("PointsCollected", 2);
		string shown = Run("load Scene_AfterGame", "wait 5", "show");
		Assert.Contains("HighScore_1: " + name + ": 900000", shown);
		Assert.Contains("Text_LastScore: Result: 900000", shown);
		Assert.Contains("Text_TotalScore: Total Score: 900000", shown);
		Assert.Contains("Text_LastMoney: Money For Ride: 6100", shown);
		Assert.Contains("Text_Money: $$$: 6100", shown);
		Assert.Equal(20f, Varible("Statistics", name, "Total_Time"));
		Assert.Equal(900000f, Varible("Statistics", name, "Total_Score"));
		// 45000 is 900000 divided by the 20 seconds stored as LastTime.
		Assert.Equal(45000f, Varible("Statistics", name, "Divider"));

		PlayerPrefs.SetFloat("LastScore", 150f);
		PlayerPrefs.SetInt("PointsCollected", 0);
		// A second run with 150 points and no collected points adds 1 to the 6100 already online.
		Assert.Contains("Text_Money: $$$: 6101", Run("load Scene_AfterGame", "wait 5", "show"));
		Assert.StartsWith("== Scene_MainGame", Run("click Button_PlayAgain", "wait 2.1", "show"));
		Assert.StartsWith("== Scene_MainMenu", Run("load Scene_AfterGame", "wait 0.1", "click Button_MainMenu", "wait 2.1", "show"));

		// ResetPrefs empties the saved prefs, so the result falls to 0 and the player name becomes
		// an empty string.
		Assert.Contains("Text_LastScore: Result: 0", Run("load Scene_AfterGame", "wait 0.1", "click Button_ResetPrefs", "wait 0.1", "show"));
		Assert.Equal("", PlayerPrefs.GetString("Player_Name"));
	}

	[Fact]
	public void MoneyWaitsWithoutErrorWhileTheDashboardIsDown()
	{
		PlayerPrefs.SetString("Player_Name", NewName());
		TextWriter console = Console.Error;
		var log = new StringWriter();
		Console.SetError(log);
		// RunOffline stops the dashboard first, so the money request fails: -1 is shown, and the
		// log holds Submit Error with no exception text.
		string shown = RunOffline("load Scene_Shop", "wait 1", "show");
		Console.SetError(console);
		Assert.Contains("Text_Money: $$$: -1", shown);
		Assert.Contains("Submit Error", log.ToString());
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void ShopSellsAndSelectsPlanes()
	{
		string name = NewName();
		PlayerPrefs.SetString("Player_Name", name);
		PlayerPrefs.SetInt("Plane_Bought_0", 1);
		string shown = Run("load Scene_Shop", "wait 1.5", "show");
		Assert.Contains("Text_Money: $$$: 0", shown);
		Assert.Contains("<Selected>", shown);
		Assert.Contains("[Button_SelectPlane]", shown);
		Assert.DoesNotContain("Button_Previous", shown);
		Assert.DoesNotContain("Price:", shown);

		shown = Run("click Button_Next", "wait 0.1", "show");
		Assert.Contains("Text_Price: Price: 1000$$$", shown);
		Assert.Contains("[Button_BuyPlane]", shown);
		Assert.Contains("[Button_Previous]", shown);
		Assert.DoesNotContain("<Selected>", shown);
		Assert.Contains("Text_Status: You don't have enough money...", Run("click Button_BuyPlane", "wait 1", "show"));
		Assert.Equal(0, PlayerPrefs.GetInt("Plane_Bought_1"));

		// Money is set on the server directly, so buying plane 1 at 1000 leaves 1500 - 1000 = 500.
		Find<OnlineHighScore>("Shop").set_varible(name, "Money", 1500f);
		shown = Run("wait 0.1", "click Button_BuyPlane", "wait 1", "show");
		Assert.Contains("Text_Status: !You have just bought new Plane!", shown);
		Assert.Equal(1, PlayerPrefs.GetInt("Plane_Bought_1"));
		Assert.Equal(500f, Varible("Shop", name, "Money"));
		Assert.Contains("[Button_SelectPlane]", Run("show"));
		Run("click Button_SelectPlane", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("ChoosedPlane"));
		Assert.Contains("<Selected>", Run("show"));

		shown = Run("click Button_Next", "wait 0.1", "show");
		Assert.Contains("Text_Price: Price: 10000$$$", shown);
		Assert.DoesNotContain("Button_Next", shown);
		Assert.Contains("Text_Status: You don't have enough money...", Run("click Button_BuyPlane", "wait 1", "show"));
		// Two Previous clicks lead back to plane 0, the first one, which shows no Previous button.
		Assert.DoesNotContain("Button_Previous", Run("click Button_Previous", "wait 0.1", "click Button_Previous", "wait 0.1", "show"));
	}
}

/*
 * Loads scene 0, checks the logo still shows after 2.5 seconds and login follows a second later,
 * with Plane_Bought_0 stored as 1.
 */
using UnityEngine;
using Xunit;

public class StartUpTests : GameTest
{
	[Fact]
	public void LogoFadesThenLogInOpensWithTheFreePlaneOwned()
	{
		string shown = Run("load 0", "show");
		// Carriage returns are stripped so the expected text matches whether lines end with \n or
		// \r\n.
		Assert.StartsWith("== Scene_Logo\n<Logo>\n", shown.Replace("\r", ""));
		Assert.Contains("<Logo>", Run("wait 2.5", "show"));
		Assert.StartsWith("== Scene_LogIn", Run("wait 1", "show"));
		Assert.Equal(1, PlayerPrefs.GetInt("Plane_Bought_0"));
	}
}

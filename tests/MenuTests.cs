/*
 * Checks the main menu, its volume slider, its music playlist and the how-to-play scene through
 * printed screens and named objects. Menu buttons fade to black before the next scene loads, so
 * the tests wait about two seconds after a click before the new scene shows.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuShowsThePlayerAndFadesIntoTheChosenScene()
	{
		Assert.Contains("UserName_Field: [Player]", Run("load Scene_MainMenu", "wait 0.1", "show"));
		string shown = Run("click Button_StartGame", "wait 1", "show");
		// One second after the click the menu is still showing, under the black and loading
		// screens.
		Assert.StartsWith("== Scene_MainMenu", shown);
		Assert.Contains("<BlackScreen>", shown);
		Assert.Contains("<LoadingScreen>", shown);
		Assert.StartsWith("== Scene_MainGame", Run("wait 1.1", "show"));

		PlayerPrefs.SetString("Player_Name", "ann");
		Assert.Contains("UserName_Field: [ann]", Run("load Scene_MainMenu", "wait 0.1", "show"));
		// The shop route fades without the loading screen.
		Assert.DoesNotContain("<LoadingScreen>", Run("click Button_Shop", "wait 1", "show"));
		Assert.StartsWith("== Scene_Shop", Run("wait 1.1", "show"));
		Assert.StartsWith("== Scene_HowToPlay", Run("load Scene_MainMenu", "wait 0.1", "click Button_HowToPlay", "wait 2.1", "show"));

		Run("load Scene_MainMenu", "wait 0.1");
		var output = new StringWriter();
		// A separate Shell reads this script from a StringReader, and after Button_Exit the test
		// expects the remaining wait and show to print nothing.
		new Shell(output).Run(new StringReader("click Button_Exit\nwait 0.1\nshow\n"));
		Assert.Equal("", output.ToString());
	}

	[Fact]
	public void VolumeIsSavedAndTheGameAppliesIt()
	{
		Run("load Scene_MainMenu", "wait 0.1");
		Assert.Equal(0.5f, Find<Scrollbar>("Volume").value);
		Run("slide Volume 0.25", "wait 0.1");
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("Settings_Volume"));
		Assert.Equal(0.1, AudioListener.volume, 3);
		// The listener is reset here, so the next check can pass only if the game scene applies
		// the saved volume itself.
		AudioListener.volume = 1f;
		Run("load Scene_MainGame", "wait 0.1");
		Assert.Equal(0.1, AudioListener.volume, 3);
	}

	[Fact]
	public void PlayListPlaysItsClipsInTurnAndStartsAgain()
	{
		Run("load Scene_MainMenu", "wait 0.1");
		var music = Find<AudioSource>("Music");
		Assert.Equal("Music_1", music.clip.name);
		Run("wait 3");
		Assert.Equal("Music_2", music.clip.name);
		Run("wait 4");
		Assert.Equal("Music_1", music.clip.name);
	}

	[Fact]
	public void HowToPlayStepsThroughItsItemsAndBack()
	{
		string controls = "Text_Name: Steer with A and D or the arrows, Escape pauses.";
		string shown = Run("load Scene_HowToPlay", "wait 0.1", "show");
		Assert.Contains(controls, shown);
		Assert.Contains("<Img_Controls>", shown);
		Assert.DoesNotContain("[Button_Previous]", shown);

		shown = Run("click Button_Next", "wait 0.1", "show");
		Assert.Contains("Text_Name: Obstacle\nText_Description: Hit one and the flight is over.", shown.Replace("\r", ""));
		Assert.DoesNotContain("<Img_Controls>", shown);
		Assert.NotNull(GameObject.Find("Obstacle(Clone)"));
		Assert.Contains("[Button_Previous]", shown);

		// Obstacle is item 2 and Point is item 5, the last one, which has no Next button.
		shown = Run("click Button_Next", "wait 0.1", "click Button_Next", "wait 0.1", "click Button_Next", "wait 0.1", "show");
		Assert.Contains("Text_Name: Point", shown);
		Assert.DoesNotContain("[Button_Next]", shown);
		Assert.Contains("Text_Name: Rotate boost", Run("click Button_Previous", "wait 0.1", "show"));

		shown = Run("click Button_Previous", "wait 0.1", "click Button_Previous", "wait 0.1", "click Button_Previous", "wait 0.1", "show");
		Assert.Contains(controls, shown);
		Assert.Contains("<Img_Controls>", shown);
		// Going back to the first item removes the obstacle model that item 2 spawned.
		Assert.Null(GameObject.Find("Obstacle(Clone)"));
	}
}

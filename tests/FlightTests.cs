/*
 * Plays the main game scene by holding keys, adding touches and waiting, then checks the player's
 * speed, score, steering, pickups, pause, night and crash. Player and Spawn look objects up by
 * name on each use, because a scene load destroys and rebuilds every object. Spawn places a boost
 * prefab on the player, so the runtime's box overlap sends OnTriggerEnter at the next physics
 * step.
 */
using EZCameraShake;
using UnityEngine;
using Xunit;

public class FlightTests : GameTest
{
	static _PlayerControll Player => Find<_PlayerControll>("Player");

	static GameObject Spawn(int boost)
	{
		GameObject prefab = Find<WorldGenerator>("WorldGenerator").objetsBoosts[boost];
		return Object.Instantiate(prefab, Player.transform.position, Quaternion.identity);
	}

	[Fact]
	public void ChosenPlaneFliesAndScores()
	{
		// Plane 2 is chosen before the load so that its prefab is the one parented under the
		// player.
		PlayerPrefs.SetInt("ChoosedPlane", 2);
		string shown = Run("load Scene_MainGame", "wait 0.02", "show");
		Assert.Contains("Text_Speed: Speed: 320Mph", shown);
		Assert.Contains("Text_Score: Score: 0", shown);
		Assert.Equal("Plane_2(Clone)", Player.Starship.gameObject.name);
		Assert.Equal(Player.transform, Player.Starship.parent);
		Run("wait 1");
		Assert.Equal(130f, Find<_PlayerScore>("Player").Score);
		Assert.Equal(10.05f, Player.flySpeed, 3);
		Assert.Equal(1f, PlayerPrefs.GetFloat("LastTime"));
		Assert.True(Player.transform.position.z > 9f);
	}

	[Fact]
	public void KeysAndTouchesSteerAndBank()
	{
		Run("load Scene_MainGame", "hold D 1");
		Assert.True(Player.transform.position.x > 5f);
		Assert.InRange(Player.Starship.eulerAngles.z, 330f, 350f);
		Run("hold A 2");
		Assert.True(Player.transform.position.x < 0f);
		Assert.InRange(Player.Starship.eulerAngles.z, 10f, 30f);
		float x = Player.transform.position.x;
		Run("hold LeftArrow 1");
		Assert.True(Player.transform.position.x < x - 5f);

		// On Android a touch decides the direction: a touch at x 1000 moves the player right even
		// while A is held, and one at x 100 moves it left with no key held.
		Application.platform = RuntimePlatform.Android;
		x = Player.transform.position.x;
		Runtime.touches.Add(new Vector2(1000, 300));
		Run("hold A 1");
		Assert.True(Player.transform.position.x > x + 5f);
		Runtime.touches[0] = new Vector2(100, 300);
		x = Player.transform.position.x;
		Run("wait 1");
		Assert.True(Player.transform.position.x < x - 5f);
	}

	[Fact]
	public void BoostsAndPointsAct()
	{
		Run("load Scene_MainGame", "wait 0.1");
		Spawn(0);
		Run("wait 0.1");
		Assert.Equal(12f, Player.flySpeed, 3);
		Run("wait 5");
		Assert.Equal(10.25f, Player.flySpeed, 3);

		Spawn(1);
		Run("wait 4");
		float turned = Player.transform.eulerAngles.y;
		// The turn boost may turn either way, so about 45 degrees left or right is accepted.
		Assert.True(turned > 40f && turned < 50f || turned > 310f && turned < 320f, "turned to " + turned);

		GameObject point = Spawn(2);
		Run("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("PointsCollected"));
		Assert.False(point.GetComponent<MeshRenderer>().enabled);
		Assert.False(point.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void FallingCratesScoreAndShakeTheCamera()
	{
		Run("load Scene_MainGame", "wait 0.1");
		GameObject crate = Find<WorldGenerator>("WorldGenerator").objectPrefabPoziom[1];
		Object.Instantiate(crate, new Vector3(0, 50, 30), Quaternion.identity);
		Run("wait 1.6");
		Assert.True(Find<_PlayerScore>("Player").Score > 131f);
		Assert.NotEqual(0f, CameraShaker.Instance.transform.localPosition.x);
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		string shown = Run("load Scene_MainGame", "wait 1.1", "press Escape", "wait 1", "show");
		Assert.Contains("<PauseScreen>", shown);
		// While paused, the runtime gives deltaTime 0 and skips FixedUpdate and physics, and the
		// test expects score and speed to stay the same for two seconds.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(CameraShaker.Instance.enabled);
		float score = Find<_PlayerScore>("Player").Score;
		Run("wait 2");
		Assert.Equal(score, Find<_PlayerScore>("Player").Score);
		Assert.Equal(10.05f, Player.flySpeed, 3);

		Assert.DoesNotContain("<PauseScreen>", Run("press Escape", "wait 1", "show"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(CameraShaker.Instance.enabled);
		Assert.True(Find<_PlayerScore>("Player").Score > score);
	}

	[Fact]
	public void NightFallsOncePastHalfAMillionPoints()
	{
		Run("load Scene_MainGame", "wait 0.1");
		Find<_PlayerScore>("Player").Score = 500001;
		Assert.Contains("Sky_Day at", Run("wait 5.5", "where Sky_Day"));
		Assert.Contains("<BlackScreen>", Run("show"));
		// Substring(0, 29) keeps "Sky_Day inactive" (16 characters), the newline (1) and
		// "Sky_Night at" (12), which drops the coordinates that follow.
		Assert.Equal("Sky_Day inactive\nSky_Night at", Run("wait 0.6", "where Sky_Day", "where Sky_Night").Replace("\r", "").Substring(0, 29));
		Assert.InRange(Find<WorldGenerator>("WorldGenerator").RenderTime, 4.9f, 5f);
		Assert.DoesNotContain("<BlackScreen>", Run("wait 1.5", "show"));
		Assert.Equal(0.13f, Find<WorldGenerator>("WorldGenerator").RenderTime, 3);
		Assert.Contains("Sky_Night at", Run("wait 6", "where Sky_Night"));
	}

	[Fact]
	public void CrashStoresTheScoreAndEndsTheRun()
	{
		PlayerPrefs.SetFloat("TotalScore", 100f);
		Run("load Scene_MainGame", "wait 1.1");
		// An obstacle placed on the player overlaps it at once, so the crash happens at the next
		// physics step.
		Object.Instantiate(Find<WorldGenerator>("WorldGenerator").objectPrefabPoziom[0], Player.transform.position, Quaternion.identity);
		Assert.Contains("Speed: 200Mph", Run("wait 0.1", "show"));
		Assert.False(Player.canFly);
		Assert.True(Find<ParticleSystem>("Particles").isPaused);
		Assert.StartsWith("== Scene_AfterGame", Run("wait 2.5", "show"));
		Assert.InRange(PlayerPrefs.GetFloat("LastScore"), 130f, 200f);
		// The stored total must grow by exactly this run's score.
		Assert.Equal(100f + PlayerPrefs.GetFloat("LastScore"), PlayerPrefs.GetFloat("TotalScore"));

		// A run left alone must end by itself within 60 seconds.
		Run("load Scene_MainGame", "wait 60");
		Assert.Equal("Scene_AfterGame", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}

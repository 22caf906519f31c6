// The game's scenes, composed in code from the real classes as the scene files (not written) would hold them,
// registered in build order. Sizes, ranges and distances are the host's own choice.
using System;
using System.Collections.Generic;
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Returns at once when any scene is already listed, so a second call adds no duplicates.
	/// Otherwise the order of the Add calls below is the order the scenes take in Runtime.scenes,
	/// each name paired with the method that builds it.
	/// </summary>
	public static void Register()
	{
		if (Runtime.scenes.Count > 0)
			return;
		Runtime.scenes.Add(("Scene_Logo", Logo));
		Runtime.scenes.Add(("Scene_LogIn", LogIn));
		Runtime.scenes.Add(("Scene_MainMenu", MainMenu));
		Runtime.scenes.Add(("Scene_MainGame", MainGame));
		Runtime.scenes.Add(("Scene_AfterGame", AfterGame));
		Runtime.scenes.Add(("Scene_Shop", Shop));
		Runtime.scenes.Add(("Scene_HowToPlay", HowToPlay));
		Runtime.scenes.Add(("Scene_FreeFly", FreeFly));
	}

	static void Logo()
	{
		Make("LogoController").AddComponent<_LogoController>().Logo = Image("Logo", true);
		EventSystem();
	}

	static void LogIn()
	{
		// Each panel's component is added and its fields are filled before its button is made,
		// because the listener is a delegate bound to that component instance, such as
		// logIn.LogIn.
		var logIn = Make("System_LogIn").AddComponent<System_LogIn>();
		logIn.Name_InputField = Field("LogIn_Name");
		logIn.Password_InputField = Field("LogIn_Password");
		logIn.Error_Text = Label("LogIn_Error");
		Button("Button_LogIn", logIn.LogIn);

		var signUp = Make("System_SignUp").AddComponent<System_SignUp>();
		signUp.Name_InputField = Field("SignUp_Name");
		signUp.Mail_InputField = Field("SignUp_Mail");
		signUp.ReMail_InputField = Field("SignUp_ReMail");
		signUp.Password_InputField = Field("SignUp_Password");
		signUp.RePassword_InputField = Field("SignUp_RePassword");
		signUp.Error_Text = Label("SignUp_Error");
		Button("Button_SignUp", signUp.SignUp);

		GameObject panel = Make("System_RemindPassword");
		panel.AddComponent<OnlineHighScore>();
		var remind = panel.AddComponent<System_RemindPassword>();
		Button("Button_RemindPassword", remind.RemindPassword);
		remind.Header1_Text = Label("Remind_Header1", "Type your login and mail");
		remind.Login_InputField = Field("Remind_Login");
		remind.Mail_InputField = Field("Remind_Mail");
		// The sent-mail and update buttons are kept on the remind component, unlike the log-in and
		// sign-up buttons, whose returned Button is dropped.
		remind.SentMail_Button = Button("Button_SentMail", remind.SentMail);
		remind.Header2_Text = Label("Remind_Header2", "Type the secret key and your new password");
		remind.Info_Text = Label("Remind_Info", "The secret key is in your mail.");
		remind.SecretKey_InputField = Field("Remind_SecretKey");
		remind.NewPassword_InputField = Field("Remind_NewPassword");
		remind.ReNewPassword_InputField = Field("Remind_ReNewPassword");
		remind.UpdatePassword_Button = Button("Button_UpdatePassword", remind.ChangePassword);
		remind.Error_Text = Label("Remind_Error");
		EventSystem();
	}

	static void MainMenu()
	{
		GameObject menu = Make("Menu");
		var go = menu.AddComponent<_Menu>();
		BlackScreen(menu);
		Make("UserName").AddComponent<_UserName>().InFiel = Field("UserName_Field");
		// The volume bar is a Scrollbar on its own Volume object. The shell's slide command finds
		// it by that name, even while it is inactive, and sets its value, as in slide Volume 0.5.
		Make("Settings").AddComponent<Settings_Controller>().Sound_Bar = Make("Volume").AddComponent<Scrollbar>();
		Music();
		// Each scene name passed to GoToScene must be one of those added in Register.
		Button("Button_StartGame", () => go.GoToScene("Scene_MainGame"));
		Button("Button_Shop", () => go.GoToScene("Scene_Shop"));
		Button("Button_HowToPlay", () => go.GoToScene("Scene_HowToPlay"));
		Button("Button_Exit", go.ExitGame);
		Particles();
		EventSystem();
	}

	static void MainGame()
	{
		GameObject player = Make("Player");
		// Tagged so that GameObject.FindGameObjectWithTag("Player") returns it while it is active.
		player.tag = "Player";
		player.AddComponent<AudioSource>();
		// This MeshCollider has no sharedMesh, so its Size falls back to 1 x 1 x 1. Because the
		// Rigidbody is kinematic, its velocity reads as zero whatever is assigned.
		player.AddComponent<MeshCollider>();
		player.AddComponent<Rigidbody>().isKinematic = true;
		var control = player.AddComponent<_PlayerControll>();
		control.Planes = Planes();
		// One mesh per plane, named after it and sized 1.5 x 0.5 x 1.5. A MeshCollider given one
		// of these as sharedMesh takes that size in place of the 1 x 1 x 1 default.
		control.PlaneMeshes = control.Planes.Select(p => new Mesh { name = p.name, size = new Vector3(1.5f, 0.5f, 1.5f) }).ToArray();
		control.Text_Speed = Label("Text_Speed");
		control.PauseScreen = Image("PauseScreen", false);
		control.DayObjects = new[] { Make("Sky_Day"), Make("Sun") };
		control.NightObjects = new[] { Make("Sky_Night"), Make("Moon") };
		var score = player.AddComponent<_PlayerScore>();
		score.ScoreText = Label("Text_Score");
		score.LivesText = Label("Text_Lives");
		BlackScreen(player);
		player.AddComponent<_Menu>();

		// A child of the player, so its world position follows the player's: Transform.position
		// adds the parent's position and rotation to this object's local offset.
		var generator = Make("WorldGenerator", player.transform).AddComponent<WorldGenerator>();
		generator.playerTransform = player.transform;
		generator.objectPrefabPoziom = new List<GameObject> { Obstacle(), Crate() };
		generator.objetsBoosts = new List<GameObject> { SpeedBoost(), RotateBoost(), Point() };
		// Three spawn points under the generator, at local x of -30, 0 and 30, height 5 and z 40.
		// With the player at (0, 0, 100) and unrotated, the middle one sits at (0, 5, 140).
		generator.positionSpawnPoziom = new[] { -30f, 0f, 30f }.Select(x => Make("SpawnPoint", generator.transform, new Vector3(x, 5, 40)).transform).ToList();
		generator.RangeX = 30;
		generator.RangeZ = 5;

		var holder = Make("CameraHolder").AddComponent<_CameraMove>();
		holder.playerTransform = player.transform;
		// The camera is a child of the holder, and CameraShaker offsets only its local position,
		// so a shake adds to wherever the holder is moved.
		Make("Camera", holder.transform).AddComponent<CameraShaker>();
		Make("FPS").AddComponent<FPS_Counter>();
		Music();
		Particles();
		Make("Smoke").AddComponent<_ParticleDestroy>();
		EventSystem();
	}

	static void AfterGame()
	{
		GameObject statistics = Make("Statistics");
		var controller = statistics.AddComponent<StatisticsController>();
		BlackScreen(statistics);
		// Enumerable.Range(1, 5) yields 1 to 5, so this makes five labels, HighScore_1 to
		// HighScore_5, in that order.
		statistics.AddComponent<OnlineHighScore>().Highscore_T = Enumerable.Range(1, 5).Select(i => Label("HighScore_" + i)).ToArray();
		statistics.AddComponent<System_MoneyManagement>();
		var go = statistics.AddComponent<_Menu>();
		controller.Text_lastScore = Label("Text_LastScore");
		controller.Text_totalScore = Label("Text_TotalScore");
		controller.Text_LastMoney = Label("Text_LastMoney");
		controller.Text_Money = Label("Text_Money");
		Button("Button_PlayAgain", () => go.GoToScene("Scene_MainGame"));
		Button("Button_MainMenu", () => go.GoToScene("Scene_MainMenu"));
		Button("Button_ResetPrefs", controller.ResetPrefs);
		EventSystem();
	}

	static void Shop()
	{
		GameObject shop = Make("Shop");
		var vechicles = shop.AddComponent<_VechicleController>();
		BlackScreen(shop);
		shop.AddComponent<OnlineHighScore>();
		shop.AddComponent<System_MoneyManagement>();
		var go = shop.AddComponent<_Menu>();
		vechicles.Planes = Planes();
		vechicles.Text_Money = Label("Text_Money");
		vechicles.Price_Group = Make("PriceGroup");
		vechicles.Text_Price = Label("Text_Price");
		// The price label becomes a child of PriceGroup. Deactivating the group therefore makes
		// the label inactive in hierarchy too and drops it from the shell's show listing.
		vechicles.Text_Price.transform.parent = vechicles.Price_Group.transform;
		vechicles.Text_Status = Label("Text_Status");
		vechicles.SelectedImg = Image("Selected", false);
		// These fields take the buttons' GameObjects, not the Button components, hence the
		// .gameObject after each call.
		vechicles.Previous_Button = Button("Button_Previous", vechicles.PreviousPlane).gameObject;
		vechicles.Next_Button = Button("Button_Next", vechicles.NextPlane).gameObject;
		vechicles.Buy_Button = Button("Button_BuyPlane", vechicles.Buy_Plane).gameObject;
		vechicles.Select_Button = Button("Button_SelectPlane", vechicles.SelectPlane).gameObject;
		Button("Button_MainMenu", () => go.GoToScene("Scene_MainMenu"));
		EventSystem();
	}

	static void HowToPlay()
	{
		GameObject howToPlay = Make("HowToPlay");
		var controller = howToPlay.AddComponent<_HowToPlayController>();
		BlackScreen(howToPlay);
		var go = howToPlay.AddComponent<_Menu>();
		// Objects, Names and Descriptions line up by position; for example, entry 1 of each is the
		// speed boost.
		controller.Objects = new[] { Obstacle(), SpeedBoost(), RotateBoost(), Point() };
		controller.Names = new[] { "Obstacle", "Speed boost", "Rotate boost", "Point" };
		controller.Descriptions = new[] { "Hit one and the flight is over.", "Flies faster for five seconds.", "Turns the flight 45 degrees left or right.", "Collect it for money after the flight." };
		controller.Text_Controll = "Steer with A and D or the arrows, Escape pauses.";
		controller.t_Name = Label("Text_Name");
		controller.t_Description = Label("Text_Description");
		controller.Img_Controll = Image("Img_Controls", true);
		controller.Previous_Button = Button("Button_Previous", controller.PreviousItem).gameObject;
		controller.Next_Button = Button("Button_Next", controller.NextItem).gameObject;
		Button("Button_MainMenu", () => go.GoToScene("Scene_MainMenu"));
		EventSystem();
	}

	static void FreeFly()
	{
		var fly = Make("Plane").AddComponent<_PlayerFullFly>();
		GameObject model = Make("PlaneModel", fly.transform);
		model.AddComponent<MeshRenderer>();
		fly.PlaneTransform = model.transform;
	}

	/// <summary>
	/// The order matters. The parent setter keeps world position, so setting localPosition first
	/// would leave the object at the given point in world space. With a parent at (0, 0, 100) and
	/// position (30, 5, 40), this order gives world (30, 5, 140); the reverse order gives (30, 5,
	/// 40).
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3 position = default)
	{
		var made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.localPosition = position;
		return made;
	}

	/// <summary>
	/// Text defaults to empty, which the shell's show still prints as the object's name followed by
	/// a colon.
	/// </summary>
	static Text Label(string name, string text = "")
	{
		var label = Make(name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static InputField Field(string name)
	{
		return Make(name).AddComponent<InputField>();
	}

	static Button Button(string name, UnityAction onClick)
	{
		var button = Make(name).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>
	/// The shell's show lists an image only when it is enabled and its alpha is above zero, so an
	/// image made disabled stays out of the listing until it is enabled.
	/// </summary>
	static RawImage Image(string name, bool enabled)
	{
		var image = Make(name).AddComponent<RawImage>();
		image.enabled = enabled;
		return image;
	}

	static void BlackScreen(GameObject holder)
	{
		var black = holder.AddComponent<_BlackScreen>();
		// All three screens start disabled and are made at top level, not as children of the
		// holder.
		black.img_BlackScreen = Image("BlackScreen", false);
		black.img_DataSync = Image("DataSync", false);
		black.img_LoadingScreen = Image("LoadingScreen", false);
	}

	static void EventSystem()
	{
		Make("EventSystem").AddComponent<EventSystem>();
	}

	static AudioClip Clip(string name, float length)
	{
		// The length is what AudioSource.isPlaying goes by: after Play of a 3-second clip it stays
		// true for 3 seconds of Runtime.realTime.
		return new AudioClip { name = name, length = length };
	}

	static void Music()
	{
		GameObject music = Make("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<_PlayList>().musics = new[] { Clip("Music_1", 3f), Clip("Music_2", 4f) };
	}

	static void Particles()
	{
		GameObject particles = Make("Particles");
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<ParticleCheck>();
	}

	static GameObject[] Planes()
	{
		// Three plane prefabs, Plane_0 to Plane_2, each with a MeshRenderer. MainGame and Shop
		// each call this and get their own array.
		var planes = Enumerable.Range(0, 3).Select(i => Runtime.Prefab("Plane_" + i)).ToArray();
		Array.ForEach(planes, p => p.AddComponent<MeshRenderer>());
		return planes;
	}

	// A pickup or obstacle: a box that plays its sound through its script and goes after a while.
	static GameObject Prefab<T>(string name, Vector3 size, Action<T, AudioClip> sound) where T : Component
	{
		GameObject prefab = Runtime.Prefab(name);
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<AudioSource>();
		prefab.AddComponent<Object_Delete>();
		// Obstacles get a 1 x 12 x 1 box, and the three pickups get 2 x 10 x 2.
		prefab.AddComponent<BoxCollider>().size = size;
		// The callback stores the clip on the new script. For Obstacle(), it sets
		// _DestroyScript.aud_Destroy to a 1-second clip named Obstacle.
		sound(prefab.AddComponent<T>(), Clip(name, 1f));
		return prefab;
	}

	static GameObject Obstacle() => Prefab<_DestroyScript>("Obstacle", new Vector3(1, 12, 1), (s, c) => s.aud_Destroy = c);
	static GameObject SpeedBoost() => Prefab<_BoostSpeed>("Boost_Speed", new Vector3(2, 10, 2), (s, c) => s.aud_BoostSpeed = c);
	static GameObject RotateBoost() => Prefab<_BoostRotate>("Boost_Rotate", new Vector3(2, 10, 2), (s, c) => s.aud_BoostRotate = c);
	static GameObject Point() => Prefab<_PointScript>("Point", new Vector3(2, 10, 2), (s, c) => s.aud_BoostPoint = c);

	static GameObject Crate()
	{
		GameObject crate = Runtime.Prefab("Crate");
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<DestroyObject>();
		crate.AddComponent<_RigibodyKinematic>().DestroyTime = 3f;
		crate.AddComponent<Object_Delete>();
		return crate;
	}
}

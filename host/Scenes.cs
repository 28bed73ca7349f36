// The game's scenes, built in code as the editor would have saved them (no scene files are here):
// each holds the objects that the scripts find by name or by public field, with the game's own
// scripts on them. Missing art is a blank placeholder with a name.
using System.Linq;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		/// <summary>
		/// Clearing first means a second call still leaves one entry per scene. Levels become
		/// Level1 to LevelN, where N is g_iTotalLevelInGame.
		/// </summary>
		public static void Register()
		{
			Engine.Scenes.Clear();
			Engine.Scenes.Add(("LoadingScene", Loading));
			Engine.Scenes.Add(("MenuScene", Menu));
			Engine.Scenes.Add(("LevelSelectionScene", LevelSelection));
			Engine.Scenes.Add(("CarSelection", CarSelection));
			for (int i = 1; i <= GlobalVariables.g_iTotalLevelInGame; i++)
			{
				// Each lambda captures its own copy. Capturing i, which is one variable for the
				// whole loop, would build every level with N + 1.
				int level = i;
				Engine.Scenes.Add(("Level" + i, () => Level(level)));
			}
			for (int i = 1; i <= GlobalVariables.g_iTotalCarsInGame; i++)
				Resources.Prefabs["Car" + i] = Car;
		}

		/// <summary>
		/// An empty asset that carries only a name, which Describe prints, as in "sprite
		/// PlayButton".
		/// </summary>
		static T Art<T>(string name) where T : Object, new() => new T { name = name };

		static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			var g = new GameObject(name);
			// The parent is set before localPosition, so x, y and z are relative to the parent, or
			// world coordinates when there is none.
			g.transform.parent = parent?.transform;
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		static GameObject Sprite(string name, GameObject parent, float x, float y)
		{
			var g = Make(name, parent, x, y);
			g.AddComponent<SpriteRenderer>().sprite = Art<Sprite>(name);
			return g;
		}

		static GameObject Button(string name, GameObject parent, float x, float y)
		{
			var g = Sprite(name, parent, x, y);
			// This 1 by 0.6 box is what Physics2D.OverlapPoint finds when a click is tested.
			// ButtonTouchAnimation is what CarSelectionManager looks up to play the press.
			g.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.6f);
			g.AddComponent<ButtonTouchAnimation>();
			return g;
		}

		static GameObject SoundButton(string name, GameObject parent, float x, float y)
		{
			var g = Button(name, parent, x, y);
			var sound = g.AddComponent<SoundButtonManager>();
			sound.isSoundButton = true;
			sound.soundTextures = new[] { Art<Sprite>("SoundOn"), Art<Sprite>("SoundOff") };
			return g;
		}

		static GameObject Text(string name, GameObject parent, float x, float y)
		{
			var g = Make(name, parent, x, y);
			g.AddComponent<TextMesh>();
			return g;
		}

		// A GUITexture at a viewport point (0 to 1), w by h pixels around it.
		static GameObject GuiTexture(string name, GameObject parent, float x, float y, float w, float h)
		{
			var g = Make(name, parent, x, y);
			var t = g.AddComponent<GUITexture>();
			t.texture = Art<Texture>(name);
			// The inset is centred on the point: 48 by 48 gives (-24, -24, 48, 48), so
			// GetScreenRect starts 24 pixels left of and below (x times Screen.width, y times
			// Screen.height).
			t.pixelInset = new Rect(-w / 2, -h / 2, w, h);
			return g;
		}

		/// <summary>
		/// Five buttons in a row at y -1.6, with x running from -2.4 to 2.4 in steps of 1.2.
		/// ClickEventHandler acts on them by name.
		/// </summary>
		static GameObject[] Shares(GameObject panel) =>
			new[] { "MoreGamesButton", "FBShareButton", "TwitterButton", "WhatsAppButton", "FBMessangerButton" }
				.Select((name, i) => Button(name, panel, -2.4f + i * 1.2f, -1.6f)).ToArray();

		// What every scene but the loading one has: the UI camera, sounds, shared buttons, the ad-free button.
		static Camera Common()
		{
			// It sits at z -10 and is tagged MainCamera, so Camera.main finds it while it is
			// enabled.
			var camera = Make("UICamera", null, 0, 0, -10);
			camera.tag = "MainCamera";
			var sound = Make("SoundManager");
			sound.AddComponent<AudioSource>();
			var clips = sound.AddComponent<SoundManager>();
			clips.ButtonClip = Art<AudioClip>("ButtonClick");
			clips.GearChnageSound = Art<AudioClip>("GearChange");
			clips.Hitsound = Art<AudioClip>("Hit");
			clips.LevelCompleteSound = Art<AudioClip>("LevelComplete");
			clips.LevelFailedSound = Art<AudioClip>("LevelFailed");
			clips.CountDownSound = Art<AudioClip>("CountDown");
			sound.AddComponent<SoundButtonManager>();
			Make("ClickEventHandler").AddComponent<ClickEventHandler>();
			Sprite("AdFreeButton", null, 3.4f, -2.1f).AddComponent<AdLeftBottom>();
			// The Camera is returned so the selection managers can use it as _UICamera to turn
			// clicks into world points.
			return camera.AddComponent<Camera>();
		}

		// GameConfigs2015 keeps itself across loads, so the scene makes it only on the first one.
		static void Loading()
		{
			if (!GameObject.Find("GameConfigs2015"))
				Make("GameConfigs2015").AddComponent<GameConfigs2015>();
			Make("LoadingPage").AddComponent<LoadingPageHandler>()._3dText = Text("LoadingText", null, 0, 0).GetComponent<TextMesh>();
		}

		static void Path(string name, params Vector3[] nodes)
		{
			var path = Make(name).AddComponent<iTweenPath>();
			path.pathName = name;
			path.nodes = nodes.ToList();
		}

		static void Menu()
		{
			Common();
			var car = Make("MenuCar");
			car.AddComponent<MenuCarAnimationScript>();
			Make("MenuCarBody", car).AddComponent<CarBodyAnimation>();
			// The car comes in along z from -30 to the origin. The camera path ends at (8, 3, -6),
			// where CameraFinalPos stands.
			Path("CarPath", new Vector3(0, 0, -30), new Vector3(0, 0, -12), Vector3.zero);
			Path("CameraMovepath", new Vector3(0, 6, -25), new Vector3(10, 5, -12), new Vector3(8, 3, -6));
			var final = Make("CameraFinalPos", null, 8, 3, -6);
			// Looking along (-8, -3, 6) from (8, 3, -6) aims it at the origin, where the car path
			// ends.
			final.transform.rotation = Quaternion.LookRotation(new Vector3(-8, -3, 6));

			var menu = Make("MenuPage");
			var page = menu.AddComponent<MenuPageHandler>();
			page.AllElements = new[] { Sprite("MenuBg", menu, 0, 0), Sprite("Title", menu, 0, 1.6f), Button("PlayButton", menu, 0, 0.3f),
				Button("SettingsButton", menu, -2.4f, -1.4f), Button("StoreButton", menu, 0, -1.4f), Button("MoreGamesButton", menu, 2.4f, -1.4f) };
			// Skip(2) passes over MenuBg and Title, so every element left must be a Button;
			// otherwise GetComponent gives null and the line throws.
			foreach (var button in page.AllElements.Skip(2))
				button.GetComponent<ButtonTouchAnimation>().enabled = false;

			// The camera starts at (0, 6, -25), the first node of CameraMovepath.
			var camera = Make("MenuCamera", null, 0, 6, -25);
			camera.AddComponent<Camera>();
			var fly = camera.AddComponent<MenuCameraMovementScript>();
			fly.finalCarPos = final;
			fly.AniamtionObj = camera;
			fly.TargetObj = car;
			fly.menuHandler = menu;
			var drag = camera.AddComponent<CameraTouchMovementControlMenu>();
			drag.target = car;
			// It is disabled, so drags do nothing until some other script enables it.
			drag.enabled = false;
			page._cameraObj = camera;

			var settings = Make("SettingsPage");
			settings.AddComponent<SettingsPageHandler>().AllElements = new[] { Sprite("SettingsBg", settings, 0, 0), SoundButton("SoundHandler", settings, 0, 0.8f),
				Button("PromoCodeButton", settings, 0, 0), Button("MoreGamesButton", settings, 0, -0.8f), Button("HomeButton", settings, -3.2f, 1.8f) };
			// Settings and store start inactive. GameObject.Find skips inactive objects, so
			// Player's tap and send cannot reach their buttons until a page is shown.
			settings.SetActive(false);

			var store = Make("StorePage");
			var buys = new[] { Button("NoAdsBuy", store, 0, 1), Button("UnlockLevelBuy", store, 0, 0.2f), Button("UnlockAllBuy", store, 0, -0.6f) };
			store.AddComponent<StorePageHandler>().AllElements = new[] { Sprite("StoreBg", store, 0, 0) }
				.Concat(buys).Concat(new[] { Button("MoreGamesButton", store, 0, -1.4f), Button("HomeButton", store, -3.2f, 1.8f) }).ToArray();
			// Store_RS takes buys by index: 0 is NoAdsBuy, 1 is UnlockLevelBuy, 2 is UnlockAllBuy.
			// Reordering the array changes which button each field holds.
			var billing = store.AddComponent<Store_RS>();
			billing.Btn_Buy_NoAds = buys[0];
			billing.Btn_Buy_UnLckAllLevels = buys[1];
			billing.Btn_Buy_UnLckLvlnTrucks = buys[2];
			store.SetActive(false);

			var pages = Make("MenuSceneManager").AddComponent<MenuSceneManager>();
			pages.mg_MenuPage = menu;
			pages.mg_SettingsPage = settings;
			pages.mg_StorePage = store;
		}

		static void LevelSelection()
		{
			var camera = Common();
			var page = Make("LevelSelectionPage");
			// Buttons "1" to "N" are laid out five to a row using integer division. For example, i
			// = 6 gives button 7 at x = -2.4 + 1 * 1.2 = -1.2 and y = 1 - 1 * 0.9 = 0.1.
			var levels = Enumerable.Range(0, GlobalVariables.g_iTotalLevelInGame).Select(i => Button((i + 1).ToString(), page, -2.4f + i % 5 * 1.2f, 1 - i / 5 * 0.9f)).ToArray();
			var manager = page.AddComponent<LevelSelectionManager>();
			manager.LevelDatas = levels;
			manager._UICamera = camera;
			manager.AllElementsForAnimation = new[] { Sprite("LevelSelectionBg", page, 0, 0), Sprite("LevelSelectionTitle", page, 0, 2) }
				.Concat(levels).Append(Button("HomeButton", page, -3.2f, -2)).ToArray();
		}

		static void CarSelection()
		{
			var camera = Common();
			var page = Make("CarSelectionPage");
			var manager = page.AddComponent<CarSelectionManager>();
			manager._UICamera = camera;
			// Buttons are named "1" to "N" in one row; car 3 sits at x 0. CarSelectionManager
			// int.Parses the name of any hit collider that is not the back button, so no other 2D
			// collider in this scene may have a name that is not a number.
			manager.CarDatas = Enumerable.Range(0, GlobalVariables.g_iTotalCarsInGame).Select(i => Button((i + 1).ToString(), page, -2.4f + i * 1.2f, 0)).ToArray();
			// No field holds it: CarSelectionManager knows it only by comparing the hit name with
			// GlobalVariables.LvlSelButton.
			Button("LevelSelectionButton", page, -3.2f, -2);
		}

		// One layout for every level: the car at CarStartPosition facing the parking space 10 ahead,
		// a wall 1.5 behind its back.
		static void Level(int level)
		{
			Common();
			var play = Make("GamePlay");
			var pedals = play.AddComponent<GamePlayUIHandler>();
			pedals.mt_AccelTexture = new[] { Art<Texture>("AccelUp"), Art<Texture>("AccelDown") };
			pedals.mt_BrakeTexture = new[] { Art<Texture>("BrakeUp"), Art<Texture>("BrakeDown") };
			play.AddComponent<Steering>().wheelTexture = Art<Texture2D>("SteeringWheel");
			GuiTexture("PauseButton", play, 0.95f, 0.92f, 48, 48);
			GuiTexture("CameraSwitchButton", play, 0.85f, 0.92f, 48, 48);
			GuiTexture("Accelerator", play, 0.92f, 0.2f, 80, 80);
			GuiTexture("Brake", play, 0.8f, 0.2f, 80, 80);
			GuiTexture("GearBox", play, 0.68f, 0.2f, 80, 80);
			// The lives sit at x -3.2, -2.8 and -2.4.
			for (int i = 1; i <= 3; i++)
				Sprite("Life" + i, play, -3.6f + i * 0.4f, 2.1f);
			var timer = Make("Timer", play, 0.5f, 0.95f);
			timer.AddComponent<GUIText>();
			timer.AddComponent<GamePlayTimer>();

			var countdown = GuiTexture("InitialTimer", null, 0.5f, 0.6f, 128, 128).AddComponent<InitialCountDownTimer>();
			countdown._GameCountDownTexture = new[] { "Count3", "Count2", "Count1", "CountGo" }.Select(n => Art<Texture>(n)).ToArray();
			countdown.mf_TargetTimer = 1;
			// It covers 800 by 480 pixels, centred on the middle of the screen.
			GuiTexture("HitIndicator", null, 0.5f, 0.5f, 800, 480);

			Make("CarStartPosition");
			// The space's centre is at z 10. Its triggers sit at world z 8.5 and 11.5, each 2
			// wide, 1 high and 1 deep.
			var space = Make("ParkingBase", null, 0, 0, 10);
			foreach (var (name, z) in new[] { ("ParkingBackTrigger", -1.5f), ("ParkingFrontTrigger", 1.5f) })
			{
				var trigger = Make(name, space, 0, 0, z).AddComponent<BoxCollider>();
				trigger.size = new Vector3(2, 1, 1);
				// As triggers they get OnTriggerEnter, Stay and Exit rather than collisions.
				// Having no rigidbody, they meet only boxes under the car's Rigidbody.
				trigger.isTrigger = true;
			}
			// The wall's front face is at z -3, and with no rigidbody it meets only the car.
			// CarTriggerBack (centre at car z - 1, depth 2) reaches it once the car's z drops
			// below -1, since |z + 2.5| * 2 < 3.
			Make("Wall", null, 0, 1, -3.5f).AddComponent<BoxCollider>().size = new Vector3(10, 2, 1);
			var bar = Sprite("ParkingProgressBar", null, 0, 1.6f);
			// EnergyBar sets this child's x scale to ValuePassed / 100.
			bar.AddComponent<EnergyBar>().fill = Sprite("ParkingProgressFill", bar, 0, 0);

			var complete = Make("LevelCompleted");
			var done = complete.AddComponent<LevelCompleteHandler>();
			// Both texts are built before AllElements, so the array can hold the same objects.
			done.yourTimeText = Text("YourTime", complete, 0, 0.9f);
			done.bestTimeText = Text("BestTime", complete, 0, 0.5f);
			done.AllElements = new[] { Sprite("CompleteBg", complete, 0, 0), done.yourTimeText, done.bestTimeText, Button("RetryButton", complete, -1.4f, -0.5f),
				Button("LevelSelectionButton", complete, 0, -0.5f), Button("NextLevel", complete, 1.4f, -0.5f) }.Concat(Shares(complete)).ToArray();
			done.star1 = Sprite("Star1", complete, -0.8f, 1.6f);
			done.star2 = Sprite("Star2", complete, 0, 1.6f);
			done.star3 = Sprite("Star3", complete, 0.8f, 1.6f);

			var fail = Make("LevelFail");
			fail.AddComponent<LevelFailedHandler>().AllElements = new[] { Sprite("FailBg", fail, 0, 0), Button("RetryButton", fail, -0.8f, 0),
				Button("LevelSelectionButton", fail, 0.8f, 0) }.Concat(Shares(fail)).ToArray();

			var pause = Make("PauseMenu");
			pause.AddComponent<PausePageHandler>().AllElements = new[] { Sprite("PauseBg", pause, 0, 0), Button("ResumeButton", pause, 0, 1),
				Button("RetryButton", pause, -1.2f, 0), Button("LevelSelectionButton", pause, 1.2f, 0), SoundButton("SoundButton", pause, 0, -1) };

			// The hand hint is built and then deactivated at once, so it and its child stay out of
			// GameObject.Find until shown.
			var manager = Make("GamePlayManager").AddComponent<GamePlayManager>();
			manager.HandInsHandler = Make("HandInsHandler");
			manager.HandInstruction = Make("HandInstruction", manager.HandInsHandler);
			manager.HandInstruction.AddComponent<Animation>();
			manager.HandInsHandler.SetActive(false);
			// Only level 1 gets the instruction popup; in other levels mg_InstructionHandler and
			// _3dText stay null.
			if (level == 1)
			{
				manager.mg_InstructionHandler = Make("InstructionHandler");
				manager.mg_InstructionHandler.AddComponent<InstructionHandler>();
				var popup = Sprite("Instructions", manager.mg_InstructionHandler, 0, 0);
				manager._3dText = Text("InstructionText", popup, 0, 0.5f).GetComponent<TextMesh>();
				Button("InstructionClose", popup, 2.6f, 1.6f);
			}
		}

		static GameObject Car()
		{
			var car = Make("Car");
			// The single Rigidbody on the root makes it the body of every BoxCollider below. Both
			// car boxes touching the wall therefore give one OnCollisionEnter, sent to that box's
			// object and to Car.
			car.AddComponent<Rigidbody>();
			car.AddComponent<AudioSource>().clip = Art<AudioClip>("Engine");
			car.AddComponent<CarAudioHandler>();
			car.AddComponent<CarCollisionHandler>();
			car.AddComponent<CarMovementHandler>();
			car.AddComponent<TriggerForParking>();
			// These are not triggers. The front and back boxes span z 0 to 2 and -2 to 0 about the
			// car, and they never report against each other because they share a body.
			Make("CarTriggerFront", car, 0, 0.5f, 1).AddComponent<BoxCollider>().size = new Vector3(2, 1, 2);
			Make("CarTriggerBack", car, 0, 0.5f, -1).AddComponent<BoxCollider>().size = new Vector3(2, 1, 2);
			Make("CarBody", car).AddComponent<CarStartAnimation>();
			var arrow = Make("Arrow", car, 0, 2, 0);
			arrow.AddComponent<Renderer>();
			arrow.AddComponent<LookAtDestination>();
			return car;
		}
	}
}

/*
 * Builds the AR scenes in code. ARBook creates the GameServer with its clips and answer tables,
 * the narration AudioClipsManager, the camera with its NGUI menu, and the sun and help button. It
 * then makes one image target per book page, holding that page's figures, crates, fruits and scene
 * controllers. The demo variant stops after the first page. The order matters: BookPage must run
 * before Figure names its figures, Figure must add the Animator before WithController reads it,
 * and crates and fruits must exist before the answer tables become transform arrays.
 */
using System;
using UnityEngine;

/// <summary>The AR scenes: Loader, the whole book (ARScene) and the free demo page (ARDemoScene).
/// Each page is an image target named ImageTarget_PAGE; its figures are named WHO_PAGE (Ded, Baba,
/// Daughter, Dog, Cat, Mouse, Hen, Turnip), crates Crate_KIND and fruits Fruit_KIND.</summary>
public static partial class Scenes
{
	/// <summary>Loader: copies the tracker data out of the package, then opens ARScene.</summary>
	public static void LoaderScene()
	{
		GameObject loader = Make("Loader");
		loader.AddComponent<Loader>();
		Label("LoadingLabel", loader, "Loading...");
	}

	/// <summary>Walking speed in units per second, the rate the controllers with a fixed speed use.</summary>
	const float WalkSpeed = 130f;

	public static void ARScene() { ARBook(false); }

	public static void ARDemoScene() { ARBook(true); }

	/// <summary>
	/// demo is true only for ARDemoScene. It builds the shared objects and the FolkStories page,
	/// then returns at the demo check, so no turnip or hen page, crate or fruit exists there.
	/// </summary>
	static void ARBook(bool demo)
	{
		GameServer server = Make<GameServer>("GameServer");
		server.gameObject.AddComponent<AudioSource>();
		server.CatAudioClips = Clip("CatAudioClip", 2f);
		server.DogAudioClips = Clip("DogAudioClip", 2f);
		server.MouseAudioClips = Clip("MouseAudioClip", 2f);
		server.HelpAudioClip = Clip("HelpAudioClip", 3f);
		server.WinClip = Clip("WinClip", 5f);
		server.LooseClip = Clip("LooseClip", 5f);
		server.audioPuzzle = Make<AudioSource>("AudioPuzzle", server.gameObject);
		server.rays = Make("Rays", null, false);
		server.fog = Make("Fog", null, false);
		server.raysFruits = Make("RaysFruits", null, false);
		server.fogFruits = Make("FogFruits", null, false);
		// The wait before the question, one a start phrase.
		server.arrayStartSoundsDelays = new[] { 3, 2, 3, 2, 3, 2, 3, 2 };
		// In arrayOfCratesClips' order: two beet and two cabbage questions.
		server.arrayOfCratesAnswers = new[] { CrateType.Beets, CrateType.Beets, CrateType.Broccolis, CrateType.Cabbages,
			CrateType.Cabbages, CrateType.Carrots, CrateType.Corns, CrateType.Cucumbers, CrateType.Eggplants, CrateType.Lemons,
			CrateType.Onion, CrateType.Oranges, CrateType.Pears, CrateType.Pineapple, CrateType.Potatos, CrateType.Rutabagas,
			CrateType.Banana, CrateType.Tomatos, CrateType.Turnips };
		// arrayOfFruitsClips follows FruitsType's order.
		server.arrayOfFruitsAnswers = (FruitsType[])Enum.GetValues(typeof(FruitsType));
		// These are empty rather than null, so in the demo scene, which returns before filling
		// them, code reading these arrays sees zero entries. The full book replaces both further
		// down.
		server.arrayCrateTransform = new Transform[0];
		server.arrayFruitsTransform = new Transform[0];

		AudioClipsManager clips = Make<AudioClipsManager>("AudioClipsManager");
		clips.audioSource = clips.gameObject.AddComponent<AudioSource>();
		clips.IntroAudioClip = Clip("IntroAudioClip", 5f);
		clips.BabaCryAudioClip = Clip("BabaCryAudioClip", 3f);
		clips.DedCryAudioClip = Clip("DedCryAudioClip", 3f);

		GameObject camera = Make("ARCamera");
		ARMenu(camera);

		SunnyManager sun = Make<SunnyManager>("Sun");
		sun.transform.position = new Vector3(322f, 500f, -795f);
		sun.anim = sun.gameObject.AddComponent<Animator>();
		SunController drift = sun.gameObject.AddComponent<SunController>();
		drift.speed = 0.5f;
		drift.XChange = 40;
		drift.YChange = 20;
		HelpButtonController help = Make<HelpButtonController>("HelpButton");
		help.transform.position = new Vector3(322f, 100060f, -795f);
		help.speed = 5f;
		help.sunTrans = sun.transform;

		GameObject page = BookPage("FolkStories");
		Figure<DedManager>("Ded", page, 400f, 70f, -1300f);
		Figure<BabaManager>("Baba", page, 300f, 70f, -1300f);
		Figure<DaughterManager>("Daughter", page, 200f, 70f, -1300f);
		if (demo) return;

		page = BookPage("turnip0");
		// WithController returns the controller it added, so its fields can be set on the same
		// line. Here the mouse gets a speed of 100 rather than WalkSpeed.
		WithController<DedPuzzleSceneController>(Figure<DedManager>("Ded", page, 600f, 70f, -1400f));
		WithController<BabaPuzzleSceneController>(Figure<BabaManager>("Baba", page, 450f, 70f, -1400f));
		WithController<MousePuzzleSceneController>(Figure<MouseManager>("Mouse", page, 300f, 70f, -600f)).speed = 100f;
		// Every crate kind gets one object, in declaration order. Enum.GetValues lists these
		// unnumbered members by value, so crates[i] has the integer value i.
		var crates = (CrateType[])Enum.GetValues(typeof(CrateType));
		var crateAt = new Transform[crates.Length];
		for (int i = 0; i < crates.Length; i++) {
			CrateManager crate = Make<CrateManager>("Crate_" + crates[i], page);
			crate.cratetype = crates[i];
			// Crates go six to a row, 100 apart in x, and each row steps 150 back in z. Crate 7
			// (Lemons) lands at column 1, row 1, which is (100, 60, -1150). The 17 kinds fill rows
			// of 6, 6 and 5.
			crate.transform.position = new Vector3(100f * (i % 6), 60f, -1000f - 150f * (i / 6));
			crateAt[i] = crate.transform;
		}
		// The right crate of each question, in arrayOfCratesAnswers' order.
		server.arrayCrateTransform = Array.ConvertAll(server.arrayOfCratesAnswers, kind => crateAt[(int)kind]);

		page = BookPage("turnip1");
		WithController<DedFirstTurnipSceneController>(Figure<DedManager>("Ded", page, 620f, 78.8f, -1050.6f)).speed = WalkSpeed;
		// Baba gets BabaController through AddComponent rather than WithController, so no anim
		// field is assigned to it here.
		Figure<BabaManager>("Baba", page, 300f, 78.8f, -1050.6f).AddComponent<BabaController>();

		page = BookPage("turnip2");
		WithController<DedSecondTurnipSceneController>(Figure<DedManager>("Ded", page, 600f, 78.8f, -1455f));
		// Baba and Daughter both get the shared WalkSpeed of 130 units per second, while Ded keeps
		// his controller's own speed.
		WithController<BabaSecondSceneController>(Figure<BabaManager>("Baba", page, -7.7f, 79.3f, -1362.2f)).speed = WalkSpeed;
		WithController<DaughterSecondTurnipSceneController>(Figure<DaughterManager>("Daughter", page, 287.1f, 79.3f, -1268.2f)).speed = WalkSpeed;

		page = BookPage("turnip3");
		WithController<DedTherdTurnipSceneController>(Figure<DedManager>("Ded", page, 600f, 78.8f, -1455f));
		WithController<BabaTherdSceneController>(Figure<BabaManager>("Baba", page, 450f, 79.3f, -1450f));
		WithController<DaughterTherdTurnipSceneController>(Figure<DaughterManager>("Daughter", page, 330f, 79.3f, -1465f));
		WithController<DogTherdSceneController>(Figure<DogManager>("Dog", page, -7.7f, 79.3f, -1252.2f)).speed = WalkSpeed;

		page = BookPage("turnip4");
		WithController<DedForthTurnipSceneController>(Figure<DedManager>("Ded", page, 600f, 78.8f, -1455f));
		WithController<BabaForthSceneController>(Figure<BabaManager>("Baba", page, 450f, 79.3f, -1450f));
		WithController<DaughterForthTurnipSceneController>(Figure<DaughterManager>("Daughter", page, 330f, 79.3f, -1465f));
		WithController<DogForthSceneController>(Figure<DogManager>("Dog", page, 220f, 79.3f, -1450f));
		WithController<CatForthSceneController>(Figure<CatManager>("Cat", page, -60f, 69.3f, -1252.2f)).speed = WalkSpeed;

		page = BookPage("turnip5");
		WithController<DedFifthTurnipSceneController>(Figure<DedManager>("Ded", page, 603.8f, 68.9f, -1432.3f));
		WithController<BabaFifthSceneController>(Figure<BabaManager>("Baba", page, 450.6f, 67.1f, -1432.3f));
		WithController<DaughterFifthTurnipSceneController>(Figure<DaughterManager>("Daughter", page, 322.5f, 68.3f, -1432.3f));
		WithController<DogFifthSceneController>(Figure<DogManager>("Dog", page, 223f, 65.3f, -1432.3f));
		WithController<CatFifthSceneController>(Figure<CatManager>("Cat", page, 125.4f, 70.7f, -1442.1f));
		WithController<MouseFifthSceneController>(Figure<MouseManager>("Mouse", page, -120f, 69.3f, -1240.2f));
		// The turnip is made with Make, so it has no Animator, no tap handler and no anim
		// assignment. Its name is written by hand in the WHO_PAGE form.
		Make<RepkaFifthSceneController>("Turnip_turnip5", page).transform.position = new Vector3(785.7f, 86.6f, -1460.4f);

		page = BookPage("turnip6");
		var fruits = (FruitsType[])Enum.GetValues(typeof(FruitsType));
		var fruitAt = new Transform[fruits.Length];
		for (int i = 0; i < fruits.Length; i++) {
			FruitsManager fruit = Make<FruitsManager>("Fruit_" + fruits[i], page);
			fruit.fruittype = fruits[i];
			// Fruits follow the crate pattern with five to a row. Fruit 12 (Tomato) sits at column
			// 2, row 2, which is (200, 60, -1300), and the 13 kinds fill rows of 5, 5 and 3.
			fruit.transform.position = new Vector3(100f * (i % 5), 60f, -1000f - 150f * (i / 5));
			fruitAt[i] = fruit.transform;
		}
		// arrayOfFruitsAnswers holds every FruitsType in declaration order, so the result matches
		// fruitAt element by element: the i-th fruit question points at the i-th fruit.
		server.arrayFruitsTransform = Array.ConvertAll(server.arrayOfFruitsAnswers, kind => fruitAt[(int)kind]);

		page = BookPage("chiken1");
		ChikenFirstSceneController hen = WithController<ChikenFirstSceneController>(Figure<ChikenManager>("Hen", page, 389f, 67.6f, -970f));
		hen.egg = Make("Egg_chiken1", page, false);
		Figure<DedManager>("Ded", page, 600f, 70f, -1300f);
		Figure<BabaManager>("Baba", page, 200f, 70f, -1300f);

		page = BookPage("chiken2");
		WithController<DedSecondChikenSceneController>(Figure<DedManager>("Ded", page, 600f, 70f, -1300f));
		WithController<BabaSecondChikenSceneController>(Figure<BabaManager>("Baba", page, 200f, 70f, -1300f));
		Figure<ChikenManager>("Hen", page, 389f, 67.6f, -970f);

		page = BookPage("chiken3");
		WithController<DedTherdChikenSceneController>(Figure<DedManager>("Ded", page, 600f, 70f, -1300f));
		WithController<BabaTherdChikenSceneController>(Figure<BabaManager>("Baba", page, 200f, 70f, -1300f));
		MouseTherdChikenSceneController mouse = WithController<MouseTherdChikenSceneController>(Figure<MouseManager>("Mouse", page, 850.3f, 72.3f, -1186.7f));
		mouse.speed = WalkSpeed;
		mouse.egg = Make("Egg_chiken3", page);
		mouse.brokenEgg = Make("BrokenEgg_chiken3", page, false);
		Figure<ChikenManager>("Hen", page, 389f, 67.6f, -970f);

		page = BookPage("chiken4");
		WithController<DedForthChikenSceneController>(Figure<DedManager>("Ded", page, 600f, 70f, -1300f));
		WithController<BabaForthChikenSceneController>(Figure<BabaManager>("Baba", page, 200f, 70f, -1300f));
		Figure<ChikenManager>("Hen", page, 389f, 67.6f, -970f);
	}

	/// <summary>Manager with the AR menu's NGUI objects, the snapshot fader, the exit dialog and the
	/// page hint.</summary>
	static void ARMenu(GameObject camera)
	{
		// Manager lives on a child of ARUIRoot. Its three audio sources each get their own child
		// object, and the fader shares Manager's object.
		GameObject root = Make("ARUIRoot");
		Manager manager = Make<Manager>("Manager", root);
		manager.arManager = camera;
		manager.audioManager = Make<AudioSource>("AudioManager", manager.gameObject);
		manager.audioManagerBackground = Make<AudioSource>("AudioManagerBackground", manager.gameObject);
		manager.audioManagerSnooring = Make<AudioSource>("AudioManagerSnooring", manager.gameObject);
		ScreenFader fader = manager.gameObject.AddComponent<ScreenFader>();
		fader.overlay = Make<UIWidget>("FaderOverlay", root);
		// The overlay starts transparent and the fader disabled. Once enabled, ScreenFader's
		// Update raises alpha toward 1 over fadeTime, then clears it and switches itself off.
		fader.overlay.alpha = 0f;
		fader.enabled = false;

		manager.GUIMenu = Make("GUIMenu", root);
		manager.GUIMenu.tag = "menu";
		manager.mainMenu = Make("MainMenu", manager.GUIMenu);
		manager.ButtonSettings = ARButton("ButtonSettings", manager.mainMenu, "button_settings");
		// Each menu panel is a TweenPosition placed at its from point. For example, the settings
		// menu starts at (-600, 0, 0), with (-300, 0, 0) as its to point.
		manager.hideSettingsMenu = ARTween("SettingsMenu", manager.mainMenu, new Vector3(-600f, 0f, 0f), new Vector3(-300f, 0f, 0f));
		manager.buttonAudio = ARButton("ButtonAudio", manager.hideSettingsMenu.gameObject, "button_sound");
		manager.buttonFlash = ARButton("ButtonFlash", manager.hideSettingsMenu.gameObject, "button_flash_off");
		manager.hidePanel = ARTween("ScreenshotPanel", manager.mainMenu, new Vector3(0f, -1100f, 0f), new Vector3(0f, -800f, 0f));
		manager.buttonSaveScreenshot = ARButton("ButtonSaveScreenshot", manager.hidePanel.gameObject, "button_screenshot");
		manager.buttonShare = ARButton("ButtonShare", manager.mainMenu, "button_share");
		manager.hideShareDialog = ARTween("ShareDialog", manager.mainMenu, new Vector3(600f, -400f, 0f), new Vector3(300f, -400f, 0f));
		manager.buttonAnimationMenu = ARButton("ButtonAnimationMenu", manager.mainMenu, "button_other");
		manager.hideAnimationsMenu = ARTween("AnimationsMenu", manager.mainMenu, new Vector3(600f, 0f, 0f), new Vector3(300f, 0f, 0f));
		// This is a bare object, with no UIButton unlike the other menu entries.
		manager.buttonMore = Make("ButtonMore", manager.mainMenu);
		manager.hidePreviewDialog = ARTween("PreviewDialog", manager.GUIMenu, new Vector3(0f, -2000f, 0f), new Vector3(0f, 0f, 0f));
		manager.preview = Make("Preview", manager.hidePreviewDialog.gameObject, false);
		manager.preview.AddComponent<UITexture>();

		manager.exitDialog = Make("ExitDialog", root, false);
		Label("ExitQuestion", manager.exitDialog, "Quit?");
		manager.plash = Label("Plash", root, "Point the camera at a page of the book").gameObject;
	}

	static UIButton ARButton(string name, GameObject parent, string sprite)
	{
		UIButton button = Make<UIButton>(name, parent);
		button.normalSprite = sprite;
		return button;
	}

	static TweenPosition ARTween(string name, GameObject parent, Vector3 from, Vector3 to)
	{
		TweenPosition tween = Make<TweenPosition>(name, parent);
		tween.from = from;
		tween.to = to;
		// Placing the object at from makes it start where its tween begins.
		tween.transform.position = from;
		return tween;
	}

	/// <summary>A page of the book: an image target that the host's show/lose commands find by name.</summary>
	static GameObject BookPage(string name)
	{
		GameObject page = Make("ImageTarget_" + name);
		// TrackableName holds the bare page name, e.g. turnip2 for ImageTarget_turnip2. The show
		// and lose commands and Figure match on this name, not on the object's name.
		page.AddComponent<Vuforia.TrackableBehaviour>().TrackableName = name;
		// The handler registers itself with this TrackableBehaviour in its Start, so both must sit
		// on the same object.
		page.AddComponent<PageTrackableEventHandler>();
		return page;
	}

	/// <summary>A figure on a page with its Animator and tap handler, named WHO_PAGE.</summary>
	static GameObject Figure<TTap>(string who, GameObject page, float x, float y, float z) where TTap : Component, new()
	{
		// The page must come from BookPage, since the figure's name takes the page's
		// TrackableName: Ded on turnip2 becomes Ded_turnip2.
		GameObject figure = Make(who + "_" + page.GetComponent<Vuforia.TrackableBehaviour>().TrackableName, page);
		figure.transform.position = new Vector3(x, y, z);
		figure.AddComponent<Animator>();
		figure.AddComponent<TTap>();
		return figure;
	}

	/// <summary>Adds a scene controller to a figure, driving the figure's Animator.</summary>
	static T WithController<T>(GameObject figure) where T : MonoBehaviour, new()
	{
		T controller = figure.AddComponent<T>();
		// GetField finds only a public field named anim, so each controller type passed here must
		// declare one that can hold an Animator. The value is the Animator that Figure added.
		typeof(T).GetField("anim").SetValue(controller, figure.GetComponent<Animator>());
		return controller;
	}
}

/*
 * Registers each scene and prefab builder with Engine and holds the helpers those builders share.
 * A scene builder makes its objects and sets each script field at once; each menu scene starts
 * with MenuCamera. Engine runs a scene builder only on a load and sends no messages until it
 * returns. Prefab builders run lazily: Engine.Prefab calls one the first time its path is asked
 * for and keeps the result, and Engine.Instantiate calls the same builder again for each copy. All
 * sprites share one collection, so a spriteId indexes its names.
 */
using UnityEngine;

/// <summary>
/// The host's part: builds each scene and prefab of the game as Unity would load it, objects named
/// after the fields that point at them, every field a script reads set.
/// </summary>
public static partial class Scenes
{
	/// <summary>Sprite names; ids 6 and 8 are the page dots'.</summary>
	static readonly tk2dSpriteCollectionData collection = new tk2dSpriteCollectionData {
		spriteNames = new[] { "background", "b_back", "b_play", "b_pre", "b_next", "lock", "DotOn", "clamp", "DotOff", "DarkStar", "LightStar" }
	};

	/// <summary>Registers every scene in build order and the prefabs.</summary>
	public static void Register()
	{
		// Build order is the order of these calls: StartSurface, Setting, Help, ChooseLevel,
		// Loading, Level1 up to GameData.totalLevel, then tk2dDemo. Adding a name again replaces
		// its builder but keeps its place.
		Engine.AddScene("StartSurface", StartSurface);
		Engine.AddScene("Setting", Setting);
		Engine.AddScene("Help", Help);
		Engine.AddScene("ChooseLevel", ChooseLevel);
		Engine.AddScene("Loading", Loading);
		for (int level = 1; level <= GameData.totalLevel; level++) {
			// The copy gives each lambda its own number; a for loop has one variable for all
			// passes, so capturing level directly would build every level with totalLevel + 1.
			int number = level;
			Engine.AddScene("Level" + number, () => Level(number));
		}
		Engine.AddScene("tk2dDemo", Demo);
		// Prefabs are only registered here; none is built until it is first asked for.
		Engine.AddPrefab("Prefab/Loading", () => Object("Loading").AddComponent<LoadingWidgetInstance>().gameObject);
		Engine.AddPrefab("Prefab/WinMenu", WinMenu);
		Engine.AddPrefab("housead", HouseAd);
	}

	static GameObject Object(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject made = new GameObject(name);
		// The parent is set before localPosition, so x, y and z are taken in the parent's space.
		if (parent != null)
			made.transform.parent = parent.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Object(name, parent).AddComponent<T>();
	}

	static tk2dSprite Sprite(string name, GameObject parent = null)
	{
		tk2dSprite sprite = Add<tk2dSprite>(name, parent);
		// With the shared collection, spriteId 6 names DotOn and 8 names DotOff.
		sprite.collection = collection;
		return sprite;
	}

	static tk2dUIItem Item(string name, GameObject parent = null)
	{
		tk2dUIItem item = Add<tk2dUIItem>(name, parent);
		// An item also gets its own sprite on the same object.
		item.gameObject.AddComponent<tk2dSprite>().collection = collection;
		return item;
	}

	static Collider Box(GameObject owner, float x, float y, float z)
	{
		// Each box is a plain Collider sized in the owner's space, which is what Collider.Raycast
		// tests.
		Collider box = owner.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		return box;
	}

	/// <summary>The menus' main camera: orthographic, with the music and CameraConfig.</summary>
	static void MenuCamera()
	{
		// The menu camera is the tagged MainCamera with orthographic size 2.4, so
		// ScreenToWorldPoint maps the 480-pixel screen height to 4.8 world units.
		Camera camera = Add<Camera>("MainCamera");
		camera.gameObject.tag = "MainCamera";
		camera.orthographicSize = 2.4f;
		camera.transform.position = new Vector3(0, 0, -10);
		camera.gameObject.AddComponent<AudioSource>();
		camera.gameObject.AddComponent<CameraConfig>();
	}

	static GameObject[] Pages(GameObject parent, int count)
	{
		GameObject[] pages = new GameObject[count];
		// Pages stand 3.5 apart along x: page1 at 0, page2 at 3.5 and page3 at 7.
		for (int i = 0; i < count; i++)
			pages[i] = Object("page" + (i + 1), parent, 3.5f * i);
		return pages;
	}

	static tk2dSprite[] Dots(int count)
	{
		tk2dSprite[] dots = new tk2dSprite[count];
		for (int i = 0; i < count; i++) {
			// Dots are roots, not children of the pages, and each starts as DotOn.
			dots[i] = Sprite("dot" + (i + 1));
			dots[i].spriteId = 6;
		}
		return dots;
	}

	static void StartSurface()
	{
		MenuCamera();
		StartSurfaceControl start = Add<StartSurfaceControl>("StartSurface");
		start.b_StartGame = Item("b_StartGame");
		start.playSprite = Sprite("playSprite", start.b_StartGame.gameObject);
		start.b_MoreGame = Item("b_MoreGame");
		start.b_Setting = Item("b_Setting");
		start.b_Help = Item("b_Help");
		// The first scene to ask builds the Loading prefab, and later scenes get that same object.
		start.loadingPlayerPrefs = Engine.Prefab("Prefab/Loading");
		StartSurfaceButtonControl box = Add<StartSurfaceButtonControl>("box");
		box.t_Pic = Sprite("t_Pic", box.gameObject);
		box.t_txt = Sprite("t_txt", box.gameObject);
		box.animator = box.gameObject.AddComponent<tk2dSpriteAnimator>();
		Sprite("title").gameObject.AddComponent<SetEnglishVersion>();
		Add<GameData>("GameData");
	}

	static void Setting()
	{
		MenuCamera();
		SettingControl setting = Add<SettingControl>("Setting");
		setting.sound = Item("sound");
		setting.soundOn = Sprite("soundOn", setting.sound.gameObject);
		setting.Bgm = Item("Bgm");
		setting.BgmOn = Sprite("BgmOn", setting.Bgm.gameObject);
		setting.b_Goback = Item("b_Goback");
	}

	static void Help()
	{
		MenuCamera();
		HelpControl help = Add<HelpControl>("Help");
		help.pagesParent = Object("pagesParent");
		help.helpPages = Pages(help.pagesParent, 3);
		help.dots = Dots(3);
		help.b_Goback = Item("b_Goback");
		help.b_prePage = Item("b_prePage");
		help.b_nextPage = Item("b_nextPage");
	}

	static void ChooseLevel()
	{
		MenuCamera();
		ChooseLevelControl choose = Add<ChooseLevelControl>("ChooseLevel");
		choose.pagesParent = Object("pagesParent");
		choose.pages = Pages(choose.pagesParent, 2);
		choose.dots = Dots(2);
		choose.b_Goback = Item("b_Goback");
		choose.b_play = Item("b_play");
		choose.b_prePage = Item("b_prePage");
		choose.b_nextPage = Item("b_nextPage");
		choose.loadingPlayerPrefs = Engine.Prefab("Prefab/Loading");
		// Twenty buttons go ten per page in two rows of five. Level 13 has index 12, so it goes on
		// the second page at x 12 % 5 - 2 = 0, and since 12 % 10 = 2 is under 5, in the upper row
		// at y 0.6. Level 20 lands at x 2 and y -0.6.
		for (int level = 1; level <= 20; level++) {
			tk2dUIItem button = Item("Button_" + level, choose.pages[(level - 1) / 10]);
			button.transform.localPosition = new Vector3((level - 1) % 5 - 2, (level - 1) % 10 < 5 ? 0.6f : -0.6f, 0);
			LevelButtonControl control = button.gameObject.AddComponent<LevelButtonControl>();
			control.button = button;
			control.lockLevel = Sprite("lockLevel", button.gameObject);
			control.one = Sprite("one", button.gameObject);
			control.ten = Sprite("ten", button.gameObject);
			control.star1 = Sprite("star1", button.gameObject);
			control.star2 = Sprite("star2", button.gameObject);
			control.star3 = Sprite("star3", button.gameObject);
			control.clamp = Sprite("clamp", button.gameObject);
		}
	}

	static void Loading()
	{
		MenuCamera();
		LoadingWidgetControl loading = Add<LoadingWidgetControl>("LoadingWidget");
		loading.stripe = Add<tk2dTiledSprite>("stripe", loading.gameObject);
		loading.loading = Add<tk2dTiledSprite>("loading", loading.gameObject);
		loading.stripe.dimensions = new Vector2(238, 16);
		loading.loading.dimensions = new Vector2(89, 32);
	}

	/// <summary>The tk2d demo controllers' own scene: a spinning object with both.</summary>
	static void Demo()
	{
		MenuCamera();
		Add<tk2dDemoButtonController>("spinner").gameObject.AddComponent<tk2dDemoReloadController>();
	}

	static GameObject WinMenu()
	{
		// Instantiate runs this builder again for each copy and names the copy WinMenu(Clone).
		GameWinMenu menu = Add<GameWinMenu>("WinMenu");
		GameObject root = menu.gameObject;
		menu.s1 = Sprite("s1", root).gameObject;
		menu.s2 = Sprite("s2", root).gameObject;
		menu.s3 = Sprite("s3", root).gameObject;
		menu.nextButton = Item("nextButton", root);
		menu.backButton = Item("backButton", root);
		menu.resetButton = Item("resetButton", root);
		menu.chooseButton = Item("chooseButton", root);
		menu.starSound = Add<AudioSource>("starSound", root);
		menu.winSound = Add<AudioSource>("winSound", root);
		menu.sprite = Sprite("sprite", root);
		menu.loadingPlayerPrefs = Engine.Prefab("Prefab/Loading");
		return root;
	}

	/// <summary>The banner sits four levels under its root.</summary>
	static GameObject HouseAd()
	{
		GameObject root = Object("housead");
		// The chain is built inside out: anchor under root, then panel, frame and banner, each
		// under the one before.
		GameObject banner = Object("banner", Object("frame", Object("panel", Object("anchor", root))));
		banner.AddComponent<houseadnew>().tempmat = new Material();
		// The thin box gives Physics.Raycast something to hit on the banner.
		Box(banner, 2, 1.66f, 0.1f);
		return root;
	}
}

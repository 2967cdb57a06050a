/*
 * Builds one level scene when Engine runs the closure that Scenes.Register made for "Level" +
 * number. The scene holds a ground box, a car with four wheels, its lights, sounds, cameras and
 * fork, a god camera, an unload area, and either cargo boxes or a parking stage. It adds obstacles
 * and the GameMain object with its tk2d HUD and menus. Each script field is set right after its
 * object is made, and the object is named after that field, so Program's commands can find it by
 * name. Engine runs the builder with messages held back, so Awake and OnEnable come only after
 * Level returns, when Switch wakes the roots.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Levels 5, 10, 15 and 20 are parking levels; the others carry Cargo1, and Cargo2 from Level11 on.</summary>
	static void Level(int number)
	{
		// The ground is a 60 by 60 box one unit thick centred at y -0.5, so its top face lies at y
		// 0, the height the wheels and cargo are placed against.
		Box(Object("Ground", null, 0, -0.5f), 60, 1, 60);
		Car car = Add<Car>("Car");
		GameObject body = car.gameObject;
		// The Rigidbody on the car's root lets Program.Body lift a hit on the CarCollider child up
		// to Car, so "hit CarCollider Wall" tells the wall it met Car.
		body.AddComponent<Rigidbody>();
		body.AddComponent<physicStop>();
		// The body box is a child raised 0.6, so its 1.3 height spans y -0.05 to 1.25 in the car's
		// space.
		Box(Object("CarCollider", body, 0, 0.6f), 1.4f, 1.3f, 2.4f);
		car.wfl = Wheel("wfl", body, -0.6f, 0.8f);
		car.wfr = Wheel("wfr", body, 0.6f, 0.8f);
		car.wbl = Wheel("wbl", body, -0.6f, -0.8f);
		car.wbr = Wheel("wbr", body, 0.6f, -0.8f);
		car.rightLight = Add<Light>("rightLight", body);
		car.leftLight = Add<Light>("leftLight", body);
		car.motoSound = Add<AudioSource>("motoSound", body);
		car.liftSound = Add<AudioSource>("liftSound", body);
		// godPoint is 5 up and 5 behind the car, the same point the god camera starts at below
		// while the car is at the origin.
		car.godPoint = Object("godPoint", body, 0, 5, -5);
		// Both car cameras start disabled and untagged, so Camera.main, the first enabled camera
		// tagged MainCamera, is the god camera.
		car.fistCamera = Add<Camera>("fistCamera", body);
		car.fistCamera.transform.localPosition = new Vector3(0, 1.6f, 0);
		car.fistCamera.enabled = false;
		car.forkGameObject = Object("fork", body, 0, 0.2f, 1.4f);
		car.forkGameObject.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		car.forkMoveSpeed = 0.02f;
		car.forkCamera = Add<Camera>("forkCamera", car.forkGameObject);
		car.forkCamera.enabled = false;

		CameraFollow god = Add<CameraFollow>("godCamera");
		god.gameObject.tag = "MainCamera";
		god.transform.position = new Vector3(0, 5, -5);
		god.gameObject.AddComponent<Camera>();

		UnloadCargoAreaControl area = Add<UnloadCargoAreaControl>("UnloadArea");
		area.transform.position = new Vector3(4, 0, 8);
		area.lightObject = Object("light", area.gameObject);
		area.lightMaterial = new Material();
		area.speed = 0.01f;
		// Every fifth level gets the parking stage instead of cargo: level 10 gives 10 % 5 == 0
		// and a StopStage, while level 12 gives 2 and cargo.
		if (number % 5 == 0) {
			StopStage stage = Add<StopStage>("StopStage");
			stage.transform.position = new Vector3(-4, 0, 8);
			// The two trigger cubes sit 1 before and 1 behind the stage centre, at world z 7 and
			// 9.
			stage.cube1 = Cube("cube1", stage.gameObject, -1);
			stage.cube2 = Cube("cube2", stage.gameObject, 1);
		} else {
			// Levels up to 10 make one cargo and later levels make two: level 11 makes Cargo1 at x
			// 0 and Cargo2 at x 1.5.
			for (int i = 1; i <= (number > 10 ? 2 : 1); i++) {
				CargoControl cargo = Add<CargoControl>("Cargo" + i);
				cargo.gameObject.tag = "Cargo";
				// y 0.57 puts the unit box's bottom 0.07 above the ground's top at 0.
				cargo.transform.position = new Vector3(1.5f * (i - 1), 0.57f, 3);
				cargo.gameObject.AddComponent<Rigidbody>();
				cargo.gameObject.AddComponent<physicStop>();
				Box(cargo.gameObject, 1, 1, 1);
			}
		}
		// The wall has no Rigidbody, so Program.Body reports the wall itself; its box spans y 0 to
		// 2 and z 0 to 8.
		JingtaiBody wall = Add<JingtaiBody>("Wall");
		wall.transform.position = new Vector3(-6, 1, 4);
		wall.hitSound = wall.gameObject.AddComponent<AudioSource>();
		Box(wall.gameObject, 1, 2, 8);
		DongtaiBody cone = Add<DongtaiBody>("Cone");
		cone.transform.position = new Vector3(2, 0.5f, 5);
		cone.hitSound = cone.gameObject.AddComponent<AudioSource>();
		cone.gameObject.AddComponent<Rigidbody>();
		Box(cone.gameObject, 0.4f, 1, 0.4f);
		ArrowControl arrow = Add<ArrowControl>("Arrow");
		arrow.arrow = new Material();
		arrow.speedInterval = 0.5f;
		Add<AutoLan>("Barrier").transform.position = new Vector3(6, 0, 0);

		GameMain main = Add<GameMain>("GameMain");
		main.bgmSound = main.gameObject.AddComponent<AudioSource>();
		main.godCamera = god;
		main.loadingPlayerPrefs = Engine.Prefab("Prefab/Loading");
		// The UI manager's object is the parent of every HUD widget below.
		main.uiManager = Add<tk2dUIManager>("tk2dUIManager");
		GameObject ui = main.uiManager.gameObject;
		Camera uiCamera = Add<Camera>("UICamera");
		uiCamera.orthographicSize = 2.4f;
		uiCamera.transform.position = new Vector3(0, 0, -10);
		main.Timetext = Add<tk2dTextMesh>("Timetext", ui);
		main.gasButton = Add<tk2dButton>("gasButton", ui);
		main.gasButton.gameObject.AddComponent<tk2dSprite>();
		main.breakeButton = Add<tk2dButton>("breakeButton", ui);
		main.breakeButton.gameObject.AddComponent<tk2dSprite>();
		main.TierodButton = Add<tk2dUIToggleButton>("TierodButton", ui);
		main.TierodButton.onStateGO = Sprite("forward", main.TierodButton.gameObject).gameObject;
		main.TierodButton.offStateGO = Sprite("reverse", main.TierodButton.gameObject).gameObject;
		main.TierodButton.IsOn = true;
		main.changeViewButton = Add<tk2dUIToggleButton>("changeViewButton", ui);
		main.stopButton = Add<tk2dUIToggleButton>("stopButton", ui);
		// The same toggle is handed to StopMenu below, so GameMain and the pause menu share one
		// button that starts on.
		main.stopButton.IsOn = true;
		main.pan = Add<PanCtrl>("pan", ui);
		main.pan.transform.localPosition = new Vector3(-3, -1.5f, 0);
		main.pan.gameObject.AddComponent<tk2dSprite>();
		main.pan.UIcamera = uiCamera;
		// The pan needs a box because Physics.Raycast only tests Collider boxes; this one is what
		// a ray from UIcamera can hit.
		Box(main.pan.gameObject, 1, 1, 1);
		main.forkControlSprite = Sprite("forkControlSprite", ui);
		main.forkScrollbar = Add<tk2dUIScrollbar>("forkScrollbar", ui);
		main.forkScrollItem = Item("forkScrollItem", ui);
		main.forkControlCenter = Object("forkControlCenter", ui);

		main.stopMenu = Add<StopMenu>("StopMenu", ui);
		GameObject pause = main.stopMenu.gameObject;
		main.stopMenu.continueButton = Item("continueButton", pause);
		main.stopMenu.chooseButton = Item("chooseButton", pause);
		main.stopMenu.retryButton = Item("retryButton", pause);
		main.stopMenu.backButton = Item("backButton", pause);
		main.stopMenu.textSprite = Sprite("textSprite", pause);
		main.stopMenu.stopButton = main.stopButton;
		GameOverMenu over = Add<GameOverMenu>("GameOverMenu", ui);
		over.chooseButton = Item("chooseButton", over.gameObject);
		over.retryButton = Item("retryButton", over.gameObject);
		over.backButton = Item("backButton", over.gameObject);
		over.textSprit = Sprite("textSprit", over.gameObject);
		over.gameOverSound = Add<AudioSource>("gameOverSound", over.gameObject);

		FlashControl hint = Sprite("hint", ui).gameObject.AddComponent<FlashControl>();
		hint.flashSprite = hint.GetComponent<tk2dSprite>();
		hint.inFlashing = true;
		hint.gameObject.AddComponent<FlashControlScale>();
		// Only level 1 gets the tutorial.
		if (number == 1) {
			DisplayWidgetsControl tutorial = Add<DisplayWidgetsControl>("tutorial", ui);
			tutorial.widgets = new[] { Object("widget1", tutorial.gameObject), Object("widget2", tutorial.gameObject), Object("widget3", tutorial.gameObject) };
			tutorial.buttons = new[] { Item("tutorialButton", tutorial.gameObject) };
		}
	}

	/// <summary>
	/// Each wheel centre is 0.4 up with radius 0.4, so its bottom touches y 0 while the car is at
	/// the origin. The visible wheel is a sibling such as wflMesh, whose wheelbang points back at
	/// this collider.
	/// </summary>
	static WheelCollider Wheel(string name, GameObject body, float x, float z)
	{
		WheelCollider wheel = Add<WheelCollider>(name, body);
		wheel.transform.localPosition = new Vector3(x, 0.4f, z);
		wheel.radius = 0.4f;
		wheel.suspensionDistance = 0.2f;
		Add<wheelbang>(name + "Mesh", body).CorrespondingCollider = wheel;
		return wheel;
	}

	/// <summary>
	/// A stage cube is a trigger box; a command such as "enter Car cube1" passes this collider to
	/// Car's OnTriggerEnter.
	/// </summary>
	static StopCube Cube(string name, GameObject stage, float z)
	{
		StopCube cube = Add<StopCube>(name, stage);
		cube.transform.localPosition = new Vector3(0, 0.5f, z);
		cube.gameObject.AddComponent<Renderer>();
		Box(cube.gameObject, 1, 1, 1).isTrigger = true;
		return cube;
	}
}

/*
 * Runs one driving level: it ties the touch buttons to the car's wheel colliders, counts down the
 * shared game time, switches between three cameras, drives brake and turn lights and the engine
 * sound, and turns a dial to follow the fork scrollbar. Start hooks the events, sets up the follow
 * camera, starts the music, hands this level's star thresholds to GameData and clears the round
 * flags. Update then works each frame from the GameData flags that the menus and obstacles set.
 */
using UnityEngine;

public class GameMain : MonoBehaviour
{
	public Car carTarget;
	
	public tk2dTextMesh Timetext;
	
	public tk2dButton gasButton;
	
	public tk2dButton breakeButton;
	
	public bool inAttachTrariler = false;
	
	public tk2dUIToggleButton TierodButton;
	
	public tk2dUIToggleButton changeViewButton;
	
	/// <summary>
	/// Cycles 1, 2, 3; it starts at 3 to match the god camera that Start enables.
	/// </summary>
	private int viewIndex;
	
	public tk2dUIToggleButton stopButton;
	
	public tk2dUIManager uiManager;
	
	public GameObject winMenu;
	
	public StopMenu stopMenu;
	
	public Camera fistCamera;
	
	public Camera forkCamera;
	
	public CameraFollow godCamera;
	
	public AudioSource bgmSound;
	
	public float time=100;
	
	private Color aphaColor = new Color(1f,1f,1f,0.6f);
	
	private Color lightColor = new Color(1f,1f,1f,1f);
	
	
	//添加叉车底部的控件
	public PanCtrl pan;
	
	public tk2dSprite forkControlSprite; 
	
	public tk2dUIScrollbar forkScrollbar;
	
	public tk2dUIItem forkScrollItem;
	
	private Vector3 forkButtonRotate;
	
	public GameObject forkControlCenter;
	
	public int winGold = 20;
	
	public int winGilver = 10;
	
	public int winCopper = 5;
	
	public GameObject loadingPlayerPrefs;
	
	bool isMotoSoundPlaying = false;
	
	private static GameMain instance = null;
	
	void Awake ()
	{
		instance = this;
	}
	
	public static GameMain GetInstance ()
	{
		return instance;
	}
	// Use this for initialization
	void Start ()
	{
		viewIndex = 3;
		carTarget = Car.GetInstance ();
		
		// Keeps the x and z of the rigidbody's centre of mass and moves it down to local y -1.
		carTarget.rigidbody.centerOfMass = new Vector3 (carTarget.rigidbody.centerOfMass.x, -1, carTarget.rigidbody.centerOfMass.z);
		
		gasButton.ButtonUpEvent += OnGasUp;
		
		gasButton.ButtonDownEvent += OnGasDown;
		
		breakeButton.ButtonUpEvent += OnBreakUp;
		
		breakeButton.ButtonDownEvent += OnBreakDown;
		
		forkScrollItem.OnDown += OnForkControlDown;
		
		forkScrollItem.OnRelease += OnForkControlUp;
		
		forkControlSprite.color = aphaColor;
		
		forkButtonRotate = Vector3.zero;
		
		changeViewButton.OnToggle += ChangeView;
		
		stopButton.OnToggle += StopGame;
		
		gasButton.gameObject.GetComponent<tk2dSprite> ().color = aphaColor;
		breakeButton.gameObject.GetComponent<tk2dSprite> ().color = aphaColor;
		
		TierodButton.offStateGO.GetComponent<tk2dSprite> ().color = aphaColor;
		TierodButton.onStateGO.GetComponent<tk2dSprite> ().color = aphaColor;
		
		godCamera.target = carTarget.gameObject;
		godCamera.godPoint = carTarget.godPoint;
		godCamera.changeValue = 5f;
		godCamera.isGod = true;
		godCamera.SetIn ();
		
		fistCamera = carTarget.fistCamera;
		forkCamera = carTarget.forkCamera;
		
		godCamera.enabled = true;
		fistCamera.enabled = false;
		
		if (GameData.isOnBgm) {
			
			bgmSound.volume = GameData.bgmValue;
			
			bgmSound.loop = true;
			
			bgmSound.Play ();
		}
		
		if (carTarget.rightLight != null) {
			carTarget.rightLight.enabled = false;
			carTarget.leftLight.enabled = false;
		}
		// The star thresholds come from this level's inspector values, so GameWinMenu grades
		// against them. Reset then clears any win, loss or pause left over from the previous
		// round.
		GameData.winGold = winGold;
		GameData.winGilver = winGilver;
		GameData.winCopper = winCopper;
		GameData.Reset ();
		
		GameData.loadingPlayerPrefs = loadingPlayerPrefs;
		
		//调整游戏时间
		
		if (GameData.currentLevel < 6) {
			GameData.gameTime = 160;
			} else if (GameData.currentLevel < 11) {
			GameData.gameTime = 200;
			} else if (GameData.currentLevel < 16) {
			GameData.gameTime = 250;
			} else {
			GameData.gameTime = 300;
		}
	}
	
	private void StopGame (tk2dUIToggleButton obj)
	{
		// The menu shows when the toggle reads off after the press and hides when it reads on.
		if (!stopButton.IsOn) {
			
			stopMenu.Show ();
			
			} else {
			
			stopMenu.Hide ();
			
		}
		
	}
	
	private void ChangeView (tk2dUIToggleButton obj)
	{
		// Advances the view as 3 to 1, 1 to 2 and 2 to 3. View 1 is the first-person camera, view
		// 3 is the god camera and view 2 is the fork camera. Only the fork camera's component is
		// toggled, never its object.
		viewIndex = viewIndex % 3 + 1;
		
		if (viewIndex == 1) {
			fistCamera.enabled = true;
			fistCamera.gameObject.active = true;
			godCamera.enabled = false;
			godCamera.gameObject.active = false;
			forkCamera.enabled = false;
			
			} else if (viewIndex == 3) {
			
			godCamera.enabled = true;
			godCamera.gameObject.active = true;
			fistCamera.enabled = false;
			fistCamera.gameObject.active = false;
			forkCamera.enabled = false;
			
			} else {
			
			forkCamera.enabled = true;
			fistCamera.enabled = false;
			fistCamera.gameObject.active = false;
			godCamera.enabled = false;
			godCamera.gameObject.active = false;
			
		}
	}
	
	void OnGasDown (tk2dButton soure)
	{
		gasButton.gameObject.GetComponent<tk2dSprite> ().color = lightColor;

		// When TierodButton is off, the torque on both front wheels is negated to reverse the car;
		// with a maxMoto of 50 that gives -50.
		int rate = 1;

		if (!TierodButton.IsOn) {

			rate = -1;

		}

		carTarget.wfr.motorTorque = rate * carTarget.maxMoto;

		carTarget.wfl.motorTorque = rate * carTarget.maxMoto;

		// The flag keeps the engine sound from restarting on every press; it clears only once the
		// sound has faded out in Update. With sound off in the settings it does not start.
		if (!isMotoSoundPlaying && GameData.isOnSound) {

			carTarget.motoSound.Play ();

			isMotoSoundPlaying = true;

		}

	}
	
	/// <summary>
	/// Zeroing the torque makes Update take its braking branch, which applies brake torque and
	/// fades the engine sound out.
	/// </summary>
	void OnGasUp (tk2dButton soure)
	{
		gasButton.gameObject.GetComponent<tk2dSprite> ().color = aphaColor;
		carTarget.wfr.motorTorque = 0;
		
		carTarget.wfl.motorTorque = 0;
	}
	
	void OnBreakDown (tk2dButton soure)
	{
		// Update lights the brake lights by comparing against the literal 100, so the two values
		// must stay equal.
		carTarget.nowCarBreakToque = 100;
		breakeButton.gameObject.GetComponent<tk2dSprite> ().color = lightColor;
	}
	
	void OnBreakUp (tk2dButton soure)
	{
		carTarget.nowCarBreakToque = carTarget.carBreakToque;
		breakeButton.gameObject.GetComponent<tk2dSprite> ().color = aphaColor;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameData.isGameOver) {
			
			bgmSound.Stop ();
		}
		
		if (GameData.isWin) {
			
			bgmSound.Stop ();
		}
		
		// The countdown runs only while the round is not paused, won or lost. The text truncates
		// to whole seconds and never shows less than 0, but gameTime itself can go below 0, and
		// GameOverMenu watches for that.
		if (!GameData.isStop && !GameData.isWin && !GameData.isGameOver) {
			
			GameData.gameTime -= Time.deltaTime;
			
			int time = (int)GameData.gameTime;
			
			if (time < 0) {
				time = 0;
			}
			
			Timetext.text = "Time:" + time.ToString () + "s";
			
			Timetext.Commit ();
		}
		
		// Touch steering scales the wheel angle by pan.angle / 360; a pan.angle of 90 with a
		// maxSteer of 30 gives 7.5. On PC the negated keyboard axis then overwrites this, so an
		// axis value of 1 gives -maxSteer.
		carTarget.wfl.steerAngle = pan.angle / 360f * carTarget.maxSteer;
		carTarget.wfr.steerAngle = pan.angle / 360f * carTarget.maxSteer;
		
		if (GameData.isPC) {
			
			carTarget.wfl.steerAngle = -Input.GetAxis ("Horizontal") * carTarget.maxSteer;
			carTarget.wfr.steerAngle = -Input.GetAxis ("Horizontal") * carTarget.maxSteer;
		}
		
		
		
		
		// Both lights come on while braking. When the motor torque is forward, a steer above 5
		// degrees leaves only the right light on and below -5 leaves only the left, and this
		// overrides the brake result.
		if (carTarget.leftLight != null) {
			
			
			if (carTarget.nowCarBreakToque == 100) {
				
				carTarget.leftLight.enabled = true;
				carTarget.rightLight.enabled = true;
				
				} else {
				carTarget.leftLight.enabled = false;
				carTarget.rightLight.enabled = false;

			}
			
			if (carTarget.wfl.motorTorque > 0f) {

				if (carTarget.wfl.steerAngle > 5f) {
					
					carTarget.rightLight.enabled = true;
					
					carTarget.leftLight.enabled = false;
					
				}
				
				if (carTarget.wfl.steerAngle < -5f) {
					
					carTarget.rightLight.enabled = false;
					
					carTarget.leftLight.enabled = true;
					
				}
				
			}
			
		}
		
		
		// With no drive torque, all four wheels get the current brake torque. The engine pitch
		// falls by 0.01 per frame down to 0.5, and the volume falls by 0.01 per frame; once it is
		// at or below 0.01 the sound stops and the flag clears, so the next gas press plays it
		// again. Both rates depend on frame rate, so a volume of 1 takes about 100 frames to reach
		// silence.
		if (carTarget.wfr.motorTorque == 0f) {
			
			carTarget.wfl.brakeTorque = carTarget.nowCarBreakToque;
			
			carTarget.wfr.brakeTorque = carTarget.nowCarBreakToque;
			
			carTarget.wbl.brakeTorque = carTarget.nowCarBreakToque;

			carTarget.wbr.brakeTorque = carTarget.nowCarBreakToque;
			
			if (carTarget.motoSound.pitch > 0.5f) {

				carTarget.motoSound.pitch = carTarget.motoSound.pitch - 0.01f;

			}
			
			if (carTarget.motoSound.volume > 0.01f) {

				carTarget.motoSound.volume = carTarget.motoSound.volume - 0.01f;

				} else {

				carTarget.motoSound.volume = 0f;

				isMotoSoundPlaying = false;

				carTarget.motoSound.Stop ();

			}
			
			} else {
			
			// While driving, the brakes are released and the pitch rises toward 0.95 and the
			// volume toward soundValue, each by 0.01 per frame.
			carTarget.wfl.brakeTorque = 0f;
			
			carTarget.wfr.brakeTorque = 0f;
			
			carTarget.wbl.brakeTorque = 0f;
			
			carTarget.wbr.brakeTorque = 0f;
			
			if (carTarget.motoSound.pitch < 0.95f) {

				carTarget.motoSound.pitch = carTarget.motoSound.pitch + 0.01f;

			}
			
			if (carTarget.motoSound.volume < GameData.soundValue) {

				carTarget.motoSound.volume = carTarget.motoSound.volume + 0.01f;

			}
			
		}
		
		
		// Maps the scrollbar value onto the dial's z rotation from 30 down to -30; a value of 0.5
		// gives 0.
		forkButtonRotate.z = 30f - forkScrollbar.Value * 60;

		forkControlCenter.transform.localRotation = Quaternion.Euler (forkButtonRotate);
		
	}
	
	void OnForkControlDown ()
	{
		Car.GetInstance().BeginRaiseOrDownFork();
		forkControlSprite.color = lightColor;
	}
	
	void OnForkControlUp ()
	{
		Car.GetInstance().StopRaiseOrDownFork();
		forkControlSprite.color = aphaColor;
		// On release the scrollbar is snapped to the car's currentForkPositionPercent, so the dial
		// follows the fork rather than the finger.
		forkScrollbar.Value=carTarget.currentForkPositionPercent;
		
	}
	
	void OnGUI ()
	{
		
	}
}

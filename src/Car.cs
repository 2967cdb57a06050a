/*
 * Drives a fork toward the height chosen on the game's fork scrollbar while fork movement is on,
 * and declares the level won once every tagged cargo reports itself unloaded. BeginRaiseOrDownFork
 * and StopRaiseOrDownFork switch movement on and off. Update plays the lift sound while the fork
 * travels and spawns the win menu under the UI root.
 */
using UnityEngine;

public class Car : MonoBehaviour {

	public float maxSteer=30.0f;
	public float maxMoto =10.0f;
	public float carBreakToque =5.0f;
	public WheelCollider wfl;
	public WheelCollider wfr;
	public WheelCollider wbl;
	public WheelCollider wbr;
	public Light rightLight;
	public Light leftLight;
	public float nowCarBreakToque;
	public AudioSource motoSound;
	public GameObject godPoint;

	public Camera fistCamera;

	public GameObject forkGameObject;
	public Vector2 forkLimit;

	public AudioSource liftSound;



	#region isMyUsage
	//0 ---stop 1---raise  -1 ---down
	public int forkMoveDirection;
	public float forkMoveSpeed;


	public bool forkInMoving;
	public float currentForkPositionPercent;

	public float destinationPercent;

	public Camera forkCamera;

	public GameObject[] cargos;
	public CargoControl[] cargoControls;
	#endregion


	
	
	static Car instance;
	public static Car GetInstance()
	{
		return instance;
	}
	void Awake()
	{
		gameObject.name="Car";
		instance=this;
		// Each object tagged Cargo is paired by index with its CargoControl, and the win check in
		// Update reads these.
		cargos=GameObject.FindGameObjectsWithTag("Cargo");
		if(cargos.Length>0)
		{
			cargoControls=new CargoControl[cargos.Length];
			for(int i =0;i<cargos.Length;i++)
			{
				cargoControls[i]=cargos[i].GetComponent<CargoControl>();
			}
		}
		liftSound.mute=!GameData.isOnSound;
	}

	// Use this for initialization
	void Start () {
		nowCarBreakToque = carBreakToque;
		forkMoveDirection=0;
		forkLimit.x=forkGameObject.transform.localPosition.y;
		// The fork's travel is 1.5 units above its starting local height.
		forkLimit.y=forkLimit.x+1.5f;
		forkInMoving=false;


	}
	
	
	// Update is called once per frame
	void Update () {
		destinationPercent=GameMain.GetInstance().forkScrollbar.Value;
		if(forkInMoving)
		{
			// This is the height as a fraction of the travel: with forkLimit.x of 0.2, a local y
			// of 0.95 gives (0.95-0.2)/1.5 = 0.5.
			currentForkPositionPercent=(forkGameObject.transform.localPosition.y-forkLimit.x)/1.5f;

			// The 0.01 dead band stops the fork from hunting around the target and lets the sound
			// stop once it is close.
			if(destinationPercent>currentForkPositionPercent+0.01f)
			{
				forkMoveDirection=1;
				if(!liftSound.isPlaying)
				{
					liftSound.Play();
				}
			}
			else if(destinationPercent<currentForkPositionPercent-0.01f)
			{
				forkMoveDirection=-1;
				if(!liftSound.isPlaying)
				{
					liftSound.Play();
				}
			}
			else
			{
				if(liftSound.isPlaying)
				{
					liftSound.Stop();
				}
				forkMoveDirection=0;
			}


			if(forkMoveDirection==1)
			{
				// Moves a fixed forkMoveSpeed along local z each frame, but only while the step
				// keeps local y below the upper limit.
				if(forkMoveSpeed+forkGameObject.transform.localPosition.y<forkLimit.y)
				{
					forkGameObject.transform.Translate(0,0,forkMoveSpeed,Space.Self);
				}
				
				
			}
			else if (forkMoveDirection==-1)
			{
				if(-forkMoveSpeed+forkGameObject.transform.localPosition.y>forkLimit.x)
				{
					forkGameObject.transform.Translate(0,0,-forkMoveSpeed,Space.Self);
				}
				
			}
			else
			{
				
			}
		}
		else if(liftSound.isPlaying)
		{
			liftSound.Stop();
		}

		if(!GameData.isWin&&!GameData.isGameOver)
		{
			// The loop breaks at the first cargo not yet unloaded, so the last index is reached
			// only when all are unloaded.
			for(int i=0;i<cargoControls.Length;i++)
			{
				if(!cargoControls[i].unloaded)
				{
					break;
				}
				if(i==cargoControls.Length-1)
				{
					GameData.isStop = true;
					GameData.isWin = true;
					GameObject UIRoot = GameObject.Find("tk2dUIManager");
					GameObject obj = (GameObject)Instantiate(Resources.Load("Prefab/WinMenu"));
					obj.transform.parent = UIRoot.transform;
				}

			}



		}





	}
	#region ISMyUsage
	public void BeginRaiseOrDownFork()
	{
		forkInMoving=true;

	}
	public void StopRaiseOrDownFork()
	{
		forkInMoving=false;
	}




	#endregion
}

/*
 * Detects a finished park. Once both StopCube zones have held the same vehicle root for over half
 * a second and the game is not over, it compares the vehicle's yaw with this object's yaw. If they
 * differ by less than 20 degrees, it marks the win and the pause in GameData and spawns the
 * WinMenu prefab under the tk2dUIManager object. winOver stops this from firing twice.
 */
using UnityEngine;

public class StopStage : MonoBehaviour {
	public StopCube cube1;
	public StopCube cube2;

    public bool isShowCube = false;

    bool winOver = false;

    string notice;

	// Use this for initialization
	void Start () {
        if (isShowCube == false)
        {
            cube2.renderer.enabled = false;
            cube1.renderer.enabled = false;
            
        }        
	}
	
	// Update is called once per frame
	void Update () {
        if (!winOver)
            if (!GameData.isGameOver)
                if (cube1.time > 0.5f)
                    if (cube2.time > 0.5f)
                        if (cube1.hitObject == cube2.hitObject)
                        {
                            float angleDifference = Mathf.Abs(transform.eulerAngles.y - cube2.hitObject.transform.eulerAngles.y);

                            // Both ends of the 0–360 wrap count as aligned. For example, yaws of
                            // 350 and 5 differ by 345, which passes.
                            if (angleDifference < 20 || angleDifference > 340)
                            {
                                
                                winOver = true;
                                GameData.isStop = true;
                                GameData.isWin = true;
   
                                GameObject tk2dUIobject = GameObject.Find("tk2dUIManager");
                                GameObject winMenu = (GameObject)Instantiate(Resources.Load("Prefab/WinMenu"));
                                winMenu.transform.parent = tk2dUIobject.transform ;
                                
                            }
                        }

	}

}

/*
 * Runs the level-select screen, where the pages sit in a row under pagesParent and iTween eases
 * the parent to x = -pageInterval * currentPage. Dragging moves the parent directly and sets
 * currentPage to the page nearest world x 0. On release, a quick flick changes the page and
 * anything else snaps back. A row of dots mirrors currentPage, and the play button loads the
 * Loading scene once.
 */
using UnityEngine;

public class ChooseLevelControl : MonoBehaviour {

	//吉祥物小圆点
	public tk2dSprite[] dots;
	public int currentDot;
	
	//pages
	public GameObject[] pages;
	public GameObject pagesParent;
	int currentPage;

	//滑动
	Vector3 begin;
	Vector3 tempPos;

	bool isTouch;

	#region 按键
	public tk2dUIItem b_Goback;

	//点击
	public tk2dUIItem b_play;

	public tk2dUIItem b_prePage;
	public tk2dUIItem b_nextPage;

	public float pageInterval=3.5f;

	#endregion 按键

	public GameObject loadingPlayerPrefs;

	LevelButtonControl currentLevelButton;
	float deltaTime=0.05f;

	int interval=100;

	public bool isEnable;
	static ChooseLevelControl instance;

	public static ChooseLevelControl GetInstance()
	{
	    return instance;
	}


	#region 事件委托
	/// <summary>
	/// Handlers are added here and removed in OnDisable, so enabling the object again does not
	/// attach them twice.
	/// </summary>
	void OnEnable()
	{
		b_Goback.OnClick += GameData.LoadStartSurface;
		b_play.OnClick+=OnPlay;
		b_prePage.OnClick+=PrePage;
		b_nextPage.OnClick+=NextPage;


	}

	void OnDisable()

	{
		b_Goback.OnClick -= GameData.LoadStartSurface;
		b_play.OnClick-=OnPlay;
		b_prePage.OnClick-=PrePage;
		b_nextPage.OnClick-=NextPage;

	}
	#endregion

	void Awake()
	{

		instance = this;

	}
	// Use this for initialization
	void Start () {
		iTween.Init (pagesParent);
		isEnable = true;
		GameData.loadingPlayerPrefs = loadingPlayerPrefs;




		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.volume = GameData.bgmValue;
		// A zero duration places the pages at the starting page at once.
		iTween.MoveTo(pagesParent, new Vector3(-pageInterval * currentPage, 0, 0), 0);
		// Dot 0 is left as it is, and the others get sprite 8.
		for(int i=1;i<dots.Length;i++)
		{
			dots[i].spriteId=8;
		}
		
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel("StartSurface");
		}
		if(Input.GetMouseButtonDown(0))
		{
			begin=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			tempPos=pagesParent.transform.position;
			isTouch=true;
			deltaTime=0;

		}
		if(isTouch)
		{
			// Stopping iTween each frame keeps a running tween from fighting the drag.
			iTween.Stop(pagesParent);
			pagesParent.transform.position=new Vector3(tempPos.x+(Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x),0,0);
			currentPage=GetCurrentPage();
			deltaTime+=Time.deltaTime;
			
		}
		if(Input.GetMouseButtonUp(0))
		{
			isTouch=false;
			// A press of at most 0.3 seconds that moved more than 0.5 world units is a flick:
			// rightward goes back a page and leftward goes forward.
			if(deltaTime<=0.3f)
			{
				float subValue;
				subValue=Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x;
				if(subValue>0.5f)
				{
					PrePage();
				}
				else if(subValue<-0.5f)
				{
					NextPage();
				}
				else
				{
					iTween.Stop(pagesParent);
					iTween.MoveTo(pagesParent, new Vector3(-pageInterval * currentPage, 0, 0), 1.2f);
				}
			}
			else
			{
				iTween.Stop(pagesParent);
				iTween.MoveTo(pagesParent, new Vector3(-pageInterval * currentPage, 0, 0), 1.2f);
			}
		}
		FreshCurrenDot();
		// Only the previous-page button shows away from page 0, and only the next-page button
		// shows on page 0.
		if(currentPage==0)
		{
			b_prePage.gameObject.SetActive(false);
			b_nextPage.gameObject.SetActive(true);
		}
		else
		{
			b_prePage.gameObject.SetActive(true);
			b_nextPage.gameObject.SetActive(false);
		}
	}

	private void NextPage()
	{
		if (currentPage < pages.Length-1)
		{
			currentPage++;
			iTween.MoveTo(pagesParent, new Vector3(-pageInterval * currentPage, 0, 0), 1.2f);
		}
	}

	private void PrePage()
	{
		if (currentPage >0)
		{
			currentPage--;
			iTween.MoveTo(pagesParent, new Vector3(-pageInterval * currentPage, 0, 0), 1.2f);
		}
	}
	
	private int GetCurrentPage()
	{
		float nearestDistance;
		int tempPage=0;
		// Picks the page whose world x is closest to zero, and ties keep the lower index.
		nearestDistance=Mathf.Abs(pages[0].transform.position.x);
		for(int i=1;i<pages.Length;i++)
		{
			if(nearestDistance>Mathf.Abs(pages[i].transform.position.x))
			{
				tempPage=i;
				nearestDistance=Mathf.Abs(pages[i].transform.position.x);
			}
		}
		return tempPage;
	}
	private void FreshCurrenDot()
	{
		if(currentDot!=currentPage)
		{
			dots[currentDot].spriteId=8;
			currentDot=currentPage;
			dots[currentDot].spriteId=6;
		}
	}

	void OnGUI()
	{

	}
	public void OnPlay()
	{
		// isEnable stops repeated clicks from loading the scene again.
		if(isEnable)
		{
			Application.LoadLevel("Loading");
			isEnable = false;
		}
	}

	public void FreshCurrentLevel(LevelButtonControl newLevelButton)
	{
		// Only one level button shows its clamp: the previous one is hidden before the new one is
		// stored.
		if(currentLevelButton!=null)
		{
			currentLevelButton.HideClamp();
			Debug.Log("FreshCurrentLevel");
		}

		currentLevelButton=newLevelButton;
	}
}

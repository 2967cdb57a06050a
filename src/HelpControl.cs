/*
 * Runs a swipeable help screen by moving the parent of all pages along x. While the pointer is
 * held, the parent follows the drag and the nearest page is tracked. On release, a quick swipe
 * steps one page and anything else snaps to the nearest page. The arrow buttons step one page, and
 * each frame the page dots and the arrow visibility follow currentPage. Escape returns to the
 * start screen.
 */
using UnityEngine;

/// <summary>
/// Help control.
/// </summary>
public class HelpControl : MonoBehaviour
{
	/// <summary>
	/// The help pages.
	/// </summary>
	public GameObject[] helpPages;

	/// <summary>
	/// The pages parent.
	/// </summary>
	public GameObject pagesParent;
	
	/// <summary>
	/// The b_goback.
	/// </summary>
	public tk2dUIItem b_Goback;

	/// <summary>
	/// The b_pre page.
	/// </summary>
	public tk2dUIItem b_prePage;

	/// <summary>
	/// The b_next page.
	/// </summary>
	public tk2dUIItem b_nextPage;

	/// <summary>
	/// The dots.
	/// </summary>
	public tk2dSprite[] dots;
	
	/// <summary>
	/// The is touch.
	/// </summary>
	private bool isTouch;

	/// <summary>
	/// The current dot.
	/// </summary>
	public int currentDot;

	/// <summary>
	/// The current page.
	/// </summary>
	private int currentPage;

	/// <summary>
	/// The delta time.
	/// </summary>
	private float deltaTime;

	/// <summary>
	/// The page interval.
	/// </summary>
	public float pageInterval = 3.5f;
	
	/// <summary>
	/// The begin.
	/// </summary>
	private Vector3 begin;

	/// <summary>
	/// The temp position.
	/// </summary>
	private Vector3 tempPos;

	public static bool scaleFlag=false;

	void OnEnable(){
		
		b_Goback.OnClick += GameData.LoadStartSurface;
		
		b_prePage.OnClick += PrePage;
		
		b_nextPage.OnClick += NextPage;

	}

	void OnDisable(){
		
		b_Goback.OnClick -= GameData.LoadStartSurface;
		
		b_prePage.OnClick -= PrePage;
		
		b_nextPage.OnClick -= NextPage;
		
	}
	// Use this for initialization
	void Start ()
	{
		// Camera.main's audio source follows the music on/off setting and volume.
		Camera.main.audio.mute=!GameData.isOnBgm;
		
		Camera.main.audio.volume=GameData.bgmValue;
		
		// Every dot except the first gets sprite id 8, the id FreshCurrenDot gives non-current
		// dots; dot 0 starts as the current one.
		for(int i=1;i<dots.Length;i++){
			
			dots[i].spriteId = 8;
			
		}
		
	}

	// Update is called once per frame
	void Update ()
	{
		
		if (Input.GetKeyUp (KeyCode.Escape)) {
			
			GameData.LoadStartSurface ();
			
		}
		
		// A press stops any snap tween and records the pointer's world position and the parent's
		// position. It also restarts the timer that tells a flick from a drag.
		if (Input.GetMouseButtonDown (0)) {
			
			iTween.Stop (pagesParent);

			begin = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			tempPos = pagesParent.transform.position;
			
			isTouch = true;
			
			deltaTime = 0;

		}
		
		if (isTouch) {
			
			// The parent's x follows the pointer's offset from where the press began, while y and
			// z are forced to 0. currentPage is recomputed on every drag frame.
			pagesParent.transform.position = new Vector3 (tempPos.x + (Camera.main.ScreenToWorldPoint (Input.mousePosition).x - begin.x), 0, 0);
			
			
			
			currentPage = GetCurrentPage ();
			
			deltaTime += Time.deltaTime;

		}
		
		if (Input.GetMouseButtonUp (0)) {
			
			isTouch = false;
			
			// A release within 0.3 s of the press that has moved more than 0.5 world units steps
			// one page; a rightward swipe goes back. Any other release snaps to -pageInterval ×
			// currentPage over 1.2 s, so page 2 with the default 3.5 goes to -7.
			if (deltaTime <= 0.3f) {

				float temp = Camera.main.ScreenToWorldPoint (Input.mousePosition).x - begin.x;
				
				if (temp > 0.5f) {
					
					PrePage ();

					} else if (temp < -0.5f) {
					
					NextPage ();

					} else {
					
					iTween.Stop (pagesParent);
					
					iTween.MoveTo (pagesParent, new Vector3 (-pageInterval * currentPage, 0, 0), 1.2f);

				}

				} else {
				
				iTween.Stop (pagesParent);
				
				iTween.MoveTo (pagesParent, new Vector3 (-pageInterval * currentPage, 0, 0), 1.2f);

			}
		}
		
		FreshCurrenDot();
		
		
		// The arrows hide at the ends, so no arrow points past the first or last page.
		if (currentPage == 0) {

			b_prePage.gameObject.SetActive (false);

			} else {

			b_prePage.gameObject.SetActive (true);

		}

		if (currentPage == helpPages.Length - 1) {

			b_nextPage.gameObject.SetActive (false);

			} else {

			b_nextPage.gameObject.SetActive (true);

		}

	}


	/// <summary>
	/// Clamps at the last page but still tweens, so a press there re-snaps the current page.
	/// </summary>
	private void NextPage ()
	{
		if (currentPage < helpPages.Length - 1) {

			currentPage++;

		}

		iTween.Stop (pagesParent);

		iTween.MoveTo (pagesParent, new Vector3 (-pageInterval * currentPage, 0, 0), 1.2f);
		
	}

	private void PrePage ()
	{
		if (currentPage > 0) {

			currentPage--;

		}

		iTween.Stop (pagesParent);

		iTween.MoveTo (pagesParent, new Vector3 (-pageInterval * currentPage, 0, 0), 1.2f);
		
	}


	/// <summary>
	/// Returns the index of the page whose world x is nearest 0; a tie keeps the lower index. At
	/// least one page must exist.
	/// </summary>
	private int GetCurrentPage ()
	{
		
		float nearestDistance = Mathf.Abs (helpPages [0].transform.position.x);
		
		int result = 0;
		
		for (int i = 1; i < helpPages.Length; i++) {
			
			if (nearestDistance > Mathf.Abs (helpPages [i].transform.position.x)) {
				
				result = i;
				
				nearestDistance = Mathf.Abs (helpPages [i].transform.position.x);
				
			}
		}
		return result;
	}
	
	/// <summary>
	/// When the page changes, it gives the old dot sprite 8 and the new dot sprite 6. dots needs an
	/// entry for every page index.
	/// </summary>
	private void FreshCurrenDot ()
	{
		if(currentDot!=currentPage){

			dots[currentDot].spriteId = 8;
		
			currentDot = currentPage;
		
			dots[currentDot].spriteId = 6;

		}

	}


}

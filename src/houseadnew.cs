/*
 * Shows a remotely served banner. Start renames an ancestor four levels up and starts a coroutine
 * that requests the banner data and splits the reply on "-vg-". The second piece is kept as the
 * click link base, and the third is downloaded as the image. The image becomes tempmat's main
 * texture, which a newly added NGUI UITexture uses. A click requests the link base with a givelink
 * flag and opens the returned text as a URL.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Interaction/Button")]
public class houseadnew : MonoBehaviour {


	public int timer;
	public bool destroyads;

	//be sure set correct material when instantianting

	public Material tempmat;
	Texture2D bannerimg;
	string bannerurl;
	string bannerid="YOUR_BANNER_ID";


	bool loadedinfo;
	public int bwidth=200;
	public int bheight=166;

	float ratioscale;
	float newObjectWidth;
	float newObjectHeight;


	public float bxp=0.75f;
	public float byp=0.4f;

	void Start()
	{

		// The object needs at least four ancestors here, or this line throws on a null parent.
		gameObject.transform.parent.transform.parent.transform.parent.transform.parent.name = "housead";
		StartCoroutine (loadbanner ());
	}

	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() 
	{ 
		print("click"); 
		StartCoroutine (makeclick());
	}


		
	
	IEnumerator loadbanner()
	{
		print (" loadhttp://ads.example/md.request.php?s="+bannerid+"&o=YOUR_DEVICE_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		WWW www=new WWW("http://ads.example/md.request.php?s="+bannerid+"&o=YOUR_DEVICE_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		yield return www;

		// The reply must split into at least three pieces, or the index reads below throw and no
		// banner appears.
		string[] arr=www.text.Split(new string[]{"-vg-"},System.StringSplitOptions.None);
		bannerurl=arr[1];
		www=new WWW(arr[2]);
		// The texture starts at 300x250, and LoadImageIntoTexture resizes it to the downloaded
		// image.
		bannerimg=new Texture2D(300,250,TextureFormat.RGB24,false);

		yield return www;
		www.LoadImageIntoTexture(bannerimg);

	print ("start "+Screen.width);



	newObjectWidth=bwidth;
	newObjectHeight=bheight;


	loadedinfo = true;
	print("loadbanner");

		gameObject.AddComponent(typeof(UITexture));
		tempmat.mainTexture = bannerimg;
		gameObject.GetComponent<UITexture>().material = tempmat;
		gameObject.GetComponent<UITexture> ().shader=null;
	}


	IEnumerator makeclick()
	{
		WWW www=new WWW(bannerurl+"&givelink=1");
		yield return www;
		Application.OpenURL(www.text);
	}

	void OnDestroy()
	{
		print ("bye ads");
	}

}

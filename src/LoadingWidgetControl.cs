/*
 * Shows the loading screen. Start prepares an interstitial ad and zeroes the progress stripe's
 * width. After a three-second wait, the coroutine starts loading the scene named "Level" plus
 * GameData.currentLevel asynchronously. Each frame, Update sizes the stripe from the load progress
 * and cycles the loading sprite's width.
 */
using UnityEngine;
using System.Collections;

public class LoadingWidgetControl : MonoBehaviour {

    public Vector2 stripeDimensionsVector;
    public Vector2 loadingDimensionsVector;

    public tk2dTiledSprite stripe;
    public tk2dTiledSprite loading;

    public AsyncOperation loadingProcess;
	// Use this for initialization
    public float speed = 1;
	void Start () {
        AdmobAd.Instance().Init("YOUR_ADMOB_AD_UNIT_ID");
        AdmobAd.Instance().LoadInterstitialAd();

        stripeDimensionsVector = stripe.dimensions;
        stripeDimensionsVector.x = 0;

        loadingDimensionsVector = loading.dimensions;
        loadingDimensionsVector.x = 89;

        StartCoroutine(WaitAndLoadLevel());
        
	}

    IEnumerator WaitAndLoadLevel()
    {
        yield return new WaitForSeconds(3);

        loadingProcess = Application.LoadLevelAsync("Level" + GameData.currentLevel.ToString());
    }

	// Update is called once per frame
	void Update () {
        // Until the load begins, loadingProcess is null and progress reads 0. A progress of 0.5
        // gives a stripe 119 units wide.
        float progress = loadingProcess != null ? loadingProcess.progress : 0;
        Debug.Log(progress.ToString() + Time.deltaTime.ToString());
        stripeDimensionsVector.x = progress * 238;
        stripe.dimensions = stripeDimensionsVector;

        loadingDimensionsVector.x += speed;
        // The width grows by speed each frame and wraps from above 105 back to 89.
        if (loadingDimensionsVector.x > 105)
            loadingDimensionsVector.x = 89;
        loading.dimensions = loadingDimensionsVector;



	}


}

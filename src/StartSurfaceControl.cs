/*
 * Runs the start screen. Start stores the loading prefab in GameData and reads the saved audio
 * settings. The buttons, attached in OnEnable and detached in OnDisable, open the level chooser,
 * settings or help scenes, or call GameData.MoreGames. Each frame, Update quits on Escape and
 * pulses the play sprite's alpha between about 0.4 and 1.
 */
using UnityEngine;
using System.Collections;
public class StartSurfaceControl : MonoBehaviour
{
    public tk2dUIItem b_StartGame;
    public tk2dSprite playSprite;
    public tk2dUIItem b_MoreGame;
    public tk2dUIItem b_Setting;
    public tk2dUIItem b_Help;
    public GameObject loadingPlayerPrefs;


    private bool up = false;

    Color spriteColor = new Color(1, 1, 1, 1);
    public float aphaValue = 1;
    public float aphaSpeed = 0.01f;

    // Use this for initialization
    void Start()
    {
        GameData.loadingPlayerPrefs = loadingPlayerPrefs;

        ReadPlayerPrefs();
    }

    // Update is called once per frame
    void Update()
    {
        /*android 回退实现退出，其他平台Esc退出*/
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }


        // up tells whether the alpha is rising. The step is per frame, not per second, so at 0.01
        // a fade from 1 down to 0.4 takes about 60 frames, whatever the frame rate.
        if (up)
        {
            if (aphaValue < 1)
            {
                aphaValue += aphaSpeed;
            }
            else
            {
                up = false;
            }
        }
        else
        {
            if (aphaValue > 0.4f)
            {
                aphaValue -= aphaSpeed;
            }
            else
            {
                up = true;
            }

        }

        spriteColor.a = aphaValue;
        playSprite.color = spriteColor;
    }


    void OnEnable()
    {
        b_StartGame.OnClick += StartGame;
        b_MoreGame.OnClick += GameData.MoreGames;
        b_Setting.OnClick += Setting;
        b_Help.OnClick += OnHelp;
    }
    void OnDisable()
    {
        b_StartGame.OnClick -= StartGame;
        b_MoreGame.OnClick -= GameData.MoreGames;
        b_Setting.OnClick -= Setting;
        b_Help.OnClick -= OnHelp;
    }

    void StartGame()
    {
        // A delay of 0 seconds is passed, so the chooser loads without a timed wait.
        StartCoroutine(WaitAndLoadChooseLevel(0));
    }

    public IEnumerator WaitAndLoadChooseLevel(float sec)
    {
        yield return new WaitForSeconds(sec);
        Application.LoadLevel("ChooseLevel");
    }

    void Setting()
    {
        Application.LoadLevel("Setting");
    }


    void OnHelp()
    {
        Debug.Log("Help");
        Application.LoadLevel("Help");
    }

    void Quit()
    {
        Debug.Log("Quit");
        Application.Quit();
    }

    void ReadPlayerPrefs()
    {
        // isPC is only cleared here, on Android; other platforms keep GameData's starting value.
        if (Application.platform == RuntimePlatform.Android)
            GameData.isPC = false;


        if (Application.systemLanguage == SystemLanguage.English)
            GameData.isEnglisgVersion = true;
        else
            GameData.isEnglisgVersion = true;

        // Missing keys default to 1, so a first run has both sound and music on. Any saved value
        // above 0 counts as on.
        GameData.soundValue = PlayerPrefs.GetFloat("SoundValue", 1);
        if (GameData.soundValue > 0)
        {
            GameData.isOnSound = true;
        }
        else
        {
            GameData.isOnSound = false;
        }


        GameData.bgmValue = PlayerPrefs.GetFloat("BgmValue", 1);
        if (GameData.bgmValue > 0)
        {
            GameData.isOnBgm = true;
        }
        else
        {
            GameData.isOnBgm = false;
        }

        // Applies the music setting at once, which needs a main camera carrying an AudioSource.
        Camera.main.audio.mute = !GameData.isOnBgm;
        Camera.main.audio.volume = GameData.bgmValue;
    }

    /// <summary>
    /// Writes BgmValue as 1 or 0 from isOnBgm, the same format read back above.
    /// </summary>
    void SaveBgmSetting()
    {
        if (GameData.isOnBgm)
        {
            GameData.bgmValue = 1;
            PlayerPrefs.SetFloat("BgmValue", GameData.bgmValue);
        }
        else
        {
            GameData.bgmValue = 0;
            PlayerPrefs.SetFloat("BgmValue", GameData.bgmValue);
        }
    }
}

/*
 * Runs the settings screen. Two toggle buttons flip the sound and music flags in GameData, save
 * them to PlayerPrefs as 1 or 0, and show or hide each toggle's "on" sprite. The music toggle also
 * sets mute and volume on the main camera's AudioSource. The back button or the Escape key returns
 * to the start screen. Click handlers are attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;

public class SettingControl : MonoBehaviour
{
    public tk2dUIItem sound;
    public tk2dSprite soundOn;

    public tk2dUIItem Bgm;
    public tk2dSprite BgmOn;

    Vector2 begin;



    public tk2dUIItem b_Goback;
    void OnEnable()
    {
        b_Goback.OnClick += GameData.LoadStartSurface;

        sound.OnClick += SetSoundState;
        Bgm.OnClick += SetBGMState;
    }

    void OnDisable()
    {
        b_Goback.OnClick -= GameData.LoadStartSurface;

        sound.OnClick -= SetSoundState;
        Bgm.OnClick -= SetBGMState;
    }

    /// <summary>
    /// Both indicators are refreshed from the current GameData flags, then bgmValue is forced to 1.
    /// Mute still follows isOnBgm, so music stays silent when the flag is off.
    /// </summary>
    void Start()
    {
        SetPointer(true);
        SetPointer(false);
        GameData.bgmValue = 1;
        Camera.main.audio.mute = !GameData.isOnBgm;
        Camera.main.audio.volume = GameData.bgmValue;

    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameData.LoadStartSurface();
        }

    }

    void OnGUI()
    {

    }


    /// <summary>
    /// isSound selects which indicator to refresh; only the music branch touches the AudioSource.
    /// </summary>
    void SetPointer(bool isSound)
    {
        if (isSound)
        {
            if (GameData.isOnSound)
            {
                soundOn.renderer.enabled = true;
            }
            else
            {
                soundOn.renderer.enabled = false;
            }
        }
        else
        {
            if (GameData.isOnBgm)
            {
                BgmOn.renderer.enabled = true;
            }
            else
            {
                BgmOn.renderer.enabled = false;
            }
            Camera.main.audio.mute = !GameData.isOnBgm;
            Camera.main.audio.volume = GameData.bgmValue;
        }
    }

    /// <summary>
    /// Only 1 or 0 is saved. StartSurfaceControl reads BgmValue back and treats any value above 0
    /// as on.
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

    void SaveSoundSetting()
    {
        if (GameData.isOnSound)
        {
            GameData.soundValue = 1;
            PlayerPrefs.SetFloat("SoundValue", GameData.soundValue);
        }
        else
        {
            GameData.soundValue = 0;
            PlayerPrefs.SetFloat("SoundValue", GameData.soundValue);
        }
    }

    void SetSoundState()
    {
        GameData.SetSound(!GameData.isOnSound);
        SetPointer(true);
        SaveSoundSetting();
    }

    /// <summary>
    /// The order matters: SaveBgmSetting sets bgmValue from the new flag before that value is
    /// applied as the volume.
    /// </summary>
    void SetBGMState()
    {
        GameData.isOnBgm = !GameData.isOnBgm;
        Camera.main.audio.mute = !GameData.isOnBgm;
        SaveBgmSetting();
        Camera.main.audio.volume = GameData.bgmValue;
        SetPointer(false);
    }
}

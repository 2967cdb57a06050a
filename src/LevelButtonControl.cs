/*
 * Drives one level-select button. In Start it parses the level number from the button object's
 * name and reads the saved grade for that level from PlayerPrefs. From the grade it chooses which
 * stars are lit and whether the button is unlocked. Unlocking hooks LoadLevel to the button's
 * click; LoadLevel reports the selection to ChooseLevelControl, records it in
 * GameData.currentLevel and shows the clamp marker. Level 1 selects itself at start, and every
 * other button starts with its clamp hidden.
 */
using UnityEngine;
 
public class LevelButtonControl : MonoBehaviour {
	public tk2dUIItem button;
	public tk2dSprite lockLevel;
	public tk2dSprite one;
	public tk2dSprite ten;
	public tk2dSprite star1;
    public tk2dSprite star2;
    public tk2dSprite star3;
    public tk2dSprite clamp;

    /// <summary>
    /// Both stay -1 until Start fills them. A grade of -1 also means there is no saved record,
    /// because that is the PlayerPrefs default used below.
    /// </summary>
    int level = -1;
    int grade = -1;

	// Use this for initialization
	void Start () {
        
        // Every character after the seventh is taken as the number, so a name like "Button_12"
        // gives 12. A shorter name, or a suffix that is not all digits, throws here.
        level = System.Convert.ToInt32(button.name.Substring(7));
        

        if (GameData.isDebugVersioin)
            grade = PlayerPrefs.GetInt("DebugLevel" + level.ToString(), -1);
        else
            grade = PlayerPrefs.GetInt("Level" + level.ToString(), -1);

        // The grade is a star count from 0 to 3. A value outside -1..3 matches no case, so the
        // stars and button keep whatever state the scene gave them.
        switch (grade)
        {
            case -1:
                star1.spriteId = star1.GetSpriteIdByName("DarkStar");
                star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                // An unplayed level is unlocked only if it is level 1 or the previous level has a
                // saved grade above 0. A previous level finished with zero stars does not open
                // this one.
                if (level == 1 || PlayerPrefs.GetInt("Level" + (level - 1).ToString(), -1) >0)
                {
                    SetButtonEnable(true);
                }
                else
                {
                    SetButtonEnable(false);
                }
                break;

            case 0:
                SetButtonEnable(true);
                star1.spriteId = star1.GetSpriteIdByName("DarkStar");
                star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                break;

            case 1:
                SetButtonEnable(true);
                star1.spriteId = star1.GetSpriteIdByName("LightStar");
                star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                break;

            case 2:
                SetButtonEnable(true);
                star1.spriteId = star1.GetSpriteIdByName("LightStar");
                star2.spriteId = star2.GetSpriteIdByName("LightStar");
                star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                break;

            case 3:
                SetButtonEnable(true);
                star1.spriteId = star1.GetSpriteIdByName("LightStar");
                star2.spriteId = star2.GetSpriteIdByName("LightStar");
                star3.spriteId = star3.GetSpriteIdByName("LightStar");
                break;
        }


        //Debug
        if (GameData.isDebugVersioin)
            SetButtonEnable(true);
        //End Debug

        if (level == 1)
            LoadLevel();
        else
            HideClamp();
	}
	
    void LoadLevel()
    {
        ChooseLevelControl.GetInstance().FreshCurrentLevel(this);

        GameData.currentLevel = level;

        ShowClamp();
    }

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Enabling removes LoadLevel before adding it again, so repeated calls leave exactly one
	/// handler. The tens digit is shown or hidden only for levels above 9.
	/// </summary>
	void SetButtonEnable(bool flag)
	{
		if(flag)
		{
			lockLevel.renderer.enabled = false;
			one.renderer.enabled = true;
            if (level > 9)
				ten.renderer.enabled =true;
			button.OnClick -= LoadLevel;
			button.OnClick += LoadLevel;
			button.enabled = true;
		}
		else
		{
			one.renderer.enabled = false;
            if (level > 9)
				ten.renderer.enabled = false;
			button.enabled = false;
		}
	}

    public void ShowClamp()
    {
        clamp.renderer.enabled = true;
    }

    public void HideClamp()
    {
        clamp.renderer.enabled = false;
    }
}

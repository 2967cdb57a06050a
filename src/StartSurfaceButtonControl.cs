/*
 * Animates a box on the start screen. Start hides the picture and text sprites by scaling them to
 * zero. OpenBox plays the "Open" animation and starts a coroutine. After half the given time, the
 * coroutine slides the text down from slightly above and grows the picture from zero, each over
 * the full time.
 */
using UnityEngine;
using System.Collections;

public class StartSurfaceButtonControl : MonoBehaviour
{
    public tk2dSprite t_Pic;
    public tk2dSprite t_txt;
    public tk2dSpriteAnimator animator;

    public float deltaTime = 1;
    // Use this for initialization
    void Start()
    {
        HidePic();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void HidePic()
    {
        animator.Stop();
        t_Pic.transform.localScale = Vector3.zero;
        t_txt.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Returns the duration it used.
    /// </summary>
    public float OpenBox(float time=1)
    {
        deltaTime = time;

        animator.Play("Open");

        StartCoroutine(ShowPic(deltaTime));

        return deltaTime;
    }

    IEnumerator ShowPic(float sec)
    {
        yield return new WaitForSeconds(sec * 0.5f);
        t_txt.transform.localScale = Vector3.one;


        iTween.MoveFrom(t_txt.gameObject, new Vector3(t_txt.transform.position.x, t_txt.transform.position.y + 0.08f, t_txt.transform.position.z), sec);
        t_Pic.transform.localScale = Vector3.one;
        iTween.ScaleFrom(t_Pic.gameObject, Vector3.zero, sec);
    }
}

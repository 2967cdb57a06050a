/*
 * Turns a wheel sprite by dragging a finger around it. A touch that begins on this object's
 * collider is captured by its finger id. Each frame, the signed angle the finger sweeps around the
 * sprite's screen centre is added to angle, clamped to ±360 degrees and applied as a z rotation.
 * While no finger is held, angle eases back toward zero at backSpeed degrees per second. The
 * sprite is drawn at 60% alpha when idle and full alpha while held.
 */
using UnityEngine;

public class PanCtrl : MonoBehaviour
{
    public float angle = 0.0f;

    float nowAngle;

    /// <summary>
    /// panCenter is the object's screen position, taken once in Start. cPoint and sPoint are the
    /// current and previous touch positions relative to that centre.
    /// </summary>
    Vector2 panCenter;
    Vector2 cPoint;
    Vector2 sPoint;

    public Camera UIcamera;

    bool isTouch;

    int fId;

    int touchIndex = -1;

    Touch nowTouch;

    /// <summary>
    /// 每秒恢复速度
    /// </summary>
    public float backSpeed = 50f;

    tk2dSprite sprite;

    void Start()
    {
        Vector3 p = UIcamera.WorldToScreenPoint(transform.position);
        panCenter.Set(p.x, p.y);
        sprite = GetComponent<tk2dSprite>();

        sprite.color = new Color(1, 1, 1, 0.6f);
    }


    void Update()
    {
        RaycastHit hit;
        Ray ray;
        bool Picked = false;
        Touch touch;


        if (!isTouch)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                touch = Input.GetTouch(i);
                ray = UIcamera.ScreenPointToRay(touch.position);
                Picked = collider.Raycast(ray, out hit, 100000000);
                if (Picked && touch.phase == TouchPhase.Began)
                {

                    isTouch = true;
                    sprite.color = new Color(1, 1, 1, 1);
                    fId = touch.fingerId;
                    nowTouch = touch;
                    touchIndex = i;
                    cPoint.Set(nowTouch.position.x, nowTouch.position.y);
                    cPoint = cPoint - panCenter;
                    sPoint = cPoint;
                    break;
                }

            }
        }
        else
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                touch = Input.GetTouch(i);
                // Only the end or cancel of the captured finger releases the wheel; other fingers
                // are ignored.
                if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && touch.fingerId == fId)
                {
                    isTouch = false;
                    sprite.color = new Color(1, 1, 1, 0.6f);
                    break;
                }


            }
        }

        if (isTouch)
        {

            foreach (Touch t in Input.touches)
            {
                if (t.fingerId == fId)
                {
                    cPoint = t.position;
                }
            }


            cPoint = cPoint - panCenter;
            int direction = 0;
            // These two products form the 2D cross product of the previous and current vectors,
            // which gives the turn direction. For example, with sPoint (1,0) and cPoint (0,1), 1*1
            // > 0*0, so direction is +1 and 90 degrees are added.
            float counterClockwise = cPoint.y * sPoint.x;
            float clockwise = cPoint.x * sPoint.y;
            if (counterClockwise > clockwise)
            {
                direction = 1;
            }
            else
            {
                direction = -1;
            }

            nowAngle = direction * Vector2.Angle(cPoint, sPoint);
            angle = angle + nowAngle;
            nowAngle = 0;
            // The current vector becomes the next frame's reference, so each frame adds only its
            // own turn.
            sPoint = cPoint;
            if (angle > 360)
                angle = 360;
            if (angle < -360)
                angle = -360;

            transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

        }
        else
        {
            // Ceil lets a small positive angle keep shrinking, but stops a small negative one. For
            // example, -0.3 ceils to 0, so neither branch runs and the wheel rests there.
            if (Mathf.Ceil(angle) > 0)
            {
                angle -= backSpeed * Time.deltaTime;
            }

            if (Mathf.Ceil(angle) < 0)
            {
                angle += backSpeed * Time.deltaTime;
            }

            transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        }
        
    }



}

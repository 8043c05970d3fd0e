/*
 * Turns a mouse drag into rotation of obj. While the left button is held, each frame takes the
 * change in the pointer's world position since the previous frame, pitches obj by its vertical
 * part and yaws it by the negated horizontal part, scaled by speed. After release, the last
 * frame's delta keeps turning obj and fades linearly to nothing over maxTweenTime seconds. Both
 * phases clamp the pitch into a band and then zero the roll, so obj never tilts sideways.
 */
using UnityEngine;

public class TouchGesture : MonoBehaviour 
{
    public GameObject obj;

    /// <summary>
    /// tweened marks the coasting phase after release. A new press clears it, and so does tweenTime
    /// reaching maxTweenTime.
    /// </summary>
    bool tweened;
    float tweenTime;
    bool isDragging;
    Vector3 firstTouchPos;
    Vector3 curPos;
    /// <summary>
    /// offsetPos holds the last per-frame delta and survives the button release, because coasting
    /// keeps reusing it.
    /// </summary>
    Vector3 offsetPos;

    [Header("滑动灵敏度")]
    public float touchSensitivity = 0.5f;
    public float maxTweenTime = 2;
    /// <summary>
    /// speed turns the delta into degrees: a delta of (0.02, 0.01) with speed 10 becomes
    /// Rotate(0.1, -0.2, 0) in obj's local space.
    /// </summary>
    public float speed = 10;

    float aa = 2;

    void Start()
    {

    }

    void Update()
    { 
        TouchDir();
    }

    void TouchDir()
    {
        // The isDragging check ignores a repeated down event while a drag is already in progress, so
        // firstTouchPos is not reset mid-drag.
        if (Input.GetMouseButtonDown(0) && !isDragging)
        {
            isDragging = true;
            tweened = false;
            firstTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        }
        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
            tweened = true;
            tweenTime = 0;
            aa = 2;
        }
        if (isDragging)
        {
            curPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            offsetPos = firstTouchPos - curPos;
            // Moving firstTouchPos to the current point makes the next delta per frame instead of
            // measured from where the drag began.
            firstTouchPos = curPos;
            obj.transform.Rotate(new Vector3(offsetPos.y, -offsetPos.x, 0)*speed);
            Debug.Log(offsetPos*1000);
            // eulerAngles.x reads 0..360. Values above 250 up to 350 are tilted past -10 and snap
            // to 350, and values from 70 up to 160 snap to 70. The yaw is then reapplied alone, so
            // a horizontal drag still turns obj while the pitch is pinned.
            if (obj.transform.localRotation.eulerAngles.x <= 350&&
                obj.transform.localRotation.eulerAngles.x > 250)
            {
                obj.transform.localRotation = Quaternion.Euler(new Vector3(350, obj.transform.localRotation.eulerAngles.y, 0));
                obj.transform.Rotate(new Vector3(0, -offsetPos.x,0) * speed);
            }
            else if (obj.transform.localRotation.eulerAngles.x >= 70 &&
                obj.transform.localRotation.eulerAngles.x < 160)
            {
                obj.transform.localRotation = Quaternion.Euler(new Vector3(70, obj.transform.localRotation.eulerAngles.y, 0));
                obj.transform.Rotate(new Vector3(0, -offsetPos.x, 0) * speed);
            }
            // Rebuilding the rotation from x and y with z set to 0 drops the roll that combined
            // pitch and yaw rotations leave behind.
            obj.transform.localRotation = Quaternion.Euler(new Vector3(obj.transform.localRotation.eulerAngles.x, obj.transform.localRotation.eulerAngles.y, 0));
        }
        else if (tweened)
        {
            tweenTime += Time.deltaTime;
            if (tweenTime >= maxTweenTime)
            {
                tweened = false;
                return;
            }
            // Coasting after release scales the last drag delta down linearly, e.g. at tweenTime 1
            // of maxTweenTime 2 it applies half of offsetPos.
            Vector3 tweenOffsetPos = offsetPos * (1 - tweenTime / maxTweenTime);
            obj.transform.Rotate(new Vector3(tweenOffsetPos.y, -tweenOffsetPos.x, 0) * speed);
            // Coasting snaps only in the narrower bands 340..350 and 70..80, not the wide bands
            // used while dragging.
            if (obj.transform.localRotation.eulerAngles.x <= 350&&
                obj.transform.localRotation.eulerAngles.x > 340)
            {
                obj.transform.localRotation = Quaternion.Euler(new Vector3(350, obj.transform.localRotation.eulerAngles.y, 0));
                obj.transform.Rotate(new Vector3(0, -tweenOffsetPos.x, 0) * speed);
            }
            else if (obj.transform.localRotation.eulerAngles.x >= 70 &&
                obj.transform.localRotation.eulerAngles.x < 80)
            {
                obj.transform.localRotation = Quaternion.Euler(new Vector3(70, obj.transform.localRotation.eulerAngles.y, 0));
                obj.transform.Rotate(new Vector3(0, -tweenOffsetPos.x, 0)* speed);
            }
            obj.transform.localRotation = Quaternion.Euler(new Vector3(obj.transform.localRotation.eulerAngles.x, obj.transform.localRotation.eulerAngles.y, 0));
        }
    }
}

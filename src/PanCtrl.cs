using UnityEngine;

/// <summary>
/// The on-screen steering wheel: while it is touched and steering is allowed, the pointer's horizontal drag turns it,
/// right being clockwise (a negative angle), within plus or minus maxSteer.
/// </summary>
public class PanCtrl : MonoBehaviour
{
    public float maxSteer = 90;
    public float sensitivity = 0.5f;   //每个像素转动的角度
    public float angle;

    float lastPointerX;

    void Update()
    {
        if (MyGameManager.GetInstance().touchMove && MyGameManager.GetInstance().SliderTouchIsActive &&
            Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
        {
            angle = Mathf.Clamp(angle - (Input.mousePosition.x - lastPointerX) * sensitivity, -maxSteer, maxSteer);
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
        }
        lastPointerX = Input.mousePosition.x;
    }
}

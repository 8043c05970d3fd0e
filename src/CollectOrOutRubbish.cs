/*
 * Unloads a truck: OutRubish marks the unload and starts the tip, then each frame Update turns the
 * bin to minus tipAngle about its x axis at binSpeed degrees a second, up to binAngle, which takes
 * 3 seconds with the defaults of 60 and 20.
 */
using UnityEngine;

public class CollectOrOutRubbish : MonoBehaviour
{
    public bool isCollectRubish;
    public bool isOutRubish;

    public Transform bin;              //车斗
    public float binAngle = 60;        //卸货时车斗抬起的角度
    public float binSpeed = 20;        //每秒抬起的角度

    bool isTipping;
    float tipAngle;

    // Starts the unload: the bin tips up.
    public void OutRubish()
    {
        isOutRubish = true;
        isTipping = true;
    }

    void Update()
    {
        if (isTipping && tipAngle < binAngle)
        {
            tipAngle = Mathf.MoveTowards(tipAngle, binAngle, binSpeed * Time.deltaTime);
            bin.localRotation = Quaternion.Euler(new Vector3(-tipAngle, 0, 0));
        }
    }
}

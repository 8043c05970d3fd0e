using UnityEngine;

/// <summary>
/// The level's clock: counts down while the round is timed; at zero the round is lost.
/// </summary>
public class GameTime : MonoBehaviour
{
    public float time = 60;         //剩余秒数
    public GameObject uiLose;

    void Update()
    {
        if (!MyGameManager.GetInstance().IsComputeTime)
        {
            return;
        }
        time -= Time.deltaTime;
        if (time <= 0)
        {
            time = 0;
            MyGameManager.GetInstance().IsComputeTime = false;
            MyGameManager.GetInstance().isLose = true;
            Instantiate(uiLose);
        }
    }
}

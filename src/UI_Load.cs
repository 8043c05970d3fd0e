/*
 * Loading screen: it resets the time scale and the game data, caps the level at 30 and animates
 * three dots. One second in, it starts loading MyGameManager's loadingSceneName asynchronously.
 */
using UnityEngine;

public class UI_Load : MonoBehaviour 
{
    public GameObject[] dots;
    public GameObject admobInterstitial;

    void Start () 
    {
         if (TimeManager.scale != 1.0f)       //恢复游戏时间进度
         {
             TimeManager.scale = 1.0f;
         }

        MyGameManager.GetInstance().ResetGameData();
        
        if (MyGameManager.GetInstance().curLevel >= 30) {
            // Any level above 30, such as 35, is treated as 30.
            MyGameManager.GetInstance().curLevel = 30;
        }

        // The dot methods chain through Invoke every 0.5 seconds, showing 0, 1, 2, then 3 dots on
        // a 2-second loop until this object is destroyed. dots needs at least three entries.
        ShowZeroDot();

        Invoke("Load", 1f);
	}
    /// <summary>
    /// Invoke calls this by name one second after Start, so renaming it breaks the load.
    /// </summary>
    void Load()                                            //读取进度
    {   
        Application.LoadLevelAsync(MyGameManager.GetInstance().loadingSceneName);
    }
    void ShowZeroDot()                                      //显示小点
    {
        dots[0].transform.localScale = Vector3.zero;

        dots[1].transform.localScale = Vector3.zero;

        dots[2].transform.localScale = Vector3.zero;

        Invoke("ShowOneDot", 0.5f);
    }
    void ShowOneDot()
    {
        dots[0].transform.localScale = Vector3.one;
        dots[1].transform.localScale = Vector3.zero;
        dots[2].transform.localScale = Vector3.zero;

        Invoke("ShowTwoDot", 0.5f);
    }
    void ShowTwoDot()
    {
        dots[0].transform.localScale = Vector3.one;
        dots[1].transform.localScale = Vector3.one;
        dots[2].transform.localScale = Vector3.zero;

        Invoke("ShowThreeDot", 0.5f);
    }
    void ShowThreeDot()
    {
        dots[0].transform.localScale = Vector3.one;
        dots[1].transform.localScale = Vector3.one;
        dots[2].transform.localScale = Vector3.one;

        Invoke("ShowZeroDot", 0.5f);
    }
    void Update()
    {

    }
}

/*
 * Lose screen: on creation it sets the time scale to 0, moves itself to a fixed position and shows
 * an interstitial ad. Its buttons forward to MyGameManager. Each navigation button disables
 * itself, starts the scene change and moves bg's collider centre to z -2.
 */
using UnityEngine;

public class UI_Lose : MonoBehaviour 
{
    public BoxCollider bg;

    void Awake()
    {
        // Time stays stopped until a later screen, such as the loading screen, sets the scale back
        // to 1.
        if (TimeManager.scale != 0f)       //暂停游戏时间进度
        {
            TimeManager.scale = 0f;
        }
        transform.position = new Vector3(0, 100, -6);

        ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
    }
	void Start () 
    {

	}

    void Update()
    {

    }
    void PressFbBtn()
    {
        MyGameManager.GetInstance().PressFbBtn();
    }
    void PressTtBtn()
    {
        MyGameManager.GetInstance().PressTtBtn();
    }
    void PressMoreGamesBtn()
    {
        MyGameManager.GetInstance().PressMoreGamesBtn();
    }
    void PressRemoveAdsBtn()
    {
        MyGameManager.GetInstance().PressRemoveAdsBtn();
    }

    void PressReStartBtn(tk2dUIItem item)              //重开
    {
        item.enabled = false;
        Debug.Log("PressReStartBtn");
        // Restart uses the same loading-scene path as level selection, with curLevel left
        // unchanged.
        MyGameManager.GetInstance().GotoLoadingScene();

        bg.center = new Vector3(0,0,-2);
    }
    void PressSelectLevelBtn(tk2dUIItem item)            //重新选择关卡
    {
        item.enabled = false;
        Debug.Log("PressSelectLevelBtn");
        MyGameManager.GetInstance().GotoLoadingLevelSelect(); 

        bg.center = new Vector3(0, 0, -2);
    }
    void PressMainmenuBtn(tk2dUIItem item)             //返回主菜单
    {
        item.enabled = false;
        MyGameManager.GetInstance().GotoLoadingConver();

        bg.center = new Vector3(0, 0, -2);
    }
}

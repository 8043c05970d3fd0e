/*
 * Level select screen: it resets the time scale and plays the menu music, and forwards the social
 * and ad buttons to MyGameManager. A level button stores the chosen level and moves to the loading
 * scene.
 */
using UnityEngine;

public class UI_LevelSelect : MonoBehaviour 
{
    public GameObject admobInterstitial;

    void Awake()
    {
         if (TimeManager.scale != 1.0f)       //恢复游戏时间进度
         {
             TimeManager.scale = 1.0f;
         }
         if (PlayerPrefs.HasKey("showAd"))
         {
         }
    }

	void Start () 
    {
        MySoundManager.GetInstance().PlayBgm(MySoundManager.BgmType.MainmenuBgm);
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
    void PressBackBtn(tk2dUIItem item)           //返回主界面
    {
        // Disabling the item stops a double tap from starting two scene loads.
        item.enabled = false;
        MyGameManager.GetInstance().GotoConverScene();

    }
    void PressLevelBtn(tk2dUIItem item)          //选择关卡, the item is named by its level number
    {
        item.enabled = false;
        // An item named "7" sets curLevel to 7. A name that is not an integer makes int.Parse
        // throw FormatException before any scene change.
        MyGameManager.GetInstance().curLevel = int.Parse(item.name);
        MyGameManager.GetInstance().GotoLoadingScene();
    }
}

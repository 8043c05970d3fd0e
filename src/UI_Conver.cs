/*
 * Main menu controller. On load it restores the time scale to 1, turns off the bg collider, stores
 * level 1 on first run, plays the menu music and collapses the settings panel. Buttons forward to
 * MyGameManager, and the start and help buttons also turn bg back on while their scene loads. The
 * settings button flips isShowSet, and ShowSet tweens the panel open or shut to match.
 */
using UnityEngine;
using Holoville.HOTween;

public class UI_Conver : MonoBehaviour 
{
    public GameObject admobInterstitial;
    public GameObject uiSet;

    public BoxCollider bg;//在场景跳转的时候关闭UI上所有的碰撞体

    bool isShowSet;

    void Awake()
    {
         if (TimeManager.scale != 1.0f)       //恢复游戏时间进度
         {
             TimeManager.scale = 1.0f;
         }
        if (PlayerPrefs.HasKey("showAd"))
        {
        }
        bg.enabled = false;
    }

	void Start () 
    {
        if (!PlayerPrefs.HasKey("level"))
        {
            PlayerPrefs.SetInt("level", 1);
        }

        if (Application.platform == RuntimePlatform.Android)
        {
        }
        MySoundManager.GetInstance().PlayBgm(MySoundManager.BgmType.MainmenuBgm);
        // An x scale of 0 keeps the settings panel folded flat until it is first opened.
        uiSet.transform.localScale = new Vector3(0, 1, 1);
    }

    void Update()
    {

    }

    void PressRemoveAdsBtn()
    {
        MyGameManager.GetInstance().PressRemoveAdsBtn();
    }

    void PressMoreGamesBtn()
    {
        MyGameManager.GetInstance().PressMoreGamesBtn();
    }

    void PressFbBtn()
    {
        MyGameManager.GetInstance().PressFbBtn();
    }
    void PressTtBtn()
    {
        MyGameManager.GetInstance().PressTtBtn();
    }



    void PressStartBtn(tk2dUIItem item)                       //开始游戏
    {
        // Disabling the pressed item stops a second tap from starting another scene change.
        item.enabled = false;
        MyGameManager.GetInstance().GotoLevelSelectScene();
        bg.enabled = true; 
    }
    void PressSetBtn()                                       //设置
    {
        isShowSet = !isShowSet;
        ShowSet();
    }
    void PressHelpBtn(tk2dUIItem item)                       //点击帮助按钮的方法
    {
        item.enabled = false;
        MyGameManager.GetInstance().GotoHelpScene();
        bg.enabled = true;
    }




    void ShowSet()
    {
        if (isShowSet == true)
        {
            // Killing the running tween first lets a quick second press reverse the panel
            // mid-animation, instead of leaving two tweens driving localScale.
            HOTween.Kill(uiSet.transform);
            HOTween.To(uiSet.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one));
        }
        else
        {
            HOTween.Kill(uiSet.transform);
            HOTween.To(uiSet.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(0, 1, 1)));
        }
    }

}

/*
 * Keeps one lazily made instance holding the round's flags, the current level and the scene to
 * open after the loading screen; as a plain class it is no scene object, so scene loads leave it
 * as it is. ResetGameData clears win, lose and stars and turns on steering and the clock, which
 * PanCtrl and GameTime read each frame. The Goto methods only ask for a scene load; the
 * GotoLoading ones first record where the loading screen leads, and the Press methods open link
 * pages or start the purchase.
 */
using UnityEngine;

/// <summary>
/// The round's state and the scene changes, kept for the whole run.
/// </summary>
public class MyGameManager
{
    static MyGameManager instance;

    /// <summary>
    /// Fixed when the instance is first made: true on every platform but Android and iPhone.
    /// </summary>
    public bool isPC = Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer;
    public int curLevel = 1;
    public bool isWin;
    public bool isLose;
    public int curLevelGainStarNum;
    public bool SliderTouchIsActive;     //方向盘可用
    public bool IsComputeTime;           //计时
    public bool touchMove;
    public string loadingSceneName;      //读取界面之后进入的场景

    public static MyGameManager GetInstance()
    {
        if (instance == null)
        {
            instance = new MyGameManager();
        }
        return instance;
    }

    public void ResetGameData()
    {
        isWin = false;
        isLose = false;
        curLevelGainStarNum = 0;
        SliderTouchIsActive = true;
        IsComputeTime = true;
    }

    public void GotoConverScene()
    {
        Application.LoadLevel("Conver");
    }
    public void GotoHelpScene()
    {
        Application.LoadLevel("Help");
    }
    public void GotoLevelSelectScene()
    {
        Application.LoadLevel("LevelSelect");
    }

    public void GotoLoadingScene()
    {
        loadingSceneName = "Game";
        Application.LoadLevel("Loading");
    }
    public void GotoLoadingLevelSelect()
    {
        loadingSceneName = "LevelSelect";
        Application.LoadLevel("Loading");
    }
    public void GotoLoadingConver()
    {
        loadingSceneName = "Conver";
        Application.LoadLevel("Loading");
    }

    public void PressFbBtn()
    {
        Application.OpenURL("https://www.facebook.com/");
    }
    public void PressTtBtn()
    {
        Application.OpenURL("https://twitter.com/");
    }
    public void PressMoreGamesBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps");
    }
    public void PressRemoveAdsBtn()
    {
        ZallalinSDK.Instance().Purchase("removeads");
    }
}

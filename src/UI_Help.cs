/*
 * Help screen: it turns off the bg collider and plays the menu music on start. The close button
 * returns to the main menu and turns bg back on while the scene changes.
 */
using UnityEngine;

public class UI_Help : MonoBehaviour 
{
    public GameObject admobInterstitial;

    public BoxCollider bg;//在场景跳转的时候关闭UI上所有的碰撞体

	// Use this for initialization
	void Start () 
    {
        //去除场景跳转后遗留的碰撞体
        bg.enabled = false;

        MySoundManager.GetInstance().PlayBgm(MySoundManager.BgmType.MainmenuBgm);

        if (PlayerPrefs.HasKey("showAd"))
        {
        }
	}

    void Update()
    {

    }




    void CloseBtn(tk2dUIItem item)             //返回主界面
    {
        // Disabling the item blocks a repeated tap during the scene change.
        item.enabled = false;
        MyGameManager.GetInstance().GotoConverScene();
        //去除场景跳转后遗留的碰撞体
        bg.enabled = true;
    }
    void PressMoreGamesBtn()
    {
        MyGameManager.GetInstance().PressMoreGamesBtn();
    }
}

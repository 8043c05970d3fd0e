// Stand-in for the ad and billing SDK (ZallalinSDK): it shows no ad, and a purchase always answers unpaid.
using UnityEngine;

public class ZallalinSDK
{
    static ZallalinSDK instance;

    public static ZallalinSDK Instance()
    {
        if (instance == null) instance = new ZallalinSDK();
        return instance;
    }

    public void ShowInterstisialAdmob(string adUnit)
    {
        Debug.Log("ad stand-in: no interstitial shown");
    }

    public bool Purchase(string product)
    {
        Debug.Log("billing stand-in: " + product + " not paid");
        return false;
    }
}

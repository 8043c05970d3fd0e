/*
 * Runs the driving screen. Awake publishes this object as instance, which the parking bay reads,
 * loads the level prefab on non-PC builds, finds the car tagged Car and wires up the gas and brake
 * buttons. Each frame Update steers the front wheels from the keyboard axis or the on-screen wheel
 * and sets the brake and turn lights. It also applies brake torque and fades the engine sound
 * while there is no motor torque. The button handlers set motor and brake torque, tint the buttons
 * and turn MyGameManager's SliderTouchIsActive off while a pedal is held.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UI_Game : MonoBehaviour {
    public Car carTarget;

    public tk2dUIToggleButton TierodButton;
    public tk2dUIProgressBar bar;
    public Image progressBar;
    public Image p_img;
    public Image p_bg;

    public static UI_Game instance;

    public GameObject ui_pause;
    public PanCtrl pan;

    public tk2dButton gasButton;
    public tk2dButton breakeButton;

    bool isMotoSoundPlaying = false;

    public GameObject admobInterstitial;

    /// <summary>
    /// viewIndex 2 goes with Camera3 and 1 with Camera2; starting at 1, the first press switches to
    /// Camera3.
    /// </summary>
    int viewIndex = 1;

    public SmoothFollow sf;

    public GameTime gameTime;

    float lastCarAngle_y;

    void Awake()
    {
        if (TimeManager.scale != 1.0f)       //恢复游戏时间进度
        {
            TimeManager.scale = 1.0f;
        }
        instance = this;
        if (!MyGameManager.GetInstance().isPC)
        {
            // For example, curLevel 3 loads the Resources path "Level/Level3". This runs before
            // the Car lookup, so a car inside the prefab can be found.
            Instantiate(Resources.Load("Level/Level" + MyGameManager.GetInstance().curLevel));
        }
        carTarget = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
        // The pedal buttons rest at 60% opacity and turn opaque white while held.
        gasButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.6f);
        breakeButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.6f);
        // These tk2dButton events feed the 02 handlers. The tk2dUIItem versions further down are
        // not subscribed here.
        gasButton.ButtonDownEvent += OnGasBtnDown02;
        gasButton.ButtonUpEvent += OnGasBtnUp02;
        breakeButton.ButtonDownEvent += OnBreakBtnDown02;
        breakeButton.ButtonUpEvent += OnBreakBtnUp02;


        if (PlayerPrefs.HasKey("showAd"))
        {

        }
    }

    void Start()
    {
        // The try/catch keeps a failing ad call from stopping the rest of Start.
        try
        {
            Debug.Log("ShowInterstisialAdmob");
            ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
        }
        catch
        {
            Debug.Log("ShowInterstisialAdmob Error");
        }
        // From level 2 on, showAd is stored once in PlayerPrefs and stays set across sessions.
        if (MyGameManager.GetInstance().curLevel >= 2 && !PlayerPrefs.HasKey("showAd"))
        {
            PlayerPrefs.SetInt("showAd", 1);
        }

        bar.gameObject.SetActive(false);
        progressBar.gameObject.SetActive(false);
        p_img.gameObject.SetActive(false);

        MySoundManager.GetInstance().PlayBgm(MySoundManager.BgmType.GameBgm);
    }

    void Update()
    {
        if (MyGameManager.GetInstance().isPC)
        {
            carTarget.wfl.steerAngle = Input.GetAxis("Horizontal") * carTarget.maxSteer;
            carTarget.wfr.steerAngle = Input.GetAxis("Horizontal") * carTarget.maxSteer;
        }
        else
        {
            // Maps the wheel angle to a steer angle. pan.angle -45 with pan.maxSteer 90 and a car
            // maxSteer of 30 gives (45/90)*30 = 15.
            carTarget.wfl.steerAngle = (-pan.angle / pan.maxSteer) * carTarget.maxSteer;
            carTarget.wfr.steerAngle = (-pan.angle / pan.maxSteer) * carTarget.maxSteer;
        }
        if (carTarget.leftLight != null)
        {
            // 100 is the value the brake handlers store while the brake is held.
            if (carTarget.nowCarBreakToque == 100)    //刹车灯
            {
                carTarget.leftLight.enabled = true;
                carTarget.rightLight.enabled = true;
            }
            else
            {
                carTarget.leftLight.enabled = false;
                carTarget.rightLight.enabled = false;
            }


            // This runs after the brake-light step, so when driving forward and steering past 5
            // degrees the turn signal overrides it and lights one side only. Reverse drive has
            // negative torque and skips this.
            if (carTarget.wfl.motorTorque > 0)   //转向灯
            {
                if (carTarget.wfl.steerAngle > 5)
                {
                    carTarget.rightLight.enabled = true;
                    carTarget.leftLight.enabled = false;
                }
                if (carTarget.wfl.steerAngle < -5)
                {
                    carTarget.rightLight.enabled = false;
                    carTarget.leftLight.enabled = true;
                }
            }
        }

        // With no drive on the front-right wheel, all four wheels get the current brake torque.
        // The engine sound also fades by 0.01 pitch and volume per frame and stops once volume
        // reaches 0.01 or less, so the fade speed depends on the frame rate.
        if (carTarget.wfr.motorTorque == 0)
        {
            carTarget.wfl.brakeTorque = carTarget.nowCarBreakToque;
            carTarget.wfr.brakeTorque = carTarget.nowCarBreakToque;

            carTarget.wbl.brakeTorque = carTarget.nowCarBreakToque;
            carTarget.wbr.brakeTorque = carTarget.nowCarBreakToque;

            if (carTarget.motoSound.pitch > 0.5f)
            {
                carTarget.motoSound.pitch -= 0.01f;
            }
            if (carTarget.motoSound.volume > 0.01f)
            {
                carTarget.motoSound.volume -= 0.01f;
            }
            else
            {
                carTarget.motoSound.volume = 0;
                isMotoSoundPlaying = false;
                carTarget.motoSound.Stop();
            }
        }
        else
        {
            carTarget.wfl.brakeTorque = 0;
            carTarget.wfr.brakeTorque = 0;

            carTarget.wbl.brakeTorque = 0;
            carTarget.wbr.brakeTorque = 0;

            // While driving, pitch rises toward 0.95 and volume toward GameData.soundValue, by
            // 0.01 per frame.
            if (carTarget.motoSound.pitch < 0.95f)
            {
                carTarget.motoSound.pitch += 0.01f;
            }
            if (carTarget.motoSound.volume < GameData.soundValue)
            {
                carTarget.motoSound.volume += 0.01f;
            }
        }

        // Forces a garbage collection on every 50th frame.
        if (Time.frameCount % 50 == 0)
        {
            GC.Collect();
        }


    }
    void PressTierodBtn(tk2dUIToggleButton obj)            //换挡调整
    {
        MySoundManager.GetInstance().PlaySound("huanDang");
    }
    void OnGasDown(tk2dUIItem item)
    {
        Debug.Log("Gas Down");
        // The gear comes from the toggle: on drives forward, off reverses with negative torque.
        int dir = 1;
        if (!TierodButton.IsOn)
        {
            dir = -1;
        }
        carTarget.wfr.motorTorque = dir * carTarget.maxMoto;
        carTarget.wfl.motorTorque = dir * carTarget.maxMoto;
        if (!isMotoSoundPlaying)
        {
            carTarget.motoSound.Play();
            isMotoSoundPlaying = true;
        }
    }
    void OnGasUp(tk2dUIItem item)
    {
        Debug.Log("OnGasUp");
        carTarget.wfr.motorTorque = 0;
        carTarget.wfl.motorTorque = 0;
    }
    void OnBreakDown(tk2dUIItem item)
    {
        Debug.Log("OnBreakDown");
        carTarget.nowCarBreakToque = 100;
        carTarget.wfr.brakeTorque = carTarget.nowCarBreakToque;
        carTarget.wfl.brakeTorque = carTarget.nowCarBreakToque;

    }
    void OnBreakUp(tk2dUIItem item)
    {
        Debug.Log("OnBreakUp");
        carTarget.nowCarBreakToque = carTarget.carBreakToque;
        carTarget.wfr.brakeTorque = carTarget.nowCarBreakToque;
        carTarget.wfl.brakeTorque = carTarget.nowCarBreakToque;
    }

    void PressPauseBtn()              //暂停
    {
        MyGameManager.GetInstance().SliderTouchIsActive = false;
        Instantiate(ui_pause);
    }

    void OnGasBtnDown02(tk2dButton source)
    {
        // The throttle is ignored while the car is collecting or unloading rubbish.
        if (carTarget.gameObject.GetComponent<CollectOrOutRubbish>().isCollectRubish ||
                carTarget.gameObject.GetComponent<CollectOrOutRubbish>().isOutRubish)
        {
            return;
        }

        Debug.Log("Gas Down");
        int dir = 1;
        if (!TierodButton.IsOn)
        {
            dir = -1;
        }
        carTarget.wfr.motorTorque = dir * carTarget.maxMoto;
        carTarget.wfl.motorTorque = dir * carTarget.maxMoto;
        source.GetComponent<tk2dSprite>().color = Color.white;
        // Holding a pedal turns SliderTouchIsActive off, and releasing it turns it back on.
        MyGameManager.GetInstance().SliderTouchIsActive = false;
        if (!isMotoSoundPlaying)
        {
            carTarget.motoSound.Play();
            isMotoSoundPlaying = true;
        }
    }
    void OnGasBtnUp02(tk2dButton source)
    {
        Debug.Log("OnGasUp");
        carTarget.wfr.motorTorque = 0;
        carTarget.wfl.motorTorque = 0;
        source.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.6f);
        MyGameManager.GetInstance().SliderTouchIsActive = true;
    }
    void OnBreakBtnDown02(tk2dButton source)
    {
        Debug.Log("OnBreakDown");
        // Only the front wheels are braked here. Update copies nowCarBreakToque to all four wheels
        // once motor torque is zero.
        carTarget.nowCarBreakToque = 100;
        carTarget.wfr.brakeTorque = carTarget.nowCarBreakToque;
        carTarget.wfl.brakeTorque = carTarget.nowCarBreakToque;
        source.GetComponent<tk2dSprite>().color = Color.white;
        MyGameManager.GetInstance().SliderTouchIsActive = false;
    }
    void OnBreakBtnUp02(tk2dButton source)
    {
        Debug.Log("OnBreakUp");
        // Restores the car's resting brake torque, which also switches the brake lights off in
        // Update.
        carTarget.nowCarBreakToque = carTarget.carBreakToque;
        carTarget.wfr.brakeTorque = carTarget.nowCarBreakToque;
        carTarget.wfl.brakeTorque = carTarget.nowCarBreakToque;
        source.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.6f);
        MyGameManager.GetInstance().SliderTouchIsActive = true;
    }
    void OnTouchDown()
    {
        MyGameManager.GetInstance().touchMove = true;
    }
    void OnTouchUp()
    {
        MyGameManager.GetInstance().touchMove = false;
    }

    void PressChangeViewBtn()
    {
        if (carTarget.gameObject.GetComponent<CollectOrOutRubbish>().isCollectRubish ||
                carTarget.gameObject.GetComponent<CollectOrOutRubbish>().isOutRubish)
        {
            return;
        }
        if (viewIndex == 1)
        {
            viewIndex = 2;
            sf.ChangeCameraByName("Camera3");
        }
        else if (viewIndex == 2)
        {
            viewIndex = 1;
            sf.ChangeCameraByName("Camera2");
        }
    }
}

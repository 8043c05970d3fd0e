/*
 * Judges whether the player's car is parked in this bay and drives the parking UI. Each frame it
 * shows the hint images while the car is within 10 units. Grading starts once both StopCube
 * markers report time above 1 and the bay lies within 0.5 units sideways of the car's axis. The
 * yaw difference between the bay and cube2's hit object is then graded into 1 to 3 stars, and the
 * progress bars move toward a target. When the bar reaches a target for a heading within 20
 * degrees of aligned, the front wheels lose drive and ShowWin is scheduled; it sets the win flags,
 * and 9 seconds later ShowWin02 spawns winObj. When the checks fail, the bars drain and hide.
 */
using UnityEngine;

public class TrueParkingSpace : MonoBehaviour 
{
    public StopCube cube1;
    public StopCube cube2;

    /// <summary>
    /// With isShowCube false the two marker cubes stay active but are not drawn.
    /// </summary>
    public bool isShowCube;
    public GameObject winObj;
    Transform mTransform;
    /// <summary>
    /// The alignment test passes on every frame the car stays parked, so isShowWin keeps the win
    /// from being scheduled more than once.
    /// </summary>
    bool isShowWin;

    void Start()
    {
        if (!isShowCube)
        {
            cube2.renderer.enabled = false;
            cube1.renderer.enabled = false;
        }
        mTransform = gameObject.transform;
        // Pins the bay's height to 0.1 whatever y it was placed at.
        transform.position = new Vector3(transform.position.x, 0.1f, transform.position.z);

        // Only an object with this exact name is rescaled; if none exists the step is skipped.
        if (GameObject.Find("heavyTruck_0313"))
        {
            GameObject.Find("heavyTruck_0313").transform.localScale = new Vector3(1.1f, 0.85f, 1.1f);
        }
    }

    void Update()
    {
        ShowP_bg();
        if (cube1.time > 1 && cube2.time > 1)
        {
            // InverseTransformPoint puts the bay's centre into the car's local space, so x is its
            // sideways offset: 0.3 passes, 0.6 fails.
            if (Mathf.Abs(UI_Game.instance.carTarget.transform.InverseTransformPoint(mTransform.position).x) <= 0.5f)
            {
                //进度条
                if (!MyGameManager.GetInstance().isWin)
                {
                    // The bar is shown only before a win; ShowWin or the drain below hides it
                    // again.
                    UI_Game.instance.progressBar.gameObject.SetActive(true);
                }

                // This is the absolute yaw difference, 0..360, so near-aligned cars read either
                // near 0 or near 360. distanceTo20 and distanceTo340 pick which side is closer.
                float temp_carAngle_y = Mathf.Abs(transform.eulerAngles.y - cube2.hitObject.transform.eulerAngles.y);
                float distanceTo20 = Mathf.Abs(temp_carAngle_y - 20);
                float distanceTo340 = Mathf.Abs(temp_carAngle_y - 340);
                float tmp_progressBar_desc = 0;
                // This branch takes angles of 180 and above, including the tie at 180, where both
                // distances are 160. The else branch takes angles below 180.
                if (distanceTo20 >= distanceTo340)
                {
                    // Stars: under 5 degrees off gives 3, under 12 gives 2, under 20 gives 1, on
                    // either side of the bay's heading.
                    if (temp_carAngle_y >= 0 && temp_carAngle_y < 5 ||
                        temp_carAngle_y > 355 && temp_carAngle_y <= 360)
                    {
                        tmp_progressBar_desc = 0.3f;
                        // The star count is rewritten on every frame the car is lined up. Outside
                        // all three bands it keeps whatever value was last set.
                        MyGameManager.GetInstance().curLevelGainStarNum = 3;
                    }
                    else if (temp_carAngle_y >= 5 && temp_carAngle_y < 12 ||
                         temp_carAngle_y > 348 && temp_carAngle_y <= 355)
                    {
                        tmp_progressBar_desc = 0.2f;
                        MyGameManager.GetInstance().curLevelGainStarNum = 2;
                    }
                    else if (temp_carAngle_y >= 12 && temp_carAngle_y < 20 ||
                         temp_carAngle_y > 340 && temp_carAngle_y <= 348)
                    {
                        tmp_progressBar_desc = 0.1f;
                        MyGameManager.GetInstance().curLevelGainStarNum = 1;
                    }
                    // The target fill is value - 0.3 + desc. For example, 350 degrees gives value
                    // 1 and desc 0.2, so the target is 0.9. 260 degrees gives value (260-180)/160
                    // = 0.5 and desc 0, so the target is 0.2.
                    float tmp_progressBar_value;
                    if (temp_carAngle_y > 340)
                    {
                        tmp_progressBar_value = 1;
                    }
                    else
                    {
                        tmp_progressBar_value = (temp_carAngle_y - 180) / 160;
                    }
                    // MoveTowards moves both bars by 0.3 per second, so filling from 0 to 0.9
                    // takes about 3 seconds.
                    UI_Game.instance.bar.Value = Mathf.MoveTowards(UI_Game.instance.bar.Value, (tmp_progressBar_value - 0.3f + tmp_progressBar_desc), Time.deltaTime * 0.3f);
                    UI_Game.instance.progressBar.fillAmount = Mathf.MoveTowards(UI_Game.instance.progressBar.fillAmount, (tmp_progressBar_value - 0.3f + tmp_progressBar_desc), Time.deltaTime * 0.3f);
                    // Only progressBar is tested, within 0.01 of the target; bar follows the same
                    // path alongside it.
                    if (Mathf.Abs(UI_Game.instance.progressBar.fillAmount - (tmp_progressBar_value - 0.3f + tmp_progressBar_desc)) <= 0.01)
                    {
                        Debug.Log(temp_carAngle_y);
                        // Headings within 20 degrees of aligned have targets of at least 0.8, so
                        // the win fires only after the bar has climbed that far.
                        if (temp_carAngle_y < 20 || temp_carAngle_y > 340)
                        {
                            if (!isShowWin)
                            {
                                isShowWin = true;

                                UI_Game.instance.carTarget.wfr.motorTorque = 0;
                                UI_Game.instance.carTarget.wfl.motorTorque = 0;
                                // Invoke finds the method by its name string, so renaming ShowWin
                                // would silently stop the win.
                                Invoke("ShowWin", 0.6f);
                                UI_Game.instance.carTarget.GetComponent<CollectOrOutRubbish>().isOutRubish = true;
                            }
                        }
                    }
                }
                else
                {
                    if (temp_carAngle_y >= 0 && temp_carAngle_y < 5 ||
                        temp_carAngle_y > 355 && temp_carAngle_y <= 360)
                    {
                        tmp_progressBar_desc = 0.3f;
                        MyGameManager.GetInstance().curLevelGainStarNum = 3;
                    }
                    else if (temp_carAngle_y >= 5 && temp_carAngle_y < 12 ||
                         temp_carAngle_y > 348 && temp_carAngle_y <= 355)
                    {
                        tmp_progressBar_desc = 0.2f;
                        MyGameManager.GetInstance().curLevelGainStarNum = 2;
                    }
                    else if (temp_carAngle_y >= 12 && temp_carAngle_y < 20 ||
                         temp_carAngle_y > 340 && temp_carAngle_y <= 348)
                    {
                        tmp_progressBar_desc = 0.1f;
                        MyGameManager.GetInstance().curLevelGainStarNum = 1;
                    }
                    float tmp_progressBar_value;
                    // Mirror of the other branch. 8 degrees gives value 1 and desc 0.2, so the
                    // target is 0.9. 100 degrees gives (180-100)/160 = 0.5, so the target is 0.2.
                    if (temp_carAngle_y < 20)
                    {
                        tmp_progressBar_value = 1;
                    }
                    else
                    {
                        tmp_progressBar_value = (180 - temp_carAngle_y) / 160;
                    }
                    UI_Game.instance.bar.Value = Mathf.MoveTowards(UI_Game.instance.bar.Value, (tmp_progressBar_value - 0.3f + tmp_progressBar_desc), Time.deltaTime * 0.3f);
                    UI_Game.instance.progressBar.fillAmount = Mathf.MoveTowards(UI_Game.instance.progressBar.fillAmount, (tmp_progressBar_value - 0.3f + tmp_progressBar_desc), Time.deltaTime * 0.3f);

                    if (Mathf.Abs(UI_Game.instance.progressBar.fillAmount - (tmp_progressBar_value - 0.3f + tmp_progressBar_desc)) <= 0.01)
                    {
                        if (temp_carAngle_y < 20 || temp_carAngle_y > 340)
                        {
                            if (!isShowWin)
                            {
                                isShowWin = true;

                                UI_Game.instance.carTarget.wfr.motorTorque = 0;
                                UI_Game.instance.carTarget.wfl.motorTorque = 0;
                                Invoke("ShowWin", 0.6f);
                                UI_Game.instance.carTarget.GetComponent<CollectOrOutRubbish>().isOutRubish = true;
                            }
                        }
                    }
                }

                // Returning here skips the drain below, so the bars hold their fill while the car
                // stays lined up.
                return;
            }
        }
        // The bars drain at 1 per second, so a full bar empties in about a second. Each one is
        // hidden once it falls under 0.1.
        UI_Game.instance.bar.Value = Mathf.MoveTowards(UI_Game.instance.bar.Value, 0, Time.deltaTime * 1f);
        UI_Game.instance.progressBar.fillAmount = Mathf.MoveTowards(UI_Game.instance.progressBar.fillAmount, 0, Time.deltaTime * 1f);
        if (UI_Game.instance.bar.Value < 0.1f)
        {
            UI_Game.instance.bar.gameObject.SetActive(false);
        }
        if (UI_Game.instance.progressBar.fillAmount < 0.1f)
        {
            UI_Game.instance.progressBar.gameObject.SetActive(false);
        }
    }

    void ShowWin()
    {
        // Does nothing if the level has already been won or lost by the time this delayed call
        // runs.
        if (!MyGameManager.GetInstance().isWin && !MyGameManager.GetInstance().isLose)
        {
            Debug.Log("win");
            UI_Game.instance.progressBar.gameObject.SetActive(false);
            UI_Game.instance.p_bg.gameObject.SetActive(false);
            UI_Game.instance.p_img.gameObject.SetActive(false);
            MyGameManager.GetInstance().isWin = true;
            MyGameManager.GetInstance().SliderTouchIsActive = false;
            MyGameManager.GetInstance().IsComputeTime = false;
            UI_Game.instance.carTarget.GetComponent<CollectOrOutRubbish>().OutRubish();
            // ShowWin02 is also called by name, 9 seconds after OutRubish is started.
            Invoke("ShowWin02", 9);
        }
    }

    void ShowWin02()
    {
        MySoundManager.GetInstance().StopBgm();
        Instantiate(winObj);
        MySoundManager.GetInstance().PlaySound("win");
    }

    void ShowP_bg()
    {
        // After a win the hint images are no longer toggled here; ShowWin has already hidden them.
        if (!MyGameManager.GetInstance().isWin)
        {
            if (Vector3.Distance(mTransform.position, UI_Game.instance.carTarget.gameObject.transform.position) <= 10)
            {
                UI_Game.instance.p_bg.gameObject.SetActive(true);
                UI_Game.instance.p_img.gameObject.SetActive(true);
            }
            else
            {
                UI_Game.instance.p_bg.gameObject.SetActive(false);
                UI_Game.instance.p_img.gameObject.SetActive(false);
            }
        }
    }


}

/*
 * Holds a truck's wheels, limits, lights and engine sound for other scripts; Awake copies the
 * standing brake force into the current brake force.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    public WheelCollider wfl;
    public WheelCollider wfr;
    public WheelCollider wbl;
    public WheelCollider wbr;

    public float maxSteer;          //最大转向角
    public float maxMoto;           //最大动力
    public float carBreakToque;     //停车时的刹车力
    public float nowCarBreakToque;

    public Renderer leftLight;
    public Renderer rightLight;

    public AudioSource motoSound;

    void Awake()
    {
        nowCarBreakToque = carBreakToque;
    }
}

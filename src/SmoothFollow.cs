using UnityEngine;

/// <summary>
/// The camera follows an anchor of the car.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        ChangeCameraByName("Camera2");
    }

    void Update()
    {
        transform.position = target.position;
        transform.eulerAngles = target.eulerAngles;
    }

    public void ChangeCameraByName(string name)
    {
        target = GameObject.Find(name).transform;
    }
}

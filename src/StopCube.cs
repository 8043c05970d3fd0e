using UnityEngine;

/// <summary>
/// A sensor of the bay: time counts the seconds that hitObject has stayed inside, and is 0 again when it leaves.
/// </summary>
public class StopCube : MonoBehaviour
{
    public float time;
    public GameObject hitObject;

    void OnTriggerEnter(Collider other)
    {
        hitObject = other.gameObject;
    }
    void OnTriggerStay(Collider other)
    {
        hitObject = other.gameObject;
        time += Time.deltaTime;
    }
    void OnTriggerExit(Collider other)
    {
        hitObject = null;
        time = 0;
    }
}

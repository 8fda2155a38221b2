using UnityEngine;

/// <summary>
/// Sits on each truck: its mirror and camera points, and the drop-point check.
/// </summary>
public class ManagerOnTruck : MonoBehaviour {

    public GameObject MirrorObject;
    public Transform InView;
    public bool PassangerViewShow;
    public Transform PassangerView;

    void OnTriggerEnter(Collider other)
    {
        // A drop point ends the job only while a mission is active.
        NewDropPoint dropPoint = other.GetComponent<NewDropPoint>();
        if (dropPoint && PlayManager.instance.MissionActive)
        {
            dropPoint.JobDoneTrigger();
        }
    }
}

/*
 * Holds per-vehicle follow distance and height; on enable it pushes them to the main camera's
 * RCCCarCamera, and RCCCamManager reads them on each view change.
 */
using UnityEngine;

public class RCCCarCameraConfig : MonoBehaviour {
   public float distance = 10f;
   public float height = 5f;
   void OnEnable ()
   {
      Camera cam = Camera.main;
      if (!cam)
         return;
      if (cam.GetComponent<RCCCarCamera>())
      {
         cam.GetComponent<RCCCarCamera>().distance = distance;
         cam.GetComponent<RCCCarCamera>().height = height;
      }
   }
}

/*
 * Drives the player's camera. It cycles one camera object through several views of the player
 * vehicle, and it plays a scripted tour of fixed viewpoints before play begins. Start reads the
 * stored preview flag and may start play after a short delay. ChangeCamera runs on the C key or
 * when called from outside; it advances cameraChangeCount and sets up the view for that index.
 * StartShow detaches the camera and starts GetDiffView, which steps through the current city's
 * tour points with fades and then hands control back to the follow-camera setup. PassangerCamera
 * adds a coach-bus view outside the normal cycle, and the PlayManager, UIAnimation and
 * NewGameManager singletons hold the shared state these methods read and write.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class RCCCamManager : MonoBehaviour {
   RCCCarCamera carCamera;
   RCCCameraOrbit orbitScript;
   RCCCockpitCamera cockpitCamera;
   RCCWheelCamera wheelCamera;
   public bool useOrbitCamera;
   public bool useFixedCamera;
   public GameObject ThisObject;
   /// <summary>
   /// Index of the current view in ChangeCamera's cycle, kept in 0..6 by its wrap-around; other
   /// methods set it so that the next change lands on a chosen view.
   /// </summary>
   internal int cameraChangeCount;
   internal Transform target;
   bool selectScreen;
   /// <summary>
   /// Follow distance and height passed to the car camera and the orbit; these defaults stay in use
   /// when the target carries no RCCCarCameraConfig.
   /// </summary>
   internal float dist = 25f;
   internal float height = 5f;
   /// <summary>
   /// When true, Start begins play only if the stored Preview flag is 1; when false, play always
   /// begins after the delay.
   /// </summary>
   public bool PreviewOn = true;
   void Start()
   {
      cameraChangeCount = 0;
      carCamera = GetComponent<RCCCarCamera>();
      // The target is fixed here from the car camera's player car; StartShow and GetDiffView
      // replace it later.
      target = carCamera.playerCar;
      // Reuses an orbit component on this object or adds one, so orbitScript is never null after
      // this point.
      if (GetComponent<RCCCameraOrbit>())
         orbitScript = GetComponent<RCCCameraOrbit>();
      else orbitScript = gameObject.AddComponent<RCCCameraOrbit>();
      if(PreviewOn){
      // On the first run this stores a preview flag of 0 and starts nothing here.
      if (!PlayerPrefs.HasKey("Preview"))
      {
         PlayManager.instance.ShowPreview = 0;
         PlayerPrefs.SetInt("Preview", PlayManager.instance.ShowPreview);
      }
      else
      {
         PlayManager.instance.ShowPreview = PlayerPrefs.GetInt("Preview");
         // Any stored value other than 1 starts nothing here.
         if (PlayManager.instance.ShowPreview == 1) {
            StartCoroutine(ONStartCheckPlayerEninge());
         }
      }
      }else{
      StartCoroutine(ONStartCheckPlayerEninge());
      }
   }

   /// <summary>
   /// Waits 1 s, updates the player and starts the game, then waits another 1.1 s before checking
   /// controls, about 2.1 s in all.
   /// </summary>
   IEnumerator ONStartCheckPlayerEninge()
   {
      yield return new WaitForSeconds(1);
      PlayManager.instance.PlayerUpdate();
      PlayManager.instance.PlayGame();
      yield return new WaitForSeconds(1.1f);
      PlayManager.instance.CheckControls();
      StopCoroutine(ONStartCheckPlayerEninge());
   }

   void LateUpdate()
   {
      if (Input.GetKeyDown(KeyCode.C))
         ChangeCamera();
   }

   public void ChangeCamera()
   {
      // Without a target there is nothing to frame, so both the view and the counter stay
      // unchanged.
      if (!target)
         return;
      // Every change hides the mirror first, including each recursive skip; only view 1 turns it
      // back on.
      PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().MirrorObject.SetActive(false);
      cameraChangeCount++;
      // Wraps the index: from 6 the next change goes to 0, so the values 0 to 6 repeat.
      if (cameraChangeCount >= 7)
         cameraChangeCount = 0;
      // Resets the camera UI state before the new view is set up; view 1 overrides it with 6.
      PlayManager.instance.CameraCount = 0;
      PlayManager.instance.CheckCamView();
      // The target's per-vehicle distance and height are read on each change, so a config edited
      // at runtime takes effect at the next switch.
      if (target.GetComponent<RCCCarCameraConfig>())
      {
         dist = target.GetComponent<RCCCarCameraConfig>().distance;
         height = target.GetComponent<RCCCarCameraConfig>().height;
         carCamera.distance = dist;
         carCamera.height = height;
      }
      if (useOrbitCamera) {
         orbitScript.target = PlayManager.instance.playerIns.transform;
      orbitScript.distance = dist;
      }
     
      // Looked up again on each change because the target's children can differ between vehicles;
      // when the target has none, the reference found earlier is kept.
      if (target.GetComponentInChildren<RCCCockpitCamera>())
         cockpitCamera = target.GetComponentInChildren<RCCCockpitCamera>();
      if (target.GetComponentInChildren<RCCWheelCamera>())
         wheelCamera = target.GetComponentInChildren<RCCWheelCamera>();
      // A view that can't be shown calls ChangeCamera again to move on. Example with no cockpit
      // camera, no wheel camera and useOrbitCamera off, starting from view 1: 2 skips, 3 and 4
      // lack their cameras, 5 skips, 6 lacks the orbit, the index wraps to 0 and the follow camera
      // is used. Views 0 and 1 never recurse, so the chain always ends there.
      switch (cameraChangeCount) {
         // Follow view: the car camera script drives the unparented camera.
         case 0:
            ThisObject.SetActive(true);
         PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().InView.gameObject.SetActive(true);
            orbitScript.enabled = false;
         carCamera.enabled = true;
          
            // Unparenting lets the follow script move the camera freely instead of carrying it
            // with the vehicle.
            carCamera.transform.parent = null;
            break;
         // Interior view: the camera is parented to the target at the InView marker's world pose,
         // with a wider 80 degree field of view and the mirror shown.
         case 1:
            orbitScript.enabled = false;
         carCamera.enabled = false;
            carCamera.transform.parent = target;
         PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().MirrorObject.SetActive(true);
        carCamera.transform.position = PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().InView.position;
          carCamera.transform.rotation = PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().InView.rotation;
          carCamera.GetComponent<Camera>().fieldOfView = 80;
          PlayManager.instance.CameraCount = 6;
          PlayManager.instance.CheckCamView();
            break;
         case 2:
            ChangeCamera();
            break;
         case 3:
            ThisObject.SetActive(true);
         PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().InView.gameObject.SetActive(true);
            orbitScript.enabled = false;
         carCamera.enabled = false;
            carCamera.transform.parent = target;
            // A vehicle without a cockpit camera skips straight to the next view.
            if (!cockpitCamera)
               ChangeCamera();
            else
            {
             // Copies the cockpit camera's local pose; since the camera is now a child of the
             // target, it moves with the vehicle.
             carCamera.transform.localPosition = cockpitCamera.transform.localPosition;
               carCamera.transform.localRotation = cockpitCamera.transform.localRotation;
               carCamera.GetComponent<Camera>().fieldOfView = 60;
            }
            break;
         case 4:
            ThisObject.SetActive(true);
         PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().InView.gameObject.SetActive(true);
            orbitScript.enabled = false;
         carCamera.enabled = false;
            carCamera.transform.parent = target;
            // Same fallback for a vehicle without a wheel camera.
            if (!wheelCamera)
               ChangeCamera();
            else
            {
             carCamera.transform.localPosition = wheelCamera.transform.localPosition;
               carCamera.transform.localRotation = wheelCamera.transform.localRotation;
               carCamera.GetComponent<Camera>().fieldOfView = 60;
            }
            break;
         case 5:
            ChangeCamera();
            break;
         case 6:
            ThisObject.SetActive(true);
         PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().InView.gameObject.SetActive(true); 
         // The orbit view needs useOrbitCamera; the orbit script then places the unparented camera
         // around the player each frame.
         if (useOrbitCamera)
            {
             orbitScript.enabled = true;
                carCamera.enabled = false;
             carCamera.transform.parent = null;
            }
            else
             ChangeCamera();
            break;
        // Hides the minimap and its button and sets a 60 degree view, with the camera parented to
        // the target.
        case 7:
         orbitScript.enabled = false;
            carCamera.enabled = false;
            carCamera.transform.parent = target;
            PlayManager.instance.MiniMap.SetActive(false);
            PlayManager.instance.MiniButton.SetActive(false);
            carCamera.GetComponent<Camera>().fieldOfView = 60;
            break;
     }
   }

   /// <summary>
   /// Begins the tour. It fades in, resolves the target, applies its config, disables the car
   /// switcher, the follow camera and the orbit, and places the detached camera on the city's first
   /// tour point; GetDiffView then runs the rest.
   /// </summary>
   public void StartShow()
   {
      UIAnimation.instance.FadePanel.gameObject.SetActive(true);
      UIAnimation.instance.FadePanel.DORestart();
      UIAnimation.instance.FadePanel.DOPlayForward();
      // This only logs; the target is resolved just below.
      if (!target)
         Debug.Log("Target None");
      if (PlayManager.instance.playerIns)
      {
         target = PlayManager.instance.playerIns.transform;
      }
      else
      {
         // Falls back to the object tagged Player when PlayManager holds no instance.
         PlayManager.instance.playerIns = GameObject.FindGameObjectWithTag("Player");
         target = PlayManager.instance.playerIns.transform;
      }
      GetComponent<RCCCarCamera>().playerCar = PlayManager.instance.playerIns.transform;
      // Car switching stays off for the tour and is turned back on when GetDiffView ends.
      GetComponent<RCCCarChange>().enabled = false;
      if (target.GetComponent<RCCCarCameraConfig>())
      {
         dist = target.GetComponent<RCCCarCameraConfig>().distance;
         height = target.GetComponent<RCCCarCameraConfig>().height;
         carCamera.distance = dist;
         carCamera.height = height;
      }
      orbitScript.enabled = false;
      carCamera.enabled = false;
      carCamera.transform.parent = null;
      carCamera.transform.position = PlayManager.instance.TourPoints(NewGameManager.instance._currentCityNo)[0].transform.position;
      carCamera.transform.rotation = PlayManager.instance.TourPoints(NewGameManager.instance._currentCityNo)[0].transform.rotation;
      PlayManager.instance.CameraCount = 1;
      PlayManager.instance.StartCameraUI();
      StartCoroutine(GetDiffView());
   }
      
   /// <summary>
   /// Runs the tour for the current city over T1 to T4 (cities 0 to 3); any other city index gives
   /// a count of 0, so the loop is skipped and only the final step runs. After 0.5 s, each point
   /// from index 1 takes 3.5 s: a 2 s hold, a reverse fade, 1.5 s, a fade-in and the jump. Example:
   /// 4 points give 3 steps, 10.5 s, then 3.5 s more before play starts.
   /// </summary>
   IEnumerator GetDiffView()
      {
      int city = NewGameManager.instance._currentCityNo;
      int count = 0;
      if (city == 0)
         count = PlayManager.instance.T1.Length;
      else if (city == 1)
         count = PlayManager.instance.T2.Length;
      else if (city == 2)
         count = PlayManager.instance.T3.Length;
      else if (city == 3)
         count = PlayManager.instance.T4.Length;
      yield return new WaitForSeconds(0.5f);
      PlayManager.instance.PanelSettings(25);
      for (int i=1; i<count;i++)
         {
         // Hides every tour point object, so after the jump only the current one is shown.
         foreach (Transform R in PlayManager.instance.TourPoints(city))
            R.gameObject.SetActive(false);
         yield return new WaitForSeconds(2f);
         UIAnimation.instance.FadePanelReverce.gameObject.SetActive(true);
         UIAnimation.instance.FadePanelReverce.DORestart();
         UIAnimation.instance.FadePanelReverce.DOPlayForward();
            yield return new WaitForSeconds(1.5f);
            UIAnimation.instance.FadePanel.gameObject.SetActive(true);
         UIAnimation.instance.FadePanel.DORestart();
         UIAnimation.instance.FadePanel.DOPlayForward();
         if (city == 0)
         {
                  PlayManager.instance.T1[i].gameObject.SetActive(true);
            carCamera.transform.position = PlayManager.instance.T1[i].transform.position;
            carCamera.transform.rotation = PlayManager.instance.T1[i].transform.rotation;
         }
         else if (city == 1)
         {
            PlayManager.instance.T2[i].gameObject.SetActive(true);
            carCamera.transform.position = PlayManager.instance.T2[i].transform.position;
            carCamera.transform.rotation = PlayManager.instance.T2[i].transform.rotation;
         }
         else if (city == 2)
         {
            PlayManager.instance.T3[i].gameObject.SetActive(true);
            carCamera.transform.position = PlayManager.instance.T3[i].transform.position;
            carCamera.transform.rotation = PlayManager.instance.T3[i].transform.rotation;
         }
         else if (city == 3)
         {
            PlayManager.instance.T4[i].gameObject.SetActive(true);
            carCamera.transform.position = PlayManager.instance.T4[i].transform.position;
            carCamera.transform.rotation = PlayManager.instance.T4[i].transform.rotation;
         }
         }
      yield return new WaitForSeconds(2f);
      UIAnimation.instance.FadePanelReverce.gameObject.SetActive(true);
      UIAnimation.instance.FadePanelReverce.DORestart();
      UIAnimation.instance.FadePanelReverce.DOPlayForward();
      // The listener hides the reverse fade panel once its tween completes and then removes
      // itself, so it runs once.
      UIAnimation.instance.FadePanelReverce.onComplete.AddListener(OnFadePanelReverceFinished);
      yield return new WaitForSeconds(1.5f);
      UIAnimation.instance.FadePanel.gameObject.SetActive(true);
      UIAnimation.instance.FadePanel.DORestart();
      UIAnimation.instance.FadePanel.DOPlayForward();
      UIAnimation.instance.FadePanel.onComplete.AddListener(OnFadePanelFinished);
      PlayManager.instance.CameraCount = 7;
      // With the index at 1, the ChangeCamera call below advances to 2, which skips on, so the
      // tour hands over to the cockpit view or the next view available.
      cameraChangeCount = 1;
      PlayManager.instance.StartCameraUI();
      // Re-reads the camera and the target, picking up the player car that StartShow set.
      carCamera = GetComponent<RCCCarCamera>();
               target = carCamera.playerCar;
      if (target.GetComponent<RCCCarCameraConfig>())
      {
         dist = target.GetComponent<RCCCarCameraConfig>().distance;
         height = target.GetComponent<RCCCarCameraConfig>().height;
         carCamera.distance = dist;
         carCamera.height = height;
      }
      // Returns the camera to the first tour point before ChangeCamera sets the real view.
      carCamera.transform.position = PlayManager.instance.TourPoints(city)[0].transform.position;
      carCamera.transform.rotation = PlayManager.instance.TourPoints(city)[0].transform.rotation;
      // Turns on this manager, the follow camera and the car switcher before the view change and
      // the game start.
      GetComponent<RCCCamManager>().enabled = true;
      GetComponent<RCCCarCamera>().enabled = true;
      GetComponent<RCCCarChange>().enabled = true;
      ChangeCamera();
      PlayManager.instance.PlayGame();
      PlayManager.instance.PlayerUpdate();
      PlayManager.instance.CheckControls();
      StopCoroutine(GetDiffView());
   }

   /// <summary>
   /// Both tween completion handlers hide their panel and unregister themselves.
   /// </summary>
   void OnFadePanelReverceFinished()
   {
      UIAnimation.instance.FadePanelReverce.gameObject.SetActive(false);
      UIAnimation.instance.FadePanelReverce.onComplete.RemoveListener(OnFadePanelReverceFinished);
   }

   void OnFadePanelFinished()
   {
      UIAnimation.instance.FadePanel.gameObject.SetActive(false);
      UIAnimation.instance.FadePanel.onComplete.RemoveListener(OnFadePanelFinished);
   }

   /// <summary>
   /// Shows the passenger view only when a coach bus is active and the vehicle allows it; otherwise
   /// it hides the boarding panel and moves on to the next view.
   /// </summary>
   public void PassangerCamera()
   {
      if (PlayManager.instance.CoachBusActive)
      {
         if (PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().PassangerViewShow)
         {
          // Setting the index to 6 makes the next ChangeCamera wrap to 0, back to the follow view.
          cameraChangeCount = 6;
               orbitScript.enabled = false;
               carCamera.enabled = false;
            carCamera.transform.parent = target;
               carCamera.transform.position = PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().PassangerView.transform.position;
            carCamera.transform.rotation = PlayManager.instance.playerIns.GetComponent<ManagerOnTruck>().PassangerView.transform.rotation;
            // The boarding panel stays hidden while the complete panel is showing.
            if (PlayManager.instance.CompletePanel.activeInHierarchy)
               PlayManager.instance.PassangerBoardPanel.SetActive(false);
            else
               PlayManager.instance.PassangerBoardPanel.SetActive(true);
         }
         else
         {
            PlayManager.instance.PassangerBoardPanel.SetActive(false);
            ChangeCamera();
         }
         // The toggle leaves the rigidbody non-kinematic, whatever its state was before.
         PlayManager.instance.playerIns.GetComponent<Rigidbody>().isKinematic = true;
         PlayManager.instance.playerIns.GetComponent<Rigidbody>().isKinematic = false;
      }
    
   }

}

/*
 * Orbits a camera around a target using one-finger drags. Start seeds yaw and pitch from the
 * current rotation, and each LateUpdate turns touch movement into angles, clamps the pitch and
 * places the camera distance units behind the target along its own view direction. The static
 * instance points at the most recently woken orbit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class RCCCameraOrbit : MonoBehaviour {
   public static RCCCameraOrbit instance;
   public Transform target;
   public float distance = 20f;
   public float xMin = -500f;
   public float xMax = 500f;
   public float yMin = -500f;
   public float yMax = 500f;
   public float xSpeed = 50f;
   public float ySpeed = 20f;
   public float yMinLimit = 10f;
   public float yMaxLimit = 60f;
   float x;
   float y;
   void Awake()
   {
      instance = this;
   }
   // Use this for initialization
   void Start () {
      Vector3 angles = transform.eulerAngles;
      x = angles.y;
      y = angles.x;
      // Make the rigid body not change rotation
      if (GetComponent<Rigidbody>())
         GetComponent<Rigidbody>().freezeRotation = true;
   }

   void LateUpdate()
   {
      if (target)
      {
         if (Input.touchCount == 1) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
               // Drags over UI, or while the steering wheel is held, leave the angles unchanged.
               if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) && !RCCCarControllerV2.instance.SteeringWheelIsTouching) {
                  Touch touch = Input.GetTouch(0);
                  // Each pixel of drag turns xSpeed * 0.02 degrees: a 10 pixel swipe at xSpeed 50
                  // yaws 10 degrees.
                  x += touch.deltaPosition.x * xSpeed * 0.02f;
                  y -= touch.deltaPosition.y * ySpeed * 0.02f;
               }
            }
         }
            // Pitch is clamped every frame, even without input, to yMinLimit..yMaxLimit (10 to 60
            // by default).
            y = ClampAngle(y, yMinLimit, yMaxLimit);
         Quaternion rotation = Quaternion.Euler(y, x, 0);
         Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
         transform.rotation = rotation;
         transform.position = position;
      }
   }
	/// <summary>
	/// Wraps once by 360 beyond ±360 before clamping: 370 becomes 10, which lies within 10..60.
	/// </summary>
	static float ClampAngle (float angle , float min , float max)
	{
		if (angle < -360f)
			angle += 360f;
		if (angle > 360f)
			angle -= 360f;
		return Mathf.Clamp(angle , min , max);
	}
}

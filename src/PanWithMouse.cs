/*
 * Tilts this object toward the pointer. The last event position is measured from the screen
 * centre, scaled by range and clamped to −1..1. Each frame it is eased toward and applied as
 * rotation up to "degrees" around the starting orientation.
 */
using UnityEngine;


[AddComponentMenu("NGUI/Examples/Pan With Mouse")]
public class PanWithMouse : MonoBehaviour
{
	Transform mTrans;
	Quaternion mStart;
	public Vector2 degrees = new Vector2(5f, 3f);
	public float range = 1f;
	Vector2 mRot = Vector2.zero;

	void Start ()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
	}

	void Update ()
	{
		float delta = RealTime.deltaTime;
		Vector3 pos = UICamera.lastEventPosition;

		float halfWidth = Screen.width * 0.5f;
		float halfHeight = Screen.height * 0.5f;
		// The floor of 0.1 keeps the divisor from getting tiny. With range 0.5, a pointer a
		// quarter-screen from the centre already gives full tilt: 0.5 / 0.5 = 1.
		if (range < 0.1f) range = 0.1f;

		float x = Mathf.Clamp((pos.x - halfWidth)  / halfWidth  / range, -1f, 1f);
		float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight / range, -1f, 1f);

		// The easing step is delta × 5 of the remaining gap per frame, so the tilt settles
		// smoothly.
		mRot = Vector2.Lerp(mRot, new Vector2(x, y), delta * 5f);
		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * degrees.y, mRot.x * degrees.x, 0f);
	}
}

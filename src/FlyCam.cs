/*
 * Moves the object this script is attached to toward one of four viewpoints, each placed at a
 * fixed offset from a marker transform. The static away value picks the viewpoint. The two button
 * handlers step it through 1 to 4 and wrap around at either end. Every frame, Update eases x and z
 * toward the chosen target and sets y to a configured height.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour {

	public Transform startMarker, endMarker1, endMarker2, endMarker3;
	public float speed;
	float startTime, journeyLength;
	public float changeYvalue1, changeYvalue2;
	Transform target;
	/// <summary>
	/// Holds the current viewpoint, from 1 to 4. Because it is static, every FlyCam instance shares
	/// it, and Start resets it to 1.
	/// </summary>
	public static int away;
	bool ismove;

	// Use this for initialization
	void Start () {
		away = 1;
		ismove = true;
	}
	public void RightBtnmoveclick()
	{
		// Wraps forward, so pressing right on view 4 returns to view 1.
		if (away != 4) {
			away++;
		}
		else {
			away = 1;
		}

	}
	public void LeftBtnmoveclick()
	{
		// Wraps backward, so pressing left on view 1 jumps to view 4.
		if (away != 1) {
			away--;
		}
		else {
			away = 4;
		}

	}
	// Update is called once per frame

	void Update () {
		if (away == 1 && away != 4) {
			// SmoothStep is fed the current x each frame, so the object closes a share of the
			// remaining gap every frame. For example, with x at 0, a target of 10 and speed 0.5, x
			// becomes 5 on the first frame. A speed of 0 never moves it and a speed of 1 snaps it
			// to the target.
			transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, startMarker.position.x + 4, speed), changeYvalue1, Mathf.SmoothStep (transform.position.z, startMarker.position.z + 3, speed));
			transform.eulerAngles = new Vector3 (Mathf.SmoothStep (transform.localRotation.x, startMarker.localRotation.x, speed), changeYvalue1, Mathf.SmoothStep (transform.localRotation.z, startMarker.localRotation.z, speed));
			// LookAt runs after the angles are set, so the final rotation faces the marker.
			transform.LookAt(startMarker.transform);
		}

		else if(away == 2 && away != 4)
		{
			transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker1.position.x - 3, speed), changeYvalue2, Mathf.SmoothStep (transform.position.z, endMarker1.position.z + 4.5f, speed));
			transform.eulerAngles = new Vector3 (Mathf.SmoothStep (transform.localRotation.x, endMarker1.localRotation.x, speed), changeYvalue1, Mathf.SmoothStep (transform.localRotation.z, endMarker1.localRotation.z, speed));
			transform.LookAt(endMarker1.transform);

		}
		else if(away == 3 && away != 4)
		{
			transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker2.position.x - 2, speed), changeYvalue1, Mathf.SmoothStep (transform.position.z, endMarker2.position.z + 4.5f, speed));
			transform.eulerAngles = new Vector3 (Mathf.SmoothStep (transform.localRotation.x, endMarker2.localRotation.x, speed), changeYvalue1, Mathf.SmoothStep (transform.localRotation.z, endMarker2.localRotation.z, speed));
			transform.LookAt(endMarker2.transform);

		}
		else if(away == 4)
		{
			transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker3.position.x + 2, speed), changeYvalue2, Mathf.SmoothStep (transform.position.z, endMarker3.position.z - 5, speed));
			// View 4 has no LookAt and blends each raw Euler angle in degrees toward the marker's
			// own angles.
			transform.eulerAngles = new Vector3 (Mathf.SmoothStep (transform.eulerAngles.x, endMarker3.eulerAngles.x, speed), Mathf.SmoothStep (transform.eulerAngles.y, endMarker3.eulerAngles.y, speed), Mathf.SmoothStep (transform.eulerAngles.z, endMarker3.eulerAngles.z, speed));
		}
	}
}

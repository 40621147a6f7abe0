/*
 * Moves the object this script is attached to toward one of six viewpoints around marker
 * transforms, selected by the static away value. The left and right handlers step that value
 * through 1 to 6 with wraparound. Every frame, Update eases x and z with SmoothStep and always
 * turns to look at the current marker.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {

	public Transform startMarker, endMarker1,endMarker2,endMarker3,endMarker4,endMarker5 ;
	public float speed;
	float startTime, journeyLength;
	Transform target;
	/// <summary>
	/// The current viewpoint, from 1 to 6; it is static and shared by every instance, and Start
	/// resets it to 1.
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
		// Wraps forward, so pressing right on view 6 returns to view 1.
		if (away != 6) {
			away++;
		}
		else {
			away = 1;
		}
	}
	public void LeftBtnmoveclick()
	{
		// Wraps backward, so pressing left on view 1 jumps to view 6.
		if (away != 1) {
			away--;
		}
		else {
			away = 6;
		}
	}
	// Update is called once per frame



	void Update () {

		if (away == 1 && away != 6) {
			// Height is fixed at 4 for view 1 and at 3 for the others. For example, with speed 0.5
			// and x at 0 aiming for 10, x becomes 5 on the next frame, then 7.5.
			transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, startMarker.position.x +5 , speed), 4, Mathf.SmoothStep (transform.position.z, startMarker.position.z +9, speed));
			transform.LookAt (startMarker);
		}

			else if(away == 2 && away != 6)
			{
			transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker1.position.x +13 , speed), 3, Mathf.SmoothStep (transform.position.z, endMarker1.position.z +5, speed));
			transform.LookAt (endMarker1.transform);

		}
		else if(away == 3 && away != 6)
		{
			transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker2.position.x -2 , speed), 3, Mathf.SmoothStep (transform.position.z, endMarker2.position.z -12, speed));
			transform.LookAt (endMarker2.transform);

		}
		else if(away == 4 && away != 6)
		{
			transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker3.position.x + 8.5f , speed), 3, Mathf.SmoothStep (transform.position.z, endMarker3.position.z - 3f, speed));
			transform.LookAt ( endMarker3.transform);
		}
		else if(away == 5 && away != 6)
		{
			transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker4.position.x + 7 , speed), 3, Mathf.SmoothStep (transform.position.z, endMarker4.position.z - 7, speed));
			transform.LookAt ( endMarker4.transform);
		}
		else if(away == 6)
		{
			transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker5.position.x - 10 , speed), 3, Mathf.SmoothStep (transform.position.z, endMarker5.position.z + 4, speed));
			transform.LookAt ( endMarker5.transform);
		}
	}
}

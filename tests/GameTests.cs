using UnityEngine;
using Xunit;

public class GameTests {

	[Fact]
	public void BusShowcaseWrapsAroundAndEasesToTheMarker() {
		MoveCamera camera = null;
		Transform[] markers = new Transform[6];
		PlayerLoop.builder = scene => {
			for (int i = 0; i < 6; i++) {
				markers[i] = new GameObject("Marker" + i).transform;
				markers[i].position = new Vector3(i * 20, 0, i * 10);
			}
			camera = new GameObject("Camera").AddComponent<MoveCamera>();
			camera.startMarker = markers[0];
			camera.endMarker1 = markers[1];
			camera.endMarker2 = markers[2];
			camera.endMarker3 = markers[3];
			camera.endMarker4 = markers[4];
			camera.endMarker5 = markers[5];
			camera.speed = 0.1f;
			camera.transform.position = new Vector3(100, 3, 100);
		};
		PlayerLoop.Load(0);
		PlayerLoop.Frame(0.02f);
		for (int i = 0; i < 6; i++) camera.RightBtnmoveclick();
		Assert.Equal(1, MoveCamera.away);

		PlayerLoop.Frame(0.02f);
		Vector3 eased = camera.transform.position;
		Assert.InRange(eased.x, 6, 99);
		for (int i = 0; i < 500; i++) PlayerLoop.Frame(0.02f);
		Assert.Equal(5, camera.transform.position.x, 2);
		Assert.Equal(9, camera.transform.position.z, 2);
	}
}

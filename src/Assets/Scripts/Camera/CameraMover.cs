/*
 * Moves the camera between fixed viewpoints held in CameraDummyManager.I.points, choosing one from
 * the GUI screen being shown. ChangeCameraPos maps a screen to a point index through Converter,
 * then ChangeCameraPosition either snaps the camera there or starts MoveCameraCor, which blends
 * the position and look-at target over transition_time after an optional delay. current_screen_id
 * holds the destination index and changes as soon as a move begins. can_switch_camera_point is
 * false while the coroutine runs, so requests made during a transition are dropped rather than
 * queued.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraMover : MonoBehaviour {
	public static CameraMover I;

	private Vector3 start_pos;
	private Vector3 end_pos;

	private Vector3 start_lookat_pos;
	private Vector3 end_lookat_pos;

	[System.NonSerialized]
	public int current_screen_id=3;

	public bool smooth_transition=true;
	public float transition_time=2.0f;
	private float delay_before_start;

	bool can_switch_camera_point=true;

	void Awake(){
		I=this;
	}

	/// <summary>
	/// Screens that share a viewpoint map to the same index. Any screen not listed returns -1,
	/// which ChangeCameraPos treats as "leave the camera where it is".
	/// </summary>
	public int Converter(GUIScreen screen){
		if (screen == GUIScreen.SingleplayerInventory || screen == GUIScreen.SingleplayerManowars) {
			return 0;
		} else if (screen == GUIScreen.SingleplayerCannons) {
			return 1;
		} else if (screen == GUIScreen.Company) {
			return 2;
		} else if (screen == GUIScreen.Empty || screen == GUIScreen.None || screen == GUIScreen.Map || screen == GUIScreen.MapFull) {
			return 3;
		}

		return -1;
	}

	void Start () {
		// Snaps to the starting index (3 unless changed before Start) so a later smooth move has a
		// valid start point to read.
		ChangeCameraPositionImmediately (current_screen_id);
	}

	// immediately change camera position without waiting
	public void ChangeCameraPositionImmediately(int id){
		CameraPoint point=CameraDummyManager.I.points[id];
		transform.position=point.point_transform.position;
		transform.LookAt(point.target_transform.position);
		current_screen_id=id;
	}

	// will start coroutine that switch camera position
	void ChangeCameraPositionSmooth(int id, float delay=0){
		// The start values come from the stored point for current_screen_id, not from the camera's
		// live transform.
		start_pos=CameraDummyManager.I.points[current_screen_id].point_transform.position;
		start_lookat_pos=CameraDummyManager.I.points[current_screen_id].target_transform.position;

		CameraPoint end_point=CameraDummyManager.I.points[id];
		end_pos=end_point.point_transform.position;
		end_lookat_pos=end_point.target_transform.position;
		// Set before the move plays out, so the same-id check in ChangeCameraPosition compares
		// against the destination.
		current_screen_id=id;
		delay_before_start=delay;

		StartCoroutine ("MoveCameraCor");
	}

	IEnumerator MoveCameraCor(){
		can_switch_camera_point=false;
		yield return new WaitForSeconds (delay_before_start);
		float t=0;
		while(t<transition_time){
			// With transition_time 2 and t = 0.5, factor is 0.25. The loop exits before factor
			// reaches 1, which is why the lines after it place the camera exactly at the end
			// values.
			float factor=t/transition_time;
			transform.position=Vector3.Lerp(start_pos, end_pos, factor);
			transform.LookAt(Vector3.Lerp(start_lookat_pos, end_lookat_pos, factor));

			yield return null;
			t+=Time.smoothDeltaTime;
		}

		// set final position
		transform.position=end_pos;
		transform.LookAt(end_lookat_pos);

		can_switch_camera_point=true;
		delay_before_start=0;
	}

	public void ChangeCameraPos(GUIScreen screen, float delay=0){
		int id=Converter (screen);
		if (id == -1) {
			return;
		}
		ChangeCameraPosition (id, delay);
	}

	// try to switch camera
	void ChangeCameraPosition(int id, float delay=0){
		// Blocks any request while MoveCameraCor is running, including its initial delay.
		if(!can_switch_camera_point) return;
		if(id==current_screen_id) return;
		if(smooth_transition) ChangeCameraPositionSmooth(id, delay);
		else ChangeCameraPositionImmediately(id);
	}
}

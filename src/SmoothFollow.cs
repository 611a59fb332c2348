/*
 * Camera follow for both games. It stays distance_set behind its target along the road and
 * eases the camera's field of view toward cam_depth (the bike widens it while boosting).
 * removeTarget, sent with the impact speed when the car crashes, stops following and leaves the
 * camera where the crash happened; setTarget follows the object tagged "player_car" again.
 */
using UnityEngine;

[System.Serializable]
public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance_set = 3;
	public float cam_depth = 60;

	public virtual void Start () {
		// The race car is only chosen at load, so an unset target means the active player car.
		if (target == null)
			setTarget();
	}

	public virtual void LateUpdate () {
		Camera cam = GetComponent<Camera>();
		if (cam != null)
			cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, cam_depth, Time.deltaTime * 5);
		if (target == null)
			return;
		transform.position = target.position - Vector3.forward * distance_set + Vector3.up * (distance_set / 2);
		transform.LookAt(target);
	}

	public virtual void removeTarget (int speed) {
		target = null;
	}

	public virtual void setTarget () {
		GameObject car = GameObject.FindWithTag("player_car");
		if (car != null)
			target = car.transform;
	}
}

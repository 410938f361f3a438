/*
 * Exposes the camera's follow target and magnet icon through a static instance.
 */
using UnityEngine;

public class SmoothFollowCs : MonoBehaviour {
	public static SmoothFollowCs mee;
	public Transform target;
	public GameObject magnetIcon;

	void Awake(){
		mee = this;
	}
}

/*
 * Publishes the track instance and its player through a static field.
 */
using UnityEngine;

public class LoopTrackCs : MonoBehaviour {
	public static LoopTrackCs looptrackCs;
	public GameObject Player;

	void Awake(){
		looptrackCs = this;
	}
}

using UnityEngine;

public class PlyerMStright : MonoBehaviour {
	// On while the magnet pick-up lasts.
	public static bool magnetEnabled;
}

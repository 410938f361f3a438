using UnityEngine;

public class MultiSetup : MonoBehaviour {
	// Set by the game-mode page: "runWithFriends", "quickRun" or "invitations".
	public static string myWorkIs;
}

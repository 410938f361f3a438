using UnityEngine;

public class MenuPage : MonoBehaviour {
	// Set by the menu page when the player picks single player or multiplayer.
	public static bool isSinglePlayer;
}

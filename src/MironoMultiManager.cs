/*
 * Collects each participant's chosen character and starts the match. Awake registers the instance
 * and subscribes to peer messages. An oppchar_ message records its sender's character, and once
 * the number of distinct participants reaches requiredPlayerstoStart, the state becomes Playing
 * and the game loads through LoadingScene. allPagesStart resets both for a fresh visit.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class MironoMultiManager : MonoBehaviour {
	public enum GameState { InPages, Playing }

	public static MironoMultiManager mee;
	public static bool fromInvitation;
	// A match needs two players.
	public static int requiredPlayerstoStart = 2;
	public static GameState MyGameState;
	// The character each participant chose, by participant id.
	static Dictionary<string, string> charNames = new Dictionary<string, string>();

	void Awake(){
		mee = this;
		// The event is static, so removing first keeps a single handler when a scene is built
		// again.
		GPGMultiplayer.onMessageReceived -= messageReceived;
		GPGMultiplayer.onMessageReceived += messageReceived;
	}

	public void allPagesStart(){
		MyGameState = GameState.InPages;
		charNames.Clear();
	}

	public void tellToAll(string msg){
		GPGMultiplayer.sendToAll(msg);
	}

	static void messageReceived(string senderId, string msg){
		if(mee && msg.StartsWith("oppchar_"))
			mee.addCharNames(senderId, msg.Substring("oppchar_".Length));
	}

	// The match starts once every needed player's character is in.
	public void addCharNames(string participantId, string charName){
		// A repeated id overwrites its entry, so it never adds to the count.
		charNames[participantId] = charName;
		print("character of " + participantId + " is " + charName);
		if(charNames.Count >= requiredPlayerstoStart){
			MyGameState = GameState.Playing;
			Loading.levelName = "Game";
			Application.LoadLevel("LoadingScene");
		}
	}

	public void gotoGameMode(){
		GPGMultiplayer.leaveRoom();
		Application.LoadLevel("MultiSetup");
	}
}

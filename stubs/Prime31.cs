// Stand-in for the Prime31 plug-ins: MonoBehaviourGUI, and GPGMultiplayer, the multiplayer
// service. It keeps the participant id the room was joined as and prints what it is asked to do.
using System;
using UnityEngine;

namespace Prime31 {

public class MonoBehaviourGUI : MonoBehaviour {}

public static class GPGMultiplayer {
	static string participantId;
	// A message from a peer: the sender's participant id, then the message.
	public static event Action<string, string> onMessageReceived;

	public static void joinRoom(string id){
		participantId = id;
	}
	public static void receive(string senderId, string message){
		onMessageReceived?.Invoke(senderId, message);
	}
	public static void sendToAll(string message){
		Debug.Log("multiplayer: to all: " + message);
	}
	public static void showPlayerSelector(int minOpponents, int maxOpponents, int variant){
		Debug.Log("multiplayer: player selector for " + minOpponents + " to " + maxOpponents + " opponents");
	}
	public static void startQuickMatch(int minOpponents, int maxOpponents, long exclusiveBitmask, int variant){
		Debug.Log("multiplayer: quick match with " + minOpponents + " to " + maxOpponents + " opponents");
	}
	public static void leaveRoom(){
		participantId = null;
		Debug.Log("multiplayer: left the room");
	}
	public static string getCurrentPlayerParticipantId(){
		return participantId;
	}
}

}

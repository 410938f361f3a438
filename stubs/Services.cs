// Stand-ins for outside services, each printing what it is asked:
// FacebookManager (Facebook plug-in event), SDKUnityCore and SDKUnityProtocolKeys (billing: pay
// answers unpaid, nothing is granted), MiniJSON.Json (hands on to System.Text.Json), gameConfigs
// and GameConfigs2015 (the ads, config and share SDK).
using System;
using UnityEngine;

public static class FacebookManager {
	public static event Action<string> dialogCompletedWithUrlEvent;
}

public static class SDKUnityProtocolKeys {
	public const string APP_NAME = "app_name";
	public const string PRODUCT_ID = "product_id";
}

public static class SDKUnityCore {
	public static void pay(string request){
		Debug.Log("billing: pay " + request);
		Debug.Log("billing: unpaid, nothing granted");
	}
}

public class gameConfigs {
	public static gameConfigs mee = new gameConfigs();
	public const string OTHER_page = "OTHER_page";
	public void runActions(string page){
		Debug.Log("ads config: actions for " + page);
	}
}

public static class GameConfigs2015 {
	public static void shareNew(){
		Debug.Log("share: the game is shared");
	}
}

namespace MiniJSON {
	public static class Json {
		public static string Serialize(object obj){
			return System.Text.Json.JsonSerializer.Serialize(obj);
		}
	}
}
